/*
 * While a Player-tagged collider is inside this trigger, collisions between the default layer and
 * layer 20 are ignored globally; leaving restores them.
 */
using UnityEngine;

public class SecndbaseActivator : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Physics2D.IgnoreLayerCollision(0, 20, true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Physics2D.IgnoreLayerCollision(0, 20, false);
        }
    }
}
