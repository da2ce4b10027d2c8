/*
 * Blinks the eye: FixedUpdate adds 0.02 per step and fires "closeEye" once the count passes 10,
 * then restarts the count at a random 0 to 2, so blinks come roughly every 8 to 10 seconds.
 */
using UnityEngine;

public class MainCharScreenScript : MonoBehaviour {
    float xMin, xMax, yMin, yMax;
    public GameObject eye;
    Vector3 InitPos,diff;
    GameObject followObj;
    public bool follow;
    float timecount, timelimit;
    void Start ()
    {
        timecount = 0;
        timelimit = 10;
        InitPos = eye.transform.position;
        xMin = InitPos.x - 0.17f;
        xMax = InitPos.x + 0.17f;
        yMin = InitPos.y ;
        yMax = yMin + 0.16f;
        follow = false;
	}
    void FixedUpdate()
    {
        timecount += 0.02f;
        if (timecount > timelimit)
        {
            timecount = UnityEngine.Random.Range(0f, 2f);
            eye.GetComponent<Animator>().SetTrigger("closeEye");
        }
    }
}
