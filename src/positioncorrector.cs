/*
 * Slides its object left by 0.02 each physics step. A trigger hit from another object on the same
 * layer at a different position removes this component, so the object stays where it stopped.
 */
using UnityEngine;

public class positioncorrector:MonoBehaviour
{
	Transform obj;
    void Start()
    {
        obj=GetComponent<Transform>();
    }

    void FixedUpdate()
    {
       obj.position-=new Vector3(0.02f,0,0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer==this.gameObject.layer && other.transform.position!=this.transform.position)
        {
        Destroy(this);
        }
    }
}
