using UnityEngine;

public class cliffcheck : MonoBehaviour {

    public Transform endI;

     /// <summary>
     /// Returns true when nothing on the cliffdetect layer lies between this object and endI.
     /// </summary>
     public bool check()
     {
      return !Physics2D.Linecast(transform.position,endI.position,1<<LayerMask.NameToLayer("cliffdetect"));
     }
}
