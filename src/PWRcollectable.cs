using UnityEngine;

public class PWRcollectable : MonoBehaviour {
    public Transform chara, chara2;
    bool magnetforce;
    public int energyval;
    GameUIController charac;
    float magnetforceValue;
    // Use this for initialization
    void Start ()
    {
        energyval = 1;
        magnetforce = false;
        magnetforceValue = 0;
        chara = GameObject.Find("Canvas").transform;
        chara2 = GameObject.Find("CHARACTER").transform;
        charac = chara.gameObject.GetComponent<GameUIController>();
    }
    void Update()
    {
        if (magnetforce)
        {
            magnetforceValue += 0.5f * Time.deltaTime;
            // Pull speed grows by 0.5 per second, so a magnetised item accelerates toward the
            // character.
            transform.parent.position = Vector2.MoveTowards((Vector2)transform.parent.position, (Vector2)chara2.position, magnetforceValue);
        }

    }
    public void magnettouch()
    {
        magnetforce = true;
    }

    public void react()
    {
        string objecttagname = gameObject.name;
        // The pickup type is read from the spawned object's name, so prefab names must match these
        // strings exactly.
        if (objecttagname == "energyDots(Clone)")//if the collider is a energy point
        {
            charac.powerupUpgrade(energyval);
        }
        else if (objecttagname == "shield(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(0);
        }
        else if (objecttagname == "magnet(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(1);
        }
        else if (objecttagname == "BandAid(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(2);
        }
        else if (objecttagname == "SpeedRun(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(3);
        }
        else if (objecttagname == "x2power(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(4);
        }
        else if (objecttagname == "doublejump(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.generate(5);
        }
        else if (objecttagname == "collectable(Clone)")
        {
            playerinfo.pwrcollected++;
            playerinfo.data.life++;
            charac.imageanim(7);
            charac.playPowercatch();
            charac.powerupUpgrade2(5);
        }
        else if (objecttagname == "life(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.imageanim(8);
            charac.norhealthupdate(100);
            charac.powerupUpgrade2(5);
        }
        else if (objecttagname == "mysteryBox(Clone)")
        {
            playerinfo.pwrcollected++;
            // Picks any of power-ups 0 to 5; the upper bound of the int Range is exclusive.
            charac.generate(UnityEngine.Random.Range(0, 6));
        }
        else if (objecttagname == "score(Clone)")
        {
            playerinfo.pwrcollected++;
            charac.powerupUpgrade2(50);
            charac.imageanim(6);
            charac.playPowercatch();
        }
        else
        {
            Debug.Log("no match with powerups : " + objecttagname);
        }
    }
}
