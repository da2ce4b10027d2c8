/*
 * Loads saved progress into the static data at Awake and drives the Google Mobile Ads side of the
 * game. Banners and interstitials appear only while data.ads is true, and a rewarded video grants
 * lives. Revive-screen status text goes through the static msg, with reviveScreenScript.msgactive
 * raised after each change. PlayerInfo exposes the latest instance, and duration spends saved
 * score on upgrades.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class playerinfo:MonoBehaviour
{
    public static GameData data;
    public GameUIController controller;
    RewardBasedVideoAd rVideo;
    public GameObject AdsWindow,AdsWindow2;

    private AudioSource button;
    bool videoloaded;
    bool rewarded;

    public static bool realfail;
    public static string msg;
    public static float realpoint;
    public static float pwrcollected;
    public static float obstaclehit;
    bool hexa;
    BannerView bannerView1;
    /// <summary>
    /// getData already substitutes defaults for a missing or unreadable file; the null branch
    /// writes defaults to disk and then reads them back.
    /// </summary>
    void Awake()
    {
        videoloaded=false;
        BannerShown=false;
        realpoint=DataSaver.score;
        realfail=true;
        button=GetComponent<AudioSource>();

        PlayerInfo=this;

        data=DataSaver.getData();

        if(data==null)
        {
            DataSaver.saveData();
            data=DataSaver.getData();
        }
    }

    void Start()
    {
        // Handlers are attached once here; showVideo only requests the video.
        rVideo = RewardBasedVideoAd.Instance;
        rVideo.OnAdLoaded+=HandleRewardBasedVideoLoaded;
        rVideo.OnAdFailedToLoad+=HandleRewardBasedVideoFailedToLoad;
        rVideo.OnAdRewarded+=HandleRewardBasedVideoRewarded;
        rVideo.OnAdClosed+=HandleRewardBasedVideoClosed;
        videoloaded=false;

    }

    void OnDestroy()
    {
        // The video ad outlives the scene, so a reloaded scene must not leave these handlers on it.
        rVideo.OnAdLoaded-=HandleRewardBasedVideoLoaded;
        rVideo.OnAdFailedToLoad-=HandleRewardBasedVideoFailedToLoad;
        rVideo.OnAdRewarded-=HandleRewardBasedVideoRewarded;
        rVideo.OnAdClosed-=HandleRewardBasedVideoClosed;
    }

    private AdRequest CreateAdRequest ()
    {
        return new AdRequest.Builder()
                .Build();
    }

    static bool BannerShown=false;

    /// <summary>
    /// Any earlier banner is removed first. Random.Range(0,10) yields 0 to 9, so 6 to 9 (4 in 10)
    /// pick the first unit id and the rest pick the second. cont true centres the banner at the
    /// bottom, and false puts it bottom left.
    /// </summary>
    public  void bannerAdShow(bool cont)
    {
        removebanner();

        if(data.ads)
        {  string Unitid;

            if(Random.Range(0,10)>5)
            {
                Unitid="BANNER_AD_UNIT_ID_1";
            }
            else 
            {
                Unitid="BANNER_AD_UNIT_ID_2";
            }

            if(cont==true)
               bannerView1=new BannerView(Unitid,AdSize.Banner,AdPosition.Bottom);
            else
               bannerView1=new BannerView(Unitid,AdSize.Banner,AdPosition.BottomLeft);

            bannerView1.LoadAd(CreateAdRequest());
        }
    }

    /// <summary>
    /// Before the first banner exists, bannerView1 is null; the resulting exception is caught, so
    /// the call does nothing.
    /// </summary>
    public void removebanner()
    {
        try
        {
           bannerView1.Destroy();
        }
        catch(System.Exception exe){}
    }

    public void HandleBannerAdLoaded (object sender, System.EventArgs args)
    {
    }

    InterstitialAd interstitial1;
    public static bool showad;
    public void intestrialAdShow()
    {
        if(data.ads)
        {
            string Unitid="INTERSTITIAL_AD_UNIT_ID";

            // The previous interstitial is destroyed first so only one is alive at a time.
            if(interstitial1!=null)
                interstitial1.Destroy();
            interstitial1=new InterstitialAd(Unitid);
            interstitial1.OnAdLoaded+=HandleInterstitialLoaded;

            interstitial1.LoadAd(CreateAdRequest());
        }
    }

    /// <summary>
    /// showad is read when the ad finishes loading, not when it was requested. An ad that loads
    /// while showad is false stays unshown until the next request destroys it.
    /// </summary>
    public void HandleInterstitialLoaded (object sender, System.EventArgs args)
    {
        if(showad)
        {
        interstitial1.Show();
        }
    }

    public void refresh()
    {
       controller.useVideooption(data.life);
    }

    /// <summary>
    /// videoloaded acts as a request-in-flight flag: it blocks further requests until the loaded,
    /// failed or rewarded handler clears it.
    /// </summary>
    public void showVideo()
    {
        if(videoloaded==false)
        {
            string Unitid="REWARDED_VIDEO_AD_UNIT_ID";
            msg="LOADING...";
          
            try
            {
                rVideo.LoadAd(CreateAdRequest(),Unitid);

            }
            catch(System.Exception exe){}

            reviveScreenScript.msgactive=true;
            videoloaded=true;
        }
    }

    /// <summary>
    /// Shows the video as soon as it arrives and clears the loading text.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        msg=string.Empty;
        reviveScreenScript.msgactive=true;
        videoloaded=false;
        rVideo.Show();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender,AdFailedToLoadEventArgs args)
    {
        videoloaded=false;
        msg="NETWORK ERROR !";
        reviveScreenScript.msgactive=true;
    }


    public void HandleRewardBasedVideoClosed(object sender,System.EventArgs args)
    {
    }

    /// <summary>
    /// Each completed video adds two lives, so 0 becomes 2, and the controller is refreshed with
    /// the new count.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender,Reward re)
    {
       rewarded=true;
       videoloaded=false;
       msg="LIFE CREDITED !";
       reviveScreenScript.msgactive=true;
       data.life+=2;
       controller.useVideooption(data.life);
    }

    void usevidoption()
    {
        try
        {
        }
        catch(System.Exception exe){}
    }

    public static playerinfo PlayerInfo{get; set;}
    void Update()
    {
    }

    /// <summary>
    /// Buys one level of upgrade no when score covers its price. With slot 0's default price of 250
    /// and a score of 300, the level becomes 1, the score drops to 50 and the next price is 500. no
    /// must be between 0 and 5.
    /// </summary>
    public static bool duration(int no)
    {
        if(data.score>=data.durationCost[no])
        {
            data.duration[no]+=1;
            data.score-=(int)data.durationCost[no];
            data.durationCost[no]*=2;
            return true;
        }
       
        return false;
    }

    /// <summary>
    /// The click sound plays only while sound effects are enabled.
    /// </summary>
    public void ButtonPlay()
    {
        if(data.efx)
        {
          button.Play();
        }
    }
    
    
}
