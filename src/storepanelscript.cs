/*
 * Drives the store panel: it redraws the player's score every frame, shows each of six upgrade
 * slots with its cost and filled level pips, spends points on upgrades through
 * playerinfo.duration, and sends purchase buttons to IAPManager by index. Enabling the panel sets
 * playerinfo.showad and sometimes shows an interstitial; disabling clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class storepanelscript : MonoBehaviour {
    public GameObject[] durationPlus = new GameObject[6];
    public GameObject[] durationText = new GameObject[6];
    public GameObject[] duration = new GameObject[5];
    public Text ErrorText, scoreText;
    GameData data;
    // Use this for initialization
    void Start () {
        data = playerinfo.data;
        scoreUpdate();
        StartCoroutine(updatefunction());
        for (int i = 0; i < 6; i++)
         check(i);
    }
    void OnEnable() {
        playerinfo.showad = true;
        // Range(0,10) yields 0 to 9, so only 6 to 9 pass, about a 40% chance.
        if (Random.Range(0, 10) > 5)
            playerinfo.PlayerInfo.intestrialAdShow();
    }
    void OnDisable()
    {
        playerinfo.showad = false;
    }
    public void scoreUpdate()
    {
        scoreText.text = playerinfo.data.score + string.Empty;
    }
    public void errorUpdate(string msg)
    {
        ErrorText.text = msg;
    }
    void Update()
    {
        scoreUpdate();
    }
    IEnumerator updatefunction()
    {
        while (true)
        {
           
            yield return null;
        }
    }

    public void check(int i)
    {
        // Level 5 is the cap, so the plus button and cost text are hidden.
        if (data.duration[i] >= 5)
        {
            durationPlus[i].SetActive(false);
            durationText[i].SetActive(false);
        }
        durationText[i].GetComponent<Text>().text = string.Empty+ playerinfo.data.durationCost[i];
        // Lights the slot's first level-count pip images by raising their alpha to 0.8; e.g. level
        // 3 lights children 0 to 2.
        for (int j = 0; j < playerinfo.data.duration[i]; j++)
        {
            Image a;
            a = duration[i].transform.GetChild(j).gameObject.GetComponent<Image>();
            a.color = new Color(a.color.r, a.color.g, a.color.b,0.8f);
        }
    }
    public void PwrDuration(int no)
    {
        playerinfo.PlayerInfo.ButtonPlay();
        // duration returns whether the points sufficed; only then are the slot and score redrawn.
        if (playerinfo.duration(no))
        {
            check(no);
            scoreUpdate();
            ErrorText.text = "UPGRADE SUCCESSFULL !";
        }
        else
            ErrorText.text = "NOT ENOUGH POINTS LEFT !";
    }
    public void IAPpurchase(int p)
    {
        playerinfo.PlayerInfo.ButtonPlay();

        // Indices 0 to 5 map to the purchase buttons; any other value does nothing.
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

}
