/*
 * Sets up the menu scene. Awake picks a random variant, and Start maps it to a banner and
 * interstitial unit ID pair, then initialises the ad controller and shows a top-centre banner. The
 * buttons load level1, open the store or share pages, or quit.
 */
using UnityEngine;

using System;

public class MenuScript : MonoBehaviour {
    public static string MY_BANNERS_AD_UNIT_ID;
    /// <summary>
    /// Static so that MainGame.Start can read it after the scene changes; it holds a value only
    /// after a MenuScript's Start has run.
    /// </summary>
    public static string MY_INTERSTISIALS_AD_UNIT_ID;
    string eventString = "No Events";
    int adId = -1;
    int random ;
	// Use this for initialization
    void Awake()
    {
        // The int overload of Range excludes its upper bound, so random is 1, 2 or 3. Select is
        // overwritten only while it is still 0, so the first pick persists across menu visits.
        random = UnityEngine.Random.Range(1, 4);
        if (GlobalSetting.select == 0)
        {
            GlobalSetting.select = random;
        }
    }
	void Start () {
        
        // Only select 2 takes the first pair, while 1 and 3 both fall through to the second pair.
        if(GlobalSetting.select == 2)
        {
            MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID_A";
            MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_A";
        }
        else
        {
            MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID_B";
            MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_B";
        }
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);

        GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter,
                                                                GADBannerSize.BANNER);
        banner.Show();
	}
    void HandleNoFill(object sender, EventArgs e)
    {
        eventString = "HandleNoFill";
    }
    void HandleAdError(object sender, EventArgs e)
    {
        eventString = "HandleAdError";
    }
    void HandleAdClosed(object sender, EventArgs e)
    {
        eventString = "HandleAdClosed";
    }
    
   
    public void btnPlay_Click()
    {
        Application.LoadLevel("level1");
    }
    public void btnRate_Click()
    {
        Application.OpenURL("market://details?id=gallelin.dev.bubbles");
        
    }
    public void btnExit_Click()
    {
        Application.Quit();
    }
    public void btnShareFace_Click()
    {
        Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=gallelin.dev.bubbles");
    }
	void Update () {
                
	if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
