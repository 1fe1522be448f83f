/*
 * Runs the main menu scene: it picks a privacy link, builds the level list and restores store
 * buttons, quality, sound and the first screen to show. Buttons then move the player through the
 * main menu, mode, level, world and vehicle screens by switching GameObjects on and off, and they
 * save each choice (mode, level, season, difficulty) in PlayerPrefs for the gameplay scene, which
 * is loaded at build index 2. Unlock progress lives in GameConstant.unlockLevelsPref. A rewarded
 * ad or a purchase raises it, and levelCheck draws it. Purchases go through PELDERIXInAppPurchases
 * with this object as the IGSSInAppPurchases callback, and the flags that PurchaseSuccessful
 * writes are read back by InAppButtons_Status_Check on the next Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
/// <summary>
/// Menus_Script_Handler 
/// Different Store & Privacy Integration
/// </summary>


////This class handles all the UI part of the game for the MainMenu Scene  
public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;			//A gameObject to handle the playbutton on MainMenu Screen
    public GameObject loadingScreenObject;	//Here are some gameObject referneces that are used in the script to perform different operations//Such as settings button,PlayButton etc
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject worldScreen;
    public GameObject modeScreen;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject restore;
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;
    public GameObject inAppSheet;

    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;		//A gameObject to handle the settings dialogue on MainMenu Screen
    public GameObject lowButton;
    public GameObject mediumButton;
    public GameObject highButton;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    private GameObject[] level;

    public GameObject levelParent;
    /// <summary>
    /// Count of unlocked levels, read from GameConstant.unlockLevelsPref with a default of 1.
    /// levelCheck clamps it to level.Length, and MultiPlayer_Mode uses it as its unlock gate.
    /// </summary>
    public int playerPrefUnlockValue;
    [Header("######### Other Important Variables Stuff #########")]

    public bool inLevelSelection;
    /// <summary>
    /// Store flags checked in Awake in this order, and the first true one picks its entry from
    /// privacyLinks and privacyImages (indices 0 to 4).
    /// </summary>
    public bool vitalStore;
    public bool pelderixStore;
    public bool titanStore;
    public bool whiplashStore;
    public bool bravarenStore;
    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;
    public bool showSocialMediaButtons;// Makes the visibility on and off of SocialMedia Button easily 
    public string currentPrivacyLink;
    public string[] privacyLinks;
    public Sprite[] privacyImages;
    public static Menus_Script_Handler msh;
    /// <summary>
    /// Scroll content x position saved in Awake. The level screen is offset from it by 300 units
    /// per unlocked level beyond the first.
    /// </summary>
    public float ScrolViewInitPosX;
    public GameObject vehicleSelection;
    public GameObject garage;
    public GameObject rateusdialogue;
    public GameObject Unlockeverything_button;
    public Text XPText, XPText_garage;
    public int xp;

    public GameObject Store_Dialoug;

    public Button removeadsButton_Inapp;
    public Button careerlevelButton_Inapp;
    public Button everythingButton_Inapp;
    public Button removedamageButton_Inapp;
    public Button doubletimeButton_Inapp;

    public GameObject unlocklevel_Dialogue;
    public GameObject unlockBus_Dialogue;

    public GameObject multiplayerCardLock;
    public GameObject modeunlockDilague;
    
    /// <summary>
    /// Number of main menu scene starts, kept in PlayerPrefs under INAPP_COUNT. Its parity chooses
    /// which upsell dialogue Inapp_Dialoue_handler shows.
    /// </summary>
    public int Inapp_dialoguecount;
    public string INAPP_COUNT = "INAPP_COUNT";
    /// <summary>
    /// PlayerPrefs keys set to 1 once the matching purchase is made, which stops that dialogue from
    /// showing again.
    /// </summary>
    public string INAPP_levelsDialogue = "INAPP_LevelsDialogue";
    public string INAPP_busDialogue = "INAPP_BusDialogue";

    private void Awake()
    {
		adsManager.Instance.hideBanner ();
        Time.timeScale = 1;
        //Below are check for different company privacy buttons and also set the sprite according to the selection
        if (vitalStore)
        {
            // If none of the store flags is set, currentPrivacyLink keeps its inspector value and
            // the button keeps its sprite.
            currentPrivacyLink = privacyLinks[0];
            privacyButton.GetComponent<Image>().sprite = privacyImages[0];
        }
        else if (pelderixStore)
        {
            currentPrivacyLink = privacyLinks[1];
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
        }
        else if (titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
        }
        else if (whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
        }
        else if (bravarenStore)
        {
            currentPrivacyLink = privacyLinks[4];
            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
        }
        if (privacyButton.GetComponent<Image>() != null)
        {
            privacyButton.GetComponent<Image>().SetNativeSize();
        }

		// Syncs both remove-ads controls with the saved ad state, so a past purchase hides the
		// menu button and locks the store button.
		if (AdsUtility.areAdsRemoved ()) 
		{
			RemoveAdsButton.SetActive (false);
			removeadsButton_Inapp.interactable = false;
		} else 
		{
			RemoveAdsButton.SetActive (true);
		}

        //Below is the code snippet that gets the level game objects from levelParent so that we can perform whatever operation we want on that
        level = new GameObject[levelParent.transform.childCount];
        // Must run before any levelCheck call, because Start and the button handlers index into
        // level.
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }
        // Captured before any scrolling, so later offsets are measured from the layout's own
        // starting position.
        ScrolViewInitPosX = levelParent.GetComponent<RectTransform>().localPosition.x;

        // Reapplies saved purchase flags to the store buttons each time the scene wakes.
        InAppButtons_Status_Check();
    }

    public void privacyButton_Click()
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(currentPrivacyLink);
    }


	private void Start ()
	{
        AdsUtility.showBanner();

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

		// PlayerPrefs.GetInt returns 0 when the key is missing, so the first start stores 1.
		Inapp_dialoguecount = PlayerPrefs.GetInt (INAPP_COUNT);
		Inapp_dialoguecount += 1;
		PlayerPrefs.SetInt (INAPP_COUNT,Inapp_dialoguecount);
		
		// Medium (3) is the default when nothing is saved. Values other than 2, 3 or 4 fall
		// through the switch and change nothing.
		// Reuses the button handler. This also plays the click sound and logs the ChangeQuality
		// event at startup.
		changeQuality_Settings (PlayerPrefs.GetInt ("Quality",3));
		// Covers the first 2 seconds with the loading screen. Awake set Time.timeScale to 1, so
		// the wait is not stretched by a pause left over from gameplay.
		StartCoroutine (loadScreenDisplay());

      
        // GameConstant flags choose which screen opens. If neither is set, no screen is turned on
        // here.
        if (GameConstant.isHomeScreen)

        {
           main_menu_screen.SetActive(true);

        }

        else if (GameConstant.isModeScreen)
        {
			AdsUtility.hideBanner();
            modeScreen.SetActive(true);
            // Refreshes the level locks and playerPrefUnlockValue, which the mode screen's
            // multiplayer gate needs.
            levelCheck();

        }

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
        // The sliders are handed to the sound manager before the saved volumes (default 1) are
        // applied, so the set calls can act on them.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1));
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Rewarded Videos 
    /// 
    /// </summary>


    public void showRewardedAd()
    {
        // Passes this object as the listener, so a finished video calls RewardedVideoComplete
        // below.
        AdsUtility.showRewardedVideo(this);
        CustomAnalytics.logDesignEvent("RewardedVideoSelectionClicked");

    }

    public void showRewardedAd_Exit()
    {
        AdsUtility.showRewardedVideo(this);
    }

    public void RewardedVideoComplete()
    {
        // Unlocks one more level. For example, a saved value of 3 becomes 4; with nothing saved,
        // the default 1 becomes 2.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) + 1);
        CustomAnalytics.logDesignEvent("LevelUnlockRewardedAd");

        // Once every level is unlocked, both unlock offers are hidden. levelCheck clamps any value
        // beyond level.Length.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }

        levelCheck();
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Show Main Menu Ads
    /// 
    /// </summary>


    void showMainMenuAds()
    {
        

        // Two-step flag: one call arms ChartBoastPart when Going_MainMenuPrefs is "Yes", and a
        // later call shows the ad and clears it. The check comes before the set, so the same call
        // never arms and fires.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1) //flag for gameplay-mainMenu
        {
            AdsUtility.showAd(false); //show interstitial or video
            PlayerPrefs.SetInt("ChartBoastPart", 0); //set flag for mainmenu-gameplay
        }

        if (PlayerPrefs.GetString(GameConstant.Going_MainMenuPrefs).Equals("Yes"))
        {
            PlayerPrefs.DeleteKey(GameConstant.Going_MainMenuPrefs);
            PlayerPrefs.SetInt("ChartBoastPart", 1); //set flag for gameplay-mainMenu
        }
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Load Screen Show
    /// 
    /// </summary>


    //Custom Coroutine to show loading screen when required
    IEnumerator loadScreenDisplay()
    {
         Debug.Log("Banner Call Sent Now Show Ad = Banner");
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        loadingScreenObject.SetActive(false);
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Update
    /// 
    /// </summary>


    //Android hardware back button shows the exit ad when not in level selection
    private void LateUpdate()
    {
        // The Escape key, which is the Android back button, shows the exit ad only outside level
        // selection.
        if (inLevelSelection == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
		AdsUtility.showExitAd ();
            }
        }
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// XP Update
    /// 
    /// </summary>



    public void UpdateXpUi()
    {
        // Adds a fixed 2000 XP on every call and saves it. For example, 500 becomes 2500, shown as
        // "   2500" and in the garage as " 2,500", since the "n0" format adds group separators for
        // the current culture.
        xp = PlayerPrefs.GetInt("XP", 0);
        xp = xp + 2000;

        PlayerPrefs.SetInt("XP", xp);
        XPText.text = "   " + xp.ToString();
        XPText_garage.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");
    }

    IEnumerator Inapp_Dialoue_handler()
    {

        // Waits 1 second so the dialogue appears after the new screen is already showing.
        yield return new WaitForSeconds(1);
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.slidingClickSound();
        }

        // Even start counts offer the levels unlock and odd counts offer the bus unlock. For
        // example, the 4th start shows the levels dialogue unless INAPP_LevelsDialogue is already
        // 1.
        if (PlayerPrefs.GetInt(INAPP_levelsDialogue)==0 &&  PlayerPrefs.GetInt(INAPP_COUNT) % 2 ==0)
		   {
			   unlocklevel_Dialogue.SetActive (true);
		   }
	
		   if (PlayerPrefs.GetInt(INAPP_busDialogue)==0 &&  PlayerPrefs.GetInt(INAPP_COUNT) % 2 ==1)
		   {
			   unlockBus_Dialogue.SetActive (true);
		   }
	
	
	
	
	}

    public void Inapp_Dialoue_cross()
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        unlocklevel_Dialogue.SetActive(false);
        unlockBus_Dialogue.SetActive(false);
        // Also hides the unlock-everything button for the rest of this scene.
        // InAppButtons_Status_Check turns it back on at the next Awake unless unlockEverything is
        // saved.
        Unlockeverything_button.SetActive(false);

    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Main Menu Button Handlings
    /// 
    /// </summary>


    public void SinglePlayer_Mode()
    {
		adsManager.Instance.HideRectBanner ();
        // ModePref 0 marks single player and 1 marks multiplayer, and the value is saved for the
        // gameplay scene.
        PlayerPrefs.SetInt(GameConstant.ModePref, 0);
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }

        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);

        // Scrolls the level strip so the newest unlocked level sits where the first one started.
        // For example, with 3 unlocked it moves 600 units left of ScrolViewInitPosX.
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - 300 * (playerPrefUnlockValue - 1), 0, 0);
        level_selection.SetActive(true);
        inLevelSelection = true;

        level_selection_initaliztion();

        modeScreen.SetActive(false);
        main_menu_screen.SetActive(false);
        CustomAnalytics.logDesignEvent("PlayButton_Menu");

        // Schedules an upsell dialogue one second after level selection opens.
        StartCoroutine(Inapp_Dialoue_handler());
    }
    /// <summary>
    /// Opens level selection like SinglePlayer_Mode does, but without the sound, analytics, mode
    /// pref or upsell dialogue.
    /// </summary>
    public void DataIatialize()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);

        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - 300 * (playerPrefUnlockValue - 1), 0, 0);
        level_selection.SetActive(true);
        inLevelSelection = true;


        modeScreen.SetActive(false);
        main_menu_screen.SetActive(false);

        level_selection_initaliztion();
    }
    public void MultiPlayer_Mode()
    {
		adsManager.Instance.HideRectBanner ();
		PlayerPrefs.SetInt (GameConstant.ModePref,1);
		if (SoundManager_Script._instance != null)

		{
			SoundManager_Script._instance.buttonClickSound ();
		}
		// Uses the cached unlock count, which the last levelCheck or SinglePlayer_Mode set.
		// Multiplayer needs at least 2 unlocked levels; otherwise a notice shows for 2 seconds.
		if (playerPrefUnlockValue >= 2)
		{
			multiplayerCardLock.SetActive(false);

			worldScreen.SetActive(true);
			modeScreen.SetActive(false);
			main_menu_screen.SetActive(false);
			CustomAnalytics.logDesignEvent("MultiplayerMode");

		}
		else 
		{
			
		   StartCoroutine (dialogueHide ());
		}
	}



	/// <summary>
	/// Shows the mode-locked notice and hides it again after 2 seconds.
	/// </summary>
	IEnumerator dialogueHide()
	{

		modeunlockDilague.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		modeunlockDilague.SetActive (false);
	}
    public void Expert_Opponent()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        PlayerPrefs.SetInt(GameConstant.Deficulti,0);
        worldScreen.SetActive(true);
    }


    public void ForestSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Season 0, 1 and 2 are written by ForestSelect, DesertSelect and SnowSelect. Each then
        // opens vehicle selection and closes the world screen.
        PlayerPrefs.SetInt(GameConstant.Season, 0);
        VehicleSelection();
        worldScreen.SetActive(false);

    }

    public void DesertSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Season, 1);
        VehicleSelection();
        worldScreen.SetActive(false);


    }

    public void SnowSelect()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        PlayerPrefs.SetInt(GameConstant.Season, 2);
        VehicleSelection();
        worldScreen.SetActive(false);


    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Load SceneGamePlay
    /// 
    /// </summary>


    public void GamePlaySceneLoad()
    {
        // Resets VehicleModePref to 0 before every gameplay load.
        PlayerPrefs.SetInt(GameConstant.VehicleModePref, 0);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        loadingScreenObject.SetActive(true);
        AdsUtility.showAd(false);//show interstitial or video

        if (SoundManager_Script._instance != null)
        {
            // Detaches the sound manager from its parent in the hierarchy before the scene
            // changes.
            SoundManager_Script._instance.transform.parent = null;
        }
		AdsUtility.showBigBanner (BigBannerPosition.Right);
        // Build index 2 is the gameplay scene this menu loads.
        StartCoroutine(SceneLoader(2));
    }

    IEnumerator SceneLoader(int buildIndex)
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(buildIndex);
        // With activation held back, Unity stops loading progress at 0.9. The loop below waits for
        // that point, then lets the scene switch in.
        loading.allowSceneActivation = false;

        while (loading.progress < 0.9f)
        {
            yield return null;
        }
        loading.allowSceneActivation = true;
    }

    public void VehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // Turns on the VehicleSelection component on this same GameObject. PurchaseSuccessful also
        // reaches that component for its car unlocks.
        gameObject.GetComponent<VehicleSelection>().enabled = true;
        vehicleSelection.SetActive(true);
        level_selection.SetActive(false);
        garage.SetActive(true);

        CustomAnalytics.logDesignEvent("VehicleSelection");
        StartCoroutine(Inapp_Dialoue_handler());
    }


    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Disables And Enable Comman Game Stuffs Like Settings Dialogue, RadeUs,Play Button
    /// 
    /// </summary>


    //This function enable and disable settings on MainMenu Screen
    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        // The small banner is hidden while settings are open and shown again when they close.
        if (show)
        {
            settings_Dialoug.SetActive(true);
			AdsUtility.hideBanner ();
        }
        else
        {

            settings_Dialoug.SetActive(false);
			AdsUtility.showBanner ();
        }
        CustomAnalytics.logDesignEvent("SettingDialog");
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("RateUs");
        rateusdialogue.SetActive(false);
        AdsUtility.openRateApp();
    }


    public void RateUsDialgueActive()
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(true);
    }

    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
    }

    public void dont_like_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateusdialogue.SetActive(false);
    }
    public void StoreActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
		// Hides the banner while the store is open, and StoreDeActiveButton shows it again.
		AdsUtility.hideBanner ();
        Store_Dialoug.SetActive(true);

    }
    public void StoreDeActiveButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
		AdsUtility.showBanner ();
        Store_Dialoug.SetActive(false);

    }
    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("MoreAppsButton");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=DortaVo");

    }


    //This function handles the playbutton on MainMenuScreen
    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
		AdsUtility.hideBanner ();
        modeScreen.SetActive(true);
		adsManager.Instance.ShowRectBanner ();
        main_menu_screen.SetActive(false);
        // Updates the level locks and the unlock count before the mode screen is used, so
        // MultiPlayer_Mode checks a current value.
        levelCheck();
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Game Quality Change
    /// 
    /// </summary>


    //This function handles quality in the settings of  MainHMenu Screen
    public void changeQuality_Settings(int quality)
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // Only 2, 3 and 4 have cases, matched by the low, medium and high buttons. Any other value
        // changes nothing and saves nothing. Each case turns on the first child of its own button
        // as the selected marker and turns off the others.
        switch (quality)
        {

            case 2:
                // The false argument skips expensive changes when switching quality level. Only
                // the high case turns on 2x antialiasing.
                QualitySettings.SetQualityLevel(2, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;

                lowButton.transform.GetChild(0).gameObject.SetActive(true);
                mediumButton.transform.GetChild(0).gameObject.SetActive(false);
                highButton.transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Quality", quality);
                break;

            case 3:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.transform.GetChild(0).gameObject.SetActive(false);
                mediumButton.transform.GetChild(0).gameObject.SetActive(true);
                highButton.transform.GetChild(0).gameObject.SetActive(false);

                PlayerPrefs.SetInt("Quality", quality);
                break;
            case 4:
                QualitySettings.SetQualityLevel(4, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 2;
                lowButton.transform.GetChild(0).gameObject.SetActive(false);
                mediumButton.transform.GetChild(0).gameObject.SetActive(false);
                highButton.transform.GetChild(0).gameObject.SetActive(true);

                PlayerPrefs.SetInt("Quality", quality);
                break;
            default:
                break;

        }
        // Logged for every call, including the one Start makes when restoring the saved quality.
        CustomAnalytics.logDesignEvent("ChangeQuality");

    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Restore + IAP Button Handleing 
    /// 
    /// </summary>


    //Restores the purchases made before
    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Passes this object as the callback, so restored items come back through
        // PurchaseSuccessful.
        PELDERIXInAppPurchases.restorePurchases(this);
    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Level Selection Initaliztion
    /// 
    /// </summary>


    //Initaliztion function of level selection
    public void level_selection_initaliztion()
    {
        Time.timeScale = 1;

        // GetInt with no default returns 0 when nothing is saved, so the offers stay visible until
        // a value is stored.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }

        levelCheck();
    }



    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Level System
    /// 
    /// </summary>


    //This function just opaten or closes the visual state of that button according to the prefs value stored on that device
    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1);
        // Clamps the saved count, so a purchase or extra rewarded ads cannot push the loop past
        // the end of level.
        if (playerPrefUnlockValue > level.Length)
        {
            playerPrefUnlockValue = level.Length;
        }

        // Levels 1 to N have their first child hidden. PlayLevel treats an active first child as
        // locked, so this is what opens them.
        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (playerPrefUnlockValue >= 2)
        {
            // The lock on the multiplayer card is only ever turned off here, never turned back on.
            multiplayerCardLock.SetActive(false);
        }
    }

    //This function handles the levelselection screen on which different levels are shown & select their level according to the level number
    //This function checks if the level is locked or unlocked
    //if it is unlocked then it stores the clicked level number and shows the world selection
    public void PlayLevel(int levelNumber)
    {
        // levelNumber is 1-based. The click is ignored while the level's first child is still
        // active, that is, while the level is locked.
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            PlayerPrefs.SetInt(GameConstant.currentLevelpref, levelNumber);
            worldScreen.SetActive(true);
            level_selection.SetActive(false);
            Debug.Log("level clicked" + levelNumber);
            AdsUtility.showAd(false);
        }
    }


    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// Back button handle
    /// 
    /// </summary>


    //Handles the back button handler
    public void backButton()
    {
		adsManager.Instance.HideRectBanner ();
        if (SoundManager_Script._instance != null)

        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        worldScreen.SetActive(false);
        modeScreen.SetActive(false);
        // Clearing this lets the Escape key show the exit ad again.
        inLevelSelection = false;

    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// IAP Button Handlings
    /// 
    /// </summary>


    //This all function handles IAP button click events 
    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS indices: 0 remove ads, 1 all levels, 2 all buses, 3 double time, 4 remove damage, 5
        // everything. DoubleTimeClicked uses 3 and RemoveDamageClick uses 4.
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[0].ID);
    }

    public void unlockAllLevelsButtonPressed()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[1].ID);

    }

    public void UnlockAllBusesPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[2].ID);

    }

    public void RemoveDamageClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[4].ID);

    }
    public void DoubleTimeClicked()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[3].ID);
       
    }

    public void UnlockEveryThingPressed()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[5].ID);


    }

    //#################################################################################################################################

    /// <summary>
    /// 
    /// ///////// IAP Functions Required Since Inherited From IGSSInAppPurchases
    /// 
    /// </summary>


    public void handlerIAPItem(string id)
    {
        // Results come back through PurchaseSuccessful or PurchaseFailed on this object.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseFailed(string Id)
    {

        // Each SKU ID is compared on its own, and a failure only writes a log line. No UI or saved
        // state changes.
        if (PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (PELDERIXInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (PELDERIXInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(challange Levels) InApp Canceled ###########################");
        }

        //if wants more in app to be integrated use it like this
        if (PELDERIXInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Everything) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {

        // Each SKU is checked separately, so one ID that matches several entries would apply all
        // of them.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[0].ID))
        {

            PlayerPrefs.SetInt("Ads Unlocked", 1);
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
            removeadsButton_Inapp.interactable = false;
        }


        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))
        {

            // Unlocks every level by storing the full count, then refreshes the offers and locks
            // through level_selection_initaliztion.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();
            careerlevelButton_Inapp.interactable = false;

            // Stops the levels upsell dialogue from showing again.
            PlayerPrefs.SetInt(INAPP_levelsDialogue,1);
        }


        //if wants more in app to be integrated use it like this
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
        {

            PlayerPrefs.SetInt("DoubleTime", 1);

            doubletimeButton_Inapp.interactable = false;
            CustomAnalytics.logDesignEvent("double time in Store ");
        }
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[4].ID))
        {

            PlayerPrefs.SetInt("RemoveDamage", 1);
            removedamageButton_Inapp.interactable = false;
            CustomAnalytics.logDesignEvent("remove damage in Store ");
        }
        // The everything pack repeats the level, ad, double-time and remove-damage grants, unlocks
        // cars through the VehicleSelection component, and switches off all store buttons.
        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[5].ID))
        {
            Unlockeverything_button.SetActive(false);
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, level.Length);
            level_selection_initaliztion();

            PlayerPrefs.SetInt("Ads Unlocked", 1);
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);

            gameObject.GetComponent<VehicleSelection>().UnlockAllCarMech();

            PlayerPrefs.SetInt("DoubleTime", 1);
            PlayerPrefs.SetInt("RemoveDamage", 1);

            PlayerPrefs.SetInt(INAPP_busDialogue, 1);
            PlayerPrefs.SetInt(INAPP_levelsDialogue, 1);

            everythingButton_Inapp.interactable = false;
            removedamageButton_Inapp.interactable = false;
            doubletimeButton_Inapp.interactable = false;
            careerlevelButton_Inapp.interactable = false;
            removeadsButton_Inapp.interactable = false;

            Unlockeverything_button.SetActive(false);
            gameObject.GetComponent<VehicleSelection>().unlockButton_cars_Inapp.interactable = false;
            gameObject.GetComponent<VehicleSelection>().unlockButton_cars.SetActive(false);

            // Read by InAppButtons_Status_Check on later Awakes to keep the unlock-everything
            // button hidden.
            PlayerPrefs.SetInt("unlockEverything", 1);

        }
    }
    /// <summary>
    /// Reapplies saved purchase flags in Awake. The unlock-everything button is turned on
    /// explicitly when no flag is saved, because Inapp_Dialoue_cross may have hidden it.
    /// </summary>
    public void InAppButtons_Status_Check()
    {

        if (PlayerPrefs.GetInt("DoubleTime") == 1)
        {

            doubletimeButton_Inapp.interactable = false;
        }
        if (PlayerPrefs.GetInt("RemoveDamage") == 1)
        {

            removedamageButton_Inapp.interactable = false;
        }
        if (PlayerPrefs.GetInt("unlockEverything", 0) == 1)
        {
            Unlockeverything_button.SetActive(false);
        }
        else
        {
            Unlockeverything_button.SetActive(true);

        }



    }



}
