/*
 * Runs the in-game controls. Start asks the ad controller singleton to load an interstitial using
 * the unit ID that MenuScript set. Update sends Escape back to the menu scene. The click handlers
 * toggle the global audio pause, reload the current scene, or swap the help panel with the game
 * container.
 */
using UnityEngine;


public class MainGame : MonoBehaviour {

    public GameObject btnMusic;
    public GameObject btnMusic_off;
    public GameObject helpPanel;
    public GameObject container;
    public UISprite winLost;
    public static MainGame Instance;

    
	// Use this for initialization
	void Start () {
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MenuScript.MY_INTERSTISIALS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("menu");
        }
        // Instance is assigned on every frame rather than once, so it stays unset until the first
        // Update has run.
        Instance = this;
	
	}
    public void btnSound_Click()
    {
        // AudioListener.pause is global, and the button pair only mirrors it: each branch shows
        // one sprite and hides the other.
        if (!AudioListener.pause)
        {
            AudioListener.pause = true;
            btnMusic.SetActive(false);
            btnMusic_off.SetActive(true);
        }
        else if (AudioListener.pause)
        {
            AudioListener.pause = false;
            btnMusic.SetActive(true);
            btnMusic_off.SetActive(false);
        }
    }
    public void btnReset_Click()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void btnHelp_Click()
    {
        helpPanel.SetActive(true);
        container.SetActive(false);
    }
    public void btnClose_Click()
    {
        helpPanel.SetActive(false);
        container.SetActive(true);
    }
    
}
