/*
 * check reports whether the line from this object to endI is free of colliders on layer 20.
 */
using UnityEngine;

public class pipecheck : MonoBehaviour {

    public Transform endI;

    void Start () {

        
	    }
	    
     public bool check()
     { 
      if(!Physics2D.Linecast(transform.position,endI.position,1<<20))
        {
		return true;
        }
      return false;
     }
}
