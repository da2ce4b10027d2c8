using UnityEngine;

/// <summary>
/// A spawn point ahead of the runner: when timeData is flagged it clears it and spawns one pickup
/// from its list, inside a holder on the powerups layer, as charscript collects them.
/// </summary>
public class bonusscriptnormal : MonoBehaviour {

    public static bool timeData;
    public GameObject holder;
    public GameObject[] pickups;

    void Update () {
        if (timeData)
        {
            timeData = false;
            spawn();
        }
    }

    protected void spawn()
    {
        GameObject box = (GameObject)Instantiate(holder, transform.position, transform.rotation);
        GameObject pickup = (GameObject)Instantiate(pickups[Random.Range(0, pickups.Length)], transform.position, transform.rotation);
        pickup.transform.SetParent(box.transform);
    }
}
