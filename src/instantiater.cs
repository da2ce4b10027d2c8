/*
 * Each frame, spawns obj at this object's x and height 0 whenever the line to endI crosses no
 * collider on layer 15.
 */
using UnityEngine;
using System.Collections;

public class instantiater : MonoBehaviour {

    public Transform endI;
    int i;
    public GameObject obj;

    void Start () {

        StartCoroutine(instantiating());
	}

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	IEnumerator instantiating()
    {

     while(true)
     {   

     if(!Physics2D.Linecast(transform.position,endI.position,1<<15))
       {
        Instantiate(obj,new Vector2(transform.position.x,
                                        0),transform.rotation);
       }

        yield return null;
      }
    }

	
}
