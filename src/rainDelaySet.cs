/*
 * Enables the object's first AudioSource on start and its second two seconds later, so the object
 * needs at least two AudioSources.
 */
using UnityEngine;
using System.Collections;

public class rainDelaySet:MonoBehaviour
{
	void Start()
	{
       GetComponents<AudioSource>()[0].enabled=true;
       
       StartCoroutine(setUpdate());
	}

    IEnumerator setUpdate()
    {
        yield return new WaitForSeconds(2f);

        GetComponents<AudioSource>()[1].enabled=true;
    }

}
