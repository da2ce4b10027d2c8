/*
 * Accumulates the distance travelled, keeps the screen awake and exposes the latest instance
 * through the static MainFile.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainfile : MonoBehaviour
{
    
    public float distance, distanceAdder;
    public GameObject sdf;
    public GameObject climaxControl;
    public bool levelfailed;
    

    void Start()
    {
      distanceAdder=0;
      MainFile=this;
      Screen.sleepTimeout=SleepTimeout.NeverSleep;
    }
    
    void FixedUpdate()
    {
      if(!levelfailed)
      {
      // Runs per physics step, so with a 0.02 s step and distanceAdder 0 the distance grows by
      // 0.55 a second.
      distance+=0.011f+distanceAdder;
      }
    }

    void Update()
    {
    
    }

    public static mainfile MainFile {get; set;}
 
  }
