/*
 * Shows ads around the pause screen: on enable it sets showad and shows an interstitial for draws
 * 7 to 9 out of 0 to 9, a banner otherwise; on disable it clears the flag, removes the banner and
 * cancels pending Invoke calls.
 */
using UnityEngine;

public class PuseMenuScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() 
    {
        playerinfo.showad = true; 
        if (UnityEngine.Random.Range(0, 10) > 6)
        {
            playerinfo.PlayerInfo.intestrialAdShow();
        }
        else {
            playerinfo.PlayerInfo.bannerAdShow(false);
        }

    }

    void intestrialAd()
    {
    }
	

    void OnDisable()
    {
        playerinfo.showad = false;
        try
        {
            playerinfo.PlayerInfo.removebanner();
        }
        catch (System.Exception e)
        {
        }
        CancelInvoke();
    }
}
