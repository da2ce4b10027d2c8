/*
 * Hides its object once playerinfo.data.ads is false, checking at start and every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class noadsbuttonScript : MonoBehaviour
{
	private void Start()
	{
		if (!playerinfo.data.ads)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (!playerinfo.data.ads)
		{
			base.gameObject.SetActive(false);
		}
	}
}
