/*
 * Recycles a horizontally tiled piece. Once per second, when its right edge is more than 8 units
 * left of the camera, the piece jumps forward by twice its scaled collider width. The collider is
 * destroyed after being read unless haha is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class optimizeInit2 : MonoBehaviour
{
	private void Start()
	{
		this.size = base.GetComponent<BoxCollider2D>().size.x;
		this.scale = base.transform.localScale.x;
		if (!this.haha)
		{
			UnityEngine.Object.Destroy(base.GetComponent<BoxCollider2D>());
		}
		this.halfsize = this.size / 2f * this.scale;
		this.campos = GameObject.Find("Main Camera").GetComponent<Transform>();
		base.StartCoroutine(this.IUpdate());
	}

	private IEnumerator IUpdate()
	{
		for (;;)
		{
			if (base.transform.position.x + this.halfsize < this.campos.position.x - 8f)
			{
				// For example, a width of 4 at scale 1.5 moves the piece 12 units.
				base.transform.position += new Vector3(2f * this.size * this.scale, 0f, 0f);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private float size;

	private float halfsize;

	private float scale;

	private Transform campos;

	public bool haha;
}
