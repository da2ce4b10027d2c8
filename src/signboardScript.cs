/*
 * Places a mileage signboard: it can tilt the board randomly and label it, then nudges it
 * rightward while it overlaps obstacle layers, until it stops moving or becomes visible, when the
 * component removes itself.
 */
using UnityEngine;

public class signboardScript : MonoBehaviour {

    public GameObject leg, body;
    public int val;
    Vector3 temp;
    public TextMesh txt;

    public bool rotateboard;
    // Use this for initialization
    void Start () {
        if(rotateboard)
        {
            temp = Vector3.zero;
            transform.position += new Vector3(0.1f, 0, 0);
            // Tilt is a random angle within 20 degrees either way; the leg turns by half of it on
            // top of its own angle, e.g. a=10 adds 5 to the leg.
            float a = Random.Range(20f, -20f);
            body.transform.rotation = Quaternion.Euler(0, 0, a);
            leg.transform.rotation = Quaternion.Euler(0, 0, leg.transform.rotation.eulerAngles.z + a / 2);
            txt.text = val + " MILES";
        }
    }

    void checkIdle()
    {
        // An unchanged position since the last check means no nudge moved it, so repositioning
        // stops.
        if (temp == transform.position)
        {
           Destroy(this);
        }
        temp = transform.position;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("obstacles") || other.gameObject.layer == LayerMask.NameToLayer("2ndbase") || other.gameObject.layer == LayerMask.NameToLayer("cliffdetect"))
        {
            if (other.gameObject.tag != "airhurt")
            {
                transform.position += new Vector3(0.3f,0,0);
              checkIdle();
            }

        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("obstacles") || other.gameObject.layer == LayerMask.NameToLayer("2ndbase") || other.gameObject.layer == LayerMask.NameToLayer("cliffdetect"))
        {
            if (other.gameObject.tag != "airhurt")
            {
                checkIdle();
            }
        }
    }

    private void OnBecameVisible()
    {
        Destroy(this);
    }
}
