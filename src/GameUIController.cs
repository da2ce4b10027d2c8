/*
 * Drives the gameplay scene's UI and run state. Start restores settings from playerinfo.data, and
 * tapToPlayRoutine then hands control from the menu to gameplay once the character reaches the
 * camera. Update stays idle until that hand-off; after it, it raises bonus flags on timers,
 * mirrors health into the bar, heartbeat and indicator, and writes score and lives. Power-ups
 * share three slots held in Power: generate fills a slot and applies the effect, updater expires
 * slots against globalTime, and cancelPrevious reverses each effect. A death runs savemescreen,
 * then SavemeEnum, and a paid revival runs performusex3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameUIController : MonoBehaviour {

    public GameObject particlesDie;

    public Animator healthAnimator;
    public GameObject pauseScreen;
    public GameObject saveme;
    public GameObject lifeasker;
    public GameObject lifeasker2;
    public GameObject heartbeat;

    public Image fadeOverlay;
    public Image loadlogo;
    /// <summary>
    /// Three slot widgets indexed like the Power arrays; generate and updater read child 0 as the
    /// icon and child 1 as the fill bar.
    /// </summary>
    public GameObject[] UIobjects = new GameObject[3];
    public Text tipText;
    public Text score;
    public Text collectable;
    public Text distance;
    public Text bottomDistance;
    power Power;
    /// <summary>
    /// Advances 0.02 per FixedUpdate, and FixedUpdate does not run while Time.timeScale is 0, so
    /// power-up timers freeze during pause and the save-me screen.
    /// </summary>
    float globalTime;
    public GameObject music;
    public GameObject efx;
    public GameObject vibration;
    mainfile mainscript;
    bool load;
    /// <summary>
    /// Gate that lets savemescreen start only one SavemeEnum at a time; it is cleared when one
    /// starts and set again once the save-me screen is shown.
    /// </summary>
    bool nextsavecall;
    /// <summary>
    /// Revival cost multiplier: lives needed are 2 * chance, so with chance starting at 1 the costs
    /// run 2, 4, 6 and so on.
    /// </summary>
    int chance;
    public GameObject fakeCharcter;
    public GameObject charcter;
    Transform chartransform;
    charscript charac;
    AudioSource buttonAudio;

    void Start()
    {
        // Time scale is global and survives scene loads, so a reload from the paused or death
        // state would otherwise start frozen.
        Time.timeScale = 1;
        sidemovement.noRestrict = false;
        // The high-score badge stays hidden until a score of at least 1 is stored.
        if (playerinfo.data.highscore < 1)
        {
            highscore.SetActive(false);
        }
        else
        {
            highscoreText.text = playerinfo.data.highscore + "";
        }

        music.SetActive(playerinfo.data.music);
        efx.SetActive(playerinfo.data.efx);
        vibration.SetActive(playerinfo.data.vibration);
        // Keeps Update idle until tapToPlayRoutine has finished the hand-off.
        tapToPlayVal = true;
        bonus1 = bonus2 = 0;
        x2img = x2.GetComponent<Image>();
        healthAnimator = helathbar.GetComponent<Animator>();
        // Collision ignoring is a global physics setting that the death sequence and the shield
        // turn on, so it is switched back off for the new run.
        Physics2D.IgnoreLayerCollision(0, 19, false);
        Physics2D.IgnoreLayerCollision(0, 22, false);
        // Index 0 is the button sound; index 1 is the looping track that sound, pause and the
        // death sequence change, so the component order matters.
        buttonAudio = GetComponents<AudioSource>()[0];
        nextsavecall = true;
        chance = 1;
        // The mainfile component is found through the first child of the object named "Main
        // Camera"; Update reads its distance every frame.
        mainscript = GameObject.Find("Main Camera").transform.GetChild(0).gameObject.GetComponent<mainfile>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Power = new power();
        globalTime = 0;
        chartransform = charcter.transform;
        _alpha = 0;
        Application.backgroundLoadingPriority = ThreadPriority.High;
        StartCoroutine(updater());
        StartCoroutine(randSound());
        // restartLevel(false) sets autoplay before reloading; it is consumed here and cleared, so
        // only the next run skips the menu.
        if (playerinfo.data.autoplay)
        {
            playerinfo.data.autoplay = false;
            StartCoroutine(tapToPlayRoutine());
        }
        // pause sets these static flags, and static fields outlive the scene, so they are cleared
        // on every start.
        airhurtscript.deactivate = false;
        woodCutterSoundDelay.deactivate = false;
    }

    public GameObject cameraMain;
    public GameObject MainGameGenerators;
    public GameObject menuItems;
    public GameObject gameplayItems;
    public GameObject touchinput;
    bool tapToPlayVal;


    /// <summary>
    /// p 0, 1 and 3 open external pages; p 2 builds a plain-text ACTION_SEND intent with a subject
    /// and message and starts it on the current Android activity; any other value does nothing.
    /// </summary>
    public void invokeSocial(int p)
    {
        switch (p)
        {
            case 0:
                Application.OpenURL("https://www.facebook.com/examplestudiosupport/");
                break;
            case 1:
                Application.OpenURL("https://twitter.com/examplestudio");
                break;
            case 2:

                string SUBJECT = "99 Miles Game!";
                string MESSAGE = "Have you ever played the game Lost Soul? The game is very interesting and I very much liked it! DOWNLOAD Lost Soul NOW - https://play.google.com/store/apps/details?id=com.example.game";
                //Get the intent ready for action  
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject =
                    new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction",
                    intentClass.GetStatic<string>("ACTION_SEND"));

                //Put data into the intent as an extra  
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra",
                    intentClass.GetStatic<string>("EXTRA_SUBJECT"), SUBJECT);
                intentObject.Call<AndroidJavaObject>("putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT"), MESSAGE);

                //Call out chooser and set its caption  
                AndroidJavaClass unity =
                    new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity =
                    unity.GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call("startActivity", intentObject);

                break;

            case 3:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
                break;
        }
    }


    public GameObject[] windows = new GameObject[3];

    /// <summary>
    /// Indices 0 to 2 open that window and remember it for backpress; 3 starts the ad-removal
    /// purchase. The windows array holds three entries, so only these indices reach it.
    /// </summary>
    public void invokeWindows(int p)
    {
        switch (p)
        {
            case 0:
                windows[p].SetActive(true);
                activeObject = windows[p];
                break;
            case 1:
                windows[p].SetActive(true);
                activeObject = windows[p];
                break;
            case 2:
                windows[p].SetActive(true);
                activeObject = windows[p];
                break;
            case 3:
                IAPManager.Instance.Buyremoveads();
                break;
        }
    }


    public GameObject highscore;
    public Text highscoreText;

    /// <summary>
    /// Closes the window last opened by invokeWindows, so it needs a prior invokeWindows call.
    /// </summary>
    public void backpress()
    {
        activeObject.SetActive(false);
    }
    GameObject activeObject;



    public void tapToPlay() {
        StartCoroutine(
            tapToPlayRoutine()
            );
    }

    /// <summary>
    /// Activates the running character and waits frame by frame until it is within 2.5 units of the
    /// camera's x. It then hides the fake character, hands movement to CamScript, and starts the
    /// generators and gameplay UI.
    /// </summary>
    IEnumerator tapToPlayRoutine()
    {
        sidemovement.noRestrict = false;
        charcter.SetActive(true);
        menuItems.SetActive(false);
        // Example: with the camera at x = 10, the loop keeps waiting while the character's x is
        // below 7.5.
        while (chartransform.position.x + 2.5f < cameraMain.transform.position.x)
        {
            yield return null;
        }
        fakeCharcter.SetActive(false);
        sidemovement.noRestrict = true;
        charcter.GetComponent<firstCharRunScript>().enabled = false;
        cameraMain.GetComponent<CamScript>().enabled = true;

        MainGameGenerators.SetActive(true);
        gameplayItems.SetActive(true);
        tapToPlayVal = false;
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Plays the button sound first; indices 0 to 3 buy the point packs, 4 buys ten lives and 5
    /// removes ads.
    /// </summary>
    public void IAPpurchase(int p)
    {
        playerinfo.PlayerInfo.ButtonPlay();
        switch (p)
        {
            case 0:
                IAPManager.Instance.Buypoint200();
                break;
            case 1:
                IAPManager.Instance.Buypoint500();
                break;
            case 2:
                IAPManager.Instance.Buypoint1000();
                break;
            case 3:
                IAPManager.Instance.Buypoint5000();
                break;
            case 4:
                IAPManager.Instance.Buylife10();
                break;
            case 5:
                IAPManager.Instance.Buyremoveads();
                break;
        }
    }

    /// <summary>
    /// Both branches save and reload scene 0; stat false also sets autoplay, so the reloaded
    /// scene's Start skips the menu.
    /// </summary>
    public void restartLevel(bool stat)
    {
        if (stat)
        {
            DataSaver.saveData(playerinfo.data);
            op = SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
            op.allowSceneActivation = false;
        }
        else
        {
            playerinfo.data.autoplay = true;
            DataSaver.saveData(playerinfo.data);
            op = SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
            op.allowSceneActivation = false;
        }
        op.allowSceneActivation = true;
    }

    /// <summary>
    /// val 0 toggles music and any other value toggles effects. Music off mutes source 1 by volume
    /// instead of stopping it, and the effects flag also gates the heartbeat in Update.
    /// </summary>
    public void sound(int val)
    {
        playerinfo.PlayerInfo.ButtonPlay();
        if (val == 0)
        {
            playerinfo.data.music = !playerinfo.data.music;
            music.SetActive(playerinfo.data.music);
            if (playerinfo.data.music)
            {
                StartCoroutine(randSound());
                GetComponents<AudioSource>()[1].volume = 1;
            }
            else
                GetComponents<AudioSource>()[1].volume = 0;
        }
        else
        {
            playerinfo.data.efx = !playerinfo.data.efx;
            efx.SetActive(playerinfo.data.efx);
        }
    }


    public void vibrationcheck()
    {
        playerinfo.PlayerInfo.ButtonPlay();
        playerinfo.data.vibration = !playerinfo.data.vibration;
        vibration.SetActive(playerinfo.data.vibration);
    }

    /// <summary>
    /// Turns source 1 back on when music is enabled.
    /// </summary>
    IEnumerator randSound()
    {
        if (playerinfo.data.music)
        {
            GetComponents<AudioSource>()[1].enabled = true;
        }
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 6f));
    }
    void FixedUpdate()
    {
        // Adds a fixed 0.02 rather than Time.fixedDeltaTime, so globalTime matches seconds only at
        // that step size.
        globalTime += 0.02f;
    }
    float bonus1;
    float bonus2;
    void Update()
    {
        if (tapToPlayVal)
            return;
        bonus1 += Time.deltaTime;
        bonus2 += Time.deltaTime;
        // bonus1 fires every 12 seconds and bonus2 every 35; both use scaled deltaTime, so they
        // stop during pause.
        if (bonus1 > 12)
        {
            bonus1 = 0;
            bonusscriptnormal.timeData = true;
        }
        if (bonus2 > 35)
        {
            bonus2 = 0;
            bonusscript.timeData = true;
        }

        bottomDistance.text = mainscript.distance.ToString("0") + " m";
        if (helathbar.IsActive())
        {
            healthAnimator.SetFloat("health", charscript.script.health);
            // Health maps directly onto the fill: 100 fills the bar completely.
            helathbar.fillAmount = charscript.script.health / 100;
        }
        // The heartbeat shows only below 30 health, before the level has failed, and with effects
        // on. With effects off it is left in whatever state it already has.
        if (charscript.script.health < 30 && !mainfile.MainFile.levelfailed)
        {
            if (playerinfo.data.efx)
            {
                heartbeat.SetActive(true);
            }
        }
        else
        {
            heartbeat.SetActive(false);
        }

        indicatorColor = healthIndic.color;
        // Lower health makes the indicator more opaque: at 0 health alpha is 1.
        indicatorColor.a = 1 - charscript.script.health / 150;
        healthIndic.color = indicatorColor;
        // Escape closes the pause screen if it is open; otherwise it pauses, unless time is
        // already stopped, as it is on the save-me screen.
        if (Input.GetKeyDown(KeyCode.Escape) && gameObject.activeInHierarchy)
        {
            if (pauseScreen.activeInHierarchy)
                pauseBack();
            else if (Time.timeScale != 0)
                pause();
        }
        if (load)
        {
            // Fades the overlay in by 0.03 alpha per frame, so the fade speed follows the frame
            // rate.
            _alpha += 0.03f;
            fadeOverlay.color = new Color(fadeOverlay.color.r, fadeOverlay.color.g, fadeOverlay.color.b, _alpha);
        }
        score.text = string.Empty + playerinfo.realpoint;
        if (collectable.IsActive())
        {
            collectable.text = string.Empty + playerinfo.data.life;
        }
    }

    float _alpha;
    /// <summary>
    /// Ignored while the save-me screen is up. It stops time, lets the track finish without
    /// looping, disables touch input and shows the pause screen; pauseBack undoes each step and
    /// also removes the banner.
    /// </summary>
    public void pause()
    {
        if (!saveme.activeInHierarchy)
        {
            playerinfo.PlayerInfo.ButtonPlay();
            airhurtscript.deactivate = true;
            woodCutterSoundDelay.deactivate = true;
            Time.timeScale = 0.0f;
            GetComponents<AudioSource>()[1].loop = false;
            healthIndic.GetComponent<touchInputScript>().enabled = false;
            pauseScreen.SetActive(true);
        }
    }

    public void pauseBack()
    {
        playerinfo.PlayerInfo.ButtonPlay();
        airhurtscript.deactivate = false;
        woodCutterSoundDelay.deactivate = false;
        Time.timeScale = 1.0f;
        GetComponents<AudioSource>()[1].loop = true;
        healthIndic.GetComponent<touchInputScript>().enabled = true;
        playerinfo.PlayerInfo.removebanner();
        pauseScreen.SetActive(false);
    }

    AsyncOperation op;

    /// <summary>
    /// Death sequence: disables input and charscript and plays "die"; with save false the first
    /// collider becomes a trigger. After the fade and a 2.5 second scaled wait it freezes time,
    /// shows the revival cost, and shows lifeasker when lives fall short.
    /// </summary>
    public IEnumerator SavemeEnum(bool save)
    {
        healthIndic.GetComponent<touchInputScript>().enabled = false;
        heartbeat.SetActive(false);
        GetComponents<AudioSource>()[1].loop = false;
        touchinput.GetComponent<touchInputScript>().enabled = false;
        charcter.GetComponent<Animator>().SetTrigger("die");
        SpriteRenderer sprite1 = charcter.GetComponent<SpriteRenderer>();
        charcter.GetComponent<charscript>().enabled = false;

        float k = 1;
        if (!save)
        {
            charcter.GetComponents<Collider2D>()[0].isTrigger = true;
        }
        Physics2D.IgnoreLayerCollision(0, 19, true);
        Physics2D.IgnoreLayerCollision(0, 22, true);
        // k starts at 1 whatever the current alpha is. At 60 fps it drops about 0.0167 per frame,
        // giving about one second of fading and one particle per frame, each destroyed after 2
        // seconds.
        while (sprite1.color.a > 0)
        {
            k -= Time.deltaTime;
            sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, k);
            GameObject par = (GameObject)Instantiate(particlesDie, charcter.transform.position, charcter.transform.rotation);
            par.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-200f, 50f), UnityEngine.Random.Range(1f, 100f)));
            float scale = UnityEngine.Random.Range(0.25f, 0.7f);
            par.transform.localScale = new Vector3(scale, scale, scale);
            Destroy(par, 2);
            yield return null;
        }
        yield return new WaitForSeconds(2.5f);
        Time.timeScale = 0;
        // chance 1 shows "X2" and chance 2 shows "X4".
        lifetext.text = "X" + (2 * chance);
        if (playerinfo.data.life < (2 * chance))
        {
            lifeasker.SetActive(true);
            lifeasker.transform.parent.GetComponent<Animator>().enabled = false;
        }
        saveme.SetActive(true);
        nextsavecall = true;
    }

    public void savemescreen(bool save)
    {
        if (nextsavecall)
        {
            StartCoroutine(SavemeEnum(save));
            nextsavecall = false;
        }
    }

    /// <summary>
    /// Revives only when lives cover 2 * chance; otherwise nothing happens.
    /// </summary>
    public void usex3option()
    {
        if (playerinfo.data.life >= (2 * chance))
        {
            StartCoroutine(performusex3());
        }
    }

    /// <summary>
    /// Compares x with the current cost: when short it shows lifeasker and stops its parent's
    /// animator, otherwise it hides it and resumes the animator.
    /// </summary>
    public void useVideooption(int x)
    {
        if (x < (2 * chance))
        {
            lifeasker.SetActive(true);
            lifeasker.transform.parent.GetComponent<Animator>().enabled = false;
        }
        else
        {
            lifeasker.SetActive(false);
            lifeasker.transform.parent.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Deducts the cost before incrementing chance, so the next revival costs 2 more. It then
    /// undoes what SavemeEnum switched off, refills health, clears levelfailed and puts the
    /// character back at defaultPos with zero velocity.
    /// </summary>
    IEnumerator performusex3()
    {
        airhurtscript.deactivate = false;
        woodCutterSoundDelay.deactivate = false;
        playerinfo.data.life -= (2 * chance);
        chance++;
        charcter.GetComponent<charscript>().enabled = true;

        SpriteRenderer sprite1 = charcter.GetComponent<SpriteRenderer>();

        charcter.GetComponent<Animator>().SetTrigger("afterlife");

        sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, 1);
        Physics2D.IgnoreLayerCollision(0, 19, false);
        Physics2D.IgnoreLayerCollision(0, 22, false);
        charscript.script.magnetEnable();
        charscript.script.health = 100;
        touchinput.GetComponent<touchInputScript>().enabled = true;
        Time.timeScale = 1;
        playerinfo.realfail = true;
        mainfile.MainFile.levelfailed = false;
        // Grants a shield slot, which also adds 5 points through powerupUpgrade2.
        generate(0);
        charscript.script.transform.position = new Vector3(charscript.script.transform.position.x, charscript.script.defaultPos, 0);
        charcter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        charcter.GetComponents<Collider2D>()[0].isTrigger = false;
        playerinfo.PlayerInfo.removebanner();
        GetComponents<AudioSource>()[1].loop = true;
        GetComponents<AudioSource>()[1].enabled = true;
        healthIndic.GetComponent<touchInputScript>().enabled = true;
        saveme.SetActive(false);
        yield return null;
    }

    public void norhealthupdate(int val)
    {
        charscript.script.health = val;
        charscript.script.powercatchSound();
    }
    /// <summary>
    /// With doublescore on, val is replaced by 2 whatever was passed: an energy dot worth 1 then
    /// gives 2 health and 2 points.
    /// </summary>
    public void powerupUpgrade(int val)
    {
        charscript.script.EnergycatchSound(4);
        if (charscript.script.doublescore)
        {
            val = 2;
            imageanim(4);
        }
        charscript.script.health += val;//adding energy
        playerinfo.realpoint += val;//incrementing score
    }
    public void obshitoccured()
    {
        // Subtracts 5 and clamps at zero: a score of 3 becomes 0.
        playerinfo.realpoint -= 5;
        playerinfo.realpoint = playerinfo.realpoint > 0 ? playerinfo.realpoint : 0;
        score.gameObject.GetComponent<Animator>().SetTrigger("hitoccured");
    }

    public void powerupUpgrade2(int val)
    {
        score.gameObject.GetComponent<Animator>().SetTrigger("textenlarge");
        playerinfo.realpoint += val;//incrementing score
    }
    public void playPowercatch()
    {
        charscript.script.powercatchSound();
    }

    public Sprite[] powerUpsIcon = new Sprite[9];

    /// <summary>
    /// Every pickup first adds 5 points. Slots are scanned from 0, and the first slot that already
    /// holds this item or is inactive wins. Example: with shield in slot 0, magnet in slot 1 and
    /// slot 2 empty, another magnet refreshes slot 1. If all three hold other items, slot 2 is
    /// cancelled and reused.
    /// </summary>
    public void generate(int no)
    {
        powerupUpgrade2(5);
        charscript.script.powercatchSound();

        int i;
        int pos = 0;
        bool posfound = false;
        for (i = 0; i < 3; i++)
        {
            if (Power.item[i] == no)
            {
                posfound = true;
                pos = i;
                break;
            }
            if (!Power.isact[i])
            {
                posfound = true;
                pos = i;
                break;
            }
        }
        if (!posfound)
        {
            pos = 2;
            cancelPrevious(2);
        }

        // The duration is the stored upgrade value plus 6 seconds. Refreshing a slot restarts its
        // timer instead of extending it.
        Power.duration[pos] = playerinfo.data.duration[no] + 6;
        Power.time[pos] = globalTime;
        Power.isact[pos] = true;
        Power.obj[pos] = UIobjects[pos];
        Power.obj[pos].SetActive(true);
        Power.item[pos] = no;
        Power.filler[pos] = Power.obj[pos].transform.GetChild(1).GetComponentInChildren<Image>();
        Power.obj[pos].transform.GetChild(0).GetComponentInChildren<Image>().sprite = powerUpsIcon[no];
        // 0 is the shield, which also ignores layer 19 and sets shield false while active; 1
        // widens the magnet radius to 2.8; 2 clears noBandAid; 3 is the speed run at velocity 2.5
        // with double score; 4 is double score; 5 is jumpojump. Any other index only fills the
        // slot.
        if (no == 0)
        {
            charscript.script.shield = false;
            charscript.script.shieldSet(true);
            Physics2D.IgnoreLayerCollision(0, 19, true);
            imageanim(0);
        }
        else if (no == 1)
        {
            charscript.script.magnet.GetComponent<CircleCollider2D>().radius = 2.8f;
            charscript.script.magnetSet(true);
            imageanim(1);
        }
        else if (no == 2)
        {
            charscript.script.noBandAid = false;
            imageanim(2);
        }
        else if (no == 3)
        {

            charscript.script.velocityValinc = true;
            charscript.script.velocityVal = 2.5f;
            charscript.script.speedRun = false;
            charscript.script.doublescore = true;
            imageanim(3);
        }
        else if (no == 4)
        {
            charscript.script.doublescore = true;
            imageanim(4);
        }
        else if (no == 5)
        {
            charscript.script.jumpojump = true;
            imageanim(5);
        }
        else
        {

        }
    }

    /// <summary>
    /// Shows icon i in the popup and fires its animation; PWRcollectable also uses indices 6 to 8.
    /// </summary>
    public void imageanim(int i)
    {

        x2img.sprite = powerUpsIcon[i];
        x2.SetTrigger("fire");
    }

    public Animator x2;
    Image x2img;
    Animator x;
    Animator y;

    /// <summary>
    /// Sets each flag back to the opposite of what generate applied, restoring the magnet radius to
    /// 0.4. Slot i is excluded from the check, so a speed run expiring while x2 sits in another
    /// slot keeps double score on.
    /// </summary>
    void cancelPrevious(int i)
    {
        // Speed run and x2 both grant double score, so it stays on while another slot holds either.
        bool doubleLeft = false;
        for (int j = 0; j < 3; j++)
            if (j != i && Power.isact[j] && (Power.item[j] == 3 || Power.item[j] == 4))
                doubleLeft = true;
        if (Power.item[i] == 0)
        {
            Physics2D.IgnoreLayerCollision(0, 19, false);
            charscript.script.shield = true;
            charscript.script.shieldSet(false);
        }
        if (Power.item[i] == 1)
        {
            charscript.script.magnet.GetComponent<CircleCollider2D>().radius = 0.4f;
            charscript.script.magnetSet(false);
        }
        if (Power.item[i] == 2)
        {
            charscript.script.noBandAid = true;
        }
        if (Power.item[i] == 3)
        {
            charscript.script.velocityVal = 0;
            charscript.script.velocityValinc = false;
            charscript.script.speedRun = true;
            charscript.script.doublescore = doubleLeft;
        }
        if (Power.item[i] == 4)
        {
            charscript.script.doublescore = doubleLeft;
        }
        if (Power.item[i] == 5)
        {
            charscript.script.jumpojump = false;
        }
    }

    public Text lifetext;
    public Image healthIndic;
    Color indicatorColor;
    public Image helathbar;

    /// <summary>
    /// Runs every frame forever. The fill shows the remaining fraction: with a duration of 10, a
    /// start at globalTime 4 and the clock now at 9, it is 0.5. On expiry it reverses the effect
    /// and shifts later active slots down, so active slots stay packed from index 0.
    /// </summary>
    IEnumerator updater()
    {
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Power.isact[i])
                {
                    Power.filler[i].fillAmount = (Power.duration[i] - (globalTime - Power.time[i])) / Power.duration[i];
                    if ((globalTime - Power.time[i]) >= Power.duration[i])
                    {
                        cancelPrevious(i);
                        Power.time[i] = 0;
                        Power.isact[i] = false;
                        Power.obj[i].SetActive(false);

                        // Example: if slot 0 expires while slots 1 and 2 are active, 1 moves to 0
                        // and 2 moves to 1, and slot 2 is hidden; shifting stops at the first
                        // inactive slot.
                        for (int j = i; j < 3 - 1; j++)
                        {
                            if (Power.isact[j + 1])
                            {
                                Power.duration[j] = Power.duration[j + 1];
                                Power.time[j] = Power.time[j + 1];
                                Power.item[j] = Power.item[j + 1];
                                Power.isact[j] = true;
                                Power.obj[j] = UIobjects[j];
                                Power.obj[j].SetActive(true);
                                Power.filler[j] = Power.obj[j].transform.GetChild(1).GetComponentInChildren<Image>();
                                Power.obj[j].transform.GetChild(0).GetComponentInChildren<Image>().sprite = Power.obj[j + 1].transform.GetChild(0).GetComponentInChildren<Image>().sprite;
                                Power.isact[j + 1] = false;
                                Power.obj[j + 1].SetActive(false);
                            }
                            else
                                break;

                        }
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Shows a random tip and loads scene i with activation held. While activation is held the load
    /// progress stops at 0.9, so the 0.89 threshold ends the wait. Lerp with t = 1 returns its
    /// target, so the logo fill tracks progress / 0.89 directly.
    /// </summary>
    IEnumerator LoadFunction(int i)
    {

        tipText.text = DataSaver.tips[UnityEngine.Random.Range(0, DataSaver.tips.Length)];
        op = SceneManager.LoadSceneAsync(i, LoadSceneMode.Single);
        op.allowSceneActivation = false;
        while (op.progress < 0.89f)
        {
            loadlogo.fillAmount = Mathf.Lerp(loadlogo.fillAmount, op.progress / 0.89f, 1f);
            yield return null;
        }
        load = false;
        fadeOverlay.color = new Color(fadeOverlay.color.r, fadeOverlay.color.g, fadeOverlay.color.b, op.progress / 0.89f);
        loadlogo.fillAmount = (op.progress / 0.89f);
        op.allowSceneActivation = true;
    }

    /// <summary>
    /// Saves player data when the app quits.
    /// </summary>
    void OnApplicationQuit()
    {
        DataSaver.saveData(playerinfo.data);
    }
}
