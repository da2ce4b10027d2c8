/*
 * Recycles fog pieces the same way as tiled background, jumping forward by twice the scaled width
 * once the piece falls 8 units behind the camera. The collider is read for width and always
 * destroyed. val chooses the loop: 0 also randomizes alpha, 1 only flips and moves, and any other
 * value starts no loop.
 */
using System;
using System.Collections;
using UnityEngine;

public class optimizeInitforFog : MonoBehaviour
{
	private void Start()
	{
		this.size = base.GetComponent<BoxCollider2D>().size.x;
		this.scale = base.transform.localScale.x;
		this.spriteR = base.GetComponent<SpriteRenderer>();
		UnityEngine.Object.Destroy(base.GetComponent<BoxCollider2D>());
		this.halfsize = this.size / 2f * this.scale;
		this.campos = GameObject.Find("Main Camera").GetComponent<Transform>();
		if (this.val == 0)
		{
			base.StartCoroutine(this.IUpdate0());
			return;
		}
		if (this.val != 1)
		{
			return;
		}
		base.StartCoroutine(this.IUpdate1());
	}

	private IEnumerator IUpdate0()
	{
		for (;;)
		{
			// The check runs once per second, so a piece can stay behind the camera for up to a
			// second before it moves.
			if (base.transform.position.x + this.halfsize < this.campos.position.x - 8f)
			{
				// Integer Random.Range excludes its upper bound, so each axis gets either 0 or 180
				// degrees, which gives a random flip.
				base.transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(0, 2) * 180, UnityEngine.Random.Range(0, 2) * 180, UnityEngine.Random.Range(0, 2) * 180);
				base.transform.position += new Vector3(2f * this.size * this.scale, 0f, 0f);
				// Alpha is drawn again on each recycle, between 0.355 and 1.
				this.spriteR.color = new Color(1f, 1f, 1f, UnityEngine.Random.Range(0.355f, 1f));
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator IUpdate1()
	{
		for (;;)
		{
			if (base.transform.position.x + this.halfsize < this.campos.position.x - 8f)
			{
				base.transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(0, 2) * 180, UnityEngine.Random.Range(0, 2) * 180, UnityEngine.Random.Range(0, 2) * 180);
				base.transform.position += new Vector3(2f * this.size * this.scale, 0f, 0f);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private float size;

	private float halfsize;

	private float scale;

	private Transform campos;

	public int val;

	private SpriteRenderer spriteR;
}
