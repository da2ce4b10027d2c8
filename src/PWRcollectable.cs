/*
 * Handles pickups. react chooses its action by the spawned object's name and calls
 * GameUIController on Canvas, while magnettouch starts pulling the parent toward CHARACTER with a
 * growing step.
 */
using UnityEngine;

public class PWRcollectable : MonoBehaviour {
    public Transform chara, chara2;
    bool magnetforce;
    public int energyval;
    GameUIController GameUI;
    float magnetforceValue;
    // Use this for initialization
    void Start ()
    {
        // Start overwrites any inspector value, so energy dots always give 1.
        energyval = 1;
        magnetforce = false;
        magnetforceValue = 0;
        chara = GameObject.Find("Canvas").transform;
        chara2 = GameObject.Find("CHARACTER").transform;
        GameUI = chara.gameObject.GetComponent<GameUIController>();
    }
    void Update()
    {
        if (magnetforce)
        {
            // The step grows by 0.5 per second: after one second the parent moves up to 0.5 units
            // per frame.
            magnetforceValue += 0.5f * Time.deltaTime;
            // Moves the parent, so this component sits on a child of the pickup.
            transform.parent.position = Vector2.MoveTowards(transform.parent.position, chara2.position, magnetforceValue);
        }

    }
    public void magnettouch()
    {
        magnetforce = true;
    }

    /// <summary>
    /// Names include the "(Clone)" suffix Instantiate adds, so only instantiated prefabs with these
    /// exact names react; any other name is logged. Every branch except energy dots counts toward
    /// pwrcollected.
    /// </summary>
    public void react()
    {
        string objectname = gameObject.name;
        if (objectname == "energyDots(Clone)")//if the collider is a energy point
        {
            GameUI.powerupUpgrade(energyval);
        }
        else if (objectname == "shield(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(0);
        }
        else if (objectname == "magnet(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(1);
        }
        else if (objectname == "BandAid(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(2);
        }
        else if (objectname == "SpeedRun(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(3);
        }
        else if (objectname == "x2power(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(4);
        }
        else if (objectname == "doublejump(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.generate(5);
        }
        else if (objectname == "collectable(Clone)")
        {
            playerinfo.pwrcollected++;
            playerinfo.data.life++;
            GameUI.imageanim(7);
            GameUI.playPowercatch();
            GameUI.powerupUpgrade2(5);
        }
        else if (objectname == "life(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.imageanim(8);
            GameUI.norhealthupdate(100);
            GameUI.powerupUpgrade2(5);
        }
        else if (objectname == "mysteryBox(Clone)")
        {
            playerinfo.pwrcollected++;
            // The integer Range excludes its upper bound, so any of the six timed powers 0 to 5
            // can come up.
            GameUI.generate(UnityEngine.Random.Range(0, 6));
        }
        else if (objectname == "score(Clone)")
        {
            playerinfo.pwrcollected++;
            GameUI.powerupUpgrade2(50);
            GameUI.imageanim(6);
            GameUI.playPowercatch();
        }
        else
        {
            Debug.Log("no match with powerups : " + objectname);
        }
    }
}
