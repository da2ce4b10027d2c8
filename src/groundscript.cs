/*
 * Builds the ground one piece at a time: each instance places a single prefab at its own x and
 * then destroys itself. Which prefab it places follows a state machine kept in the static stat,
 * shared by all instances. A cliff is therefore laid as cliff1, then cliffcon, then cliff2, before
 * ordinary ground or another cliff follows.
 */
using UnityEngine;
using System.Collections;

public class groundscript:MonoBehaviour
{
   public GameObject ordinary,bidge;

   
   public GameObject[] cliff1=new GameObject[6];
   public GameObject[] cliffcon=new GameObject[6];
   public GameObject[] cliff2=new GameObject[6];
  
   /// <summary>
   /// 0 chooses freely and 1 to 3 are the steps after a cliff start; any other value resets to 0
   /// without placing a piece.
   /// </summary>
   public static int stat ;
   public static int num;
   /// <summary>
   /// Counts cliffs started since the last bridge; only cliff starts increment it.
   /// </summary>
   public static int bridgetime;
   int x;
   int groundsafelimit;
   mainfile mainscript;

   IEnumerator setUpdate()
   {

    if(stat==0)
    {
       // Until more than groundsafelimit (6) pieces exist in the run, only ordinary ground is
       // placed.
       if(num>groundsafelimit)
       {
       // x runs from 0 to 99. Values 36 to 99 (64 in 100) start a cliff. Values 0 to 14 give a
       // bridge once more than five cliffs have begun since the last bridge. Everything else is
       // ordinary ground.
       x=Random.Range(0,100);
         if(x>35)
         {
           Instantiate(cliff1[Random.Range(0,6)],new Vector2(this.transform.position.x,0)
               ,this.transform.rotation);
           stat=1;
           bridgetime++;
         }
           else if(x<15 && bridgetime>5f)
           {
            Instantiate(bidge,new Vector3(transform.position.x,0,0),this.transform.rotation);
            bridgetime=0;
           }
           else
           {
           Instantiate(ordinary,new Vector2(this.transform.position.x,0),this.transform.rotation);
           }
       }
       else
       {     
        Instantiate(ordinary,new Vector2(this.transform.position.x,0)
              ,this.transform.rotation); 
       }
    }
     else if(stat==1)
    {
     // The connector gets a random height between -0.4 and 0.55, while every other piece sits at y
     // 0.
     Instantiate(cliffcon[Random.Range(0,6)],new Vector2(this.transform.position.x,Random.Range(-0.4f,0.55f)),
      this.transform.rotation);
      stat=2;
    }
    else if(stat==2)
    {
     Instantiate(cliff2[Random.Range(0,6)],new Vector2(this.transform.position.x,0)
        ,this.transform.rotation);
     stat=3;
    }
   
    else if(stat==3)
    {
     // Values 91 to 99 (9 in 100) start another cliff straight away; otherwise ordinary ground
     // follows and the state returns to 0.
     if(Random.Range(0,100)>90)
     {
       Instantiate(cliff1[Random.Range(0,6)],new Vector2(this.transform.position.x,0)
               ,this.transform.rotation);
        stat=1;
     }
     else
     {
       Instantiate(ordinary,new Vector2(this.transform.position.x,0)
              ,this.transform.rotation); 
     stat=0; 
     }
    }
    else
    {
     stat=0;
    }

    // Started from Start, the coroutine runs up to its yield at once, so the piece is placed and
    // this object is removed in the same frame.
    Destroy(this.gameObject);

     yield return null;
   }

    void Start()
    {
       groundsafelimit=6;
       // num counts the run's ground pieces (WDObInit resets it), so each run starts on
       // ordinary pieces.
       num++;
       mainscript=GameObject.Find("mainscript").GetComponent<mainfile>();
       StartCoroutine(setUpdate());

    }

 }
