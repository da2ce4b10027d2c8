/*
 * Spawns prefabs: FixedUpdate grows distance by 0.0062 per step, and Update spawns a random obj
 * prefab at this x, y 0, once the threshold is met and both cliffcheck and pipecheck pass. If only
 * the base check fails, it sets scndbase once and resets the counter.
 */
using UnityEngine;

public class WDObInit : MonoBehaviour {
    public GameObject[]obj = new GameObject[6];
    public GameObject[] obj2 = new GameObject[6];
    cliffcheck cliffscript,cliffscript1;
    pipecheck basescript,basescript1;
    float distance1,distance2,tempdistance,adddist;
    public static float distance;
    public static bool scndbase;
    bool next;
    int last, lastemp;
    int arlength;
    int arlength2;
    public static WDObInit wdobinit { get; set; }
    void Start () {
        groundscript.stat = 0;
        groundscript.num = 0;
        wdobinit = this;
        distance = 0;
        distance1 = transform.position.x;
        cliffscript = transform.GetChild(0).gameObject.GetComponent<cliffcheck>();
        basescript = transform.GetChild(1).gameObject.GetComponent<pipecheck>();
        tempdistance = 1;
        arlength = obj.Length;
        arlength2 = obj2.Length;
	}
	void FixedUpdate () {
         distance2 = transform.position.x;
         distance += 0.0062f;
	}	
	void Update () {
        // Travel since the last spawn lowers the threshold: with tempdistance 0.5 and 6 units
        // moved it is 0.3, which takes about 48 fixed steps to reach.
        if (distance > tempdistance - (distance2 - distance1) / 30) {
            if (cliffscript.check() && basescript.check()) {
                distance1 = transform.position.x;
                // The retry loop needs at least two prefabs, since it repeats until the index
                // differs from the last one spawned.
                lastemp = UnityEngine.Random.Range(0, 32) % arlength;
                while (lastemp == last) {
                    lastemp = UnityEngine.Random.Range(0, 32) % arlength;
                }
                last = lastemp;
                
                    Instantiate(obj[last], new Vector2(transform.position.x, 0), transform.rotation);
                
                distance = 0;
                tempdistance = UnityEngine.Random.Range(0.25f, 0.65f);
            }
            else if((!basescript.check()) && (!scndbase)) {
                scndbase = true;
                distance = 0;
                tempdistance = UnityEngine.Random.Range(0.25f, 0.65f);
            }
        }
      
	}
}
