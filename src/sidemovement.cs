/*
 * Adds diff to a pending offset each physics step while the static noRestrict is set, and
 * subtracts that offset from the position in Update. An inspector diff.x of exactly 0.07 is raised
 * to 0.12.
 */
using UnityEngine;

public class sidemovement:MonoBehaviour
{
	Transform obj;
    public Vector3 diff,val;
    public static bool noRestrict;


    void Start()
    {
        val=Vector3.zero;
        obj=GetComponent<Transform>();

        if(diff.x==0.07f)
        {
        diff=new Vector3(0.12f,0,0);
        }
    }

    void FixedUpdate()
    {
      if(noRestrict)
      {
      val+=diff;
      }
    }

    void Update()
    {
       obj.position-=val;
       val=Vector3.zero;
    }


}
