/*
 * Drives the game's main menu: it copies store identifiers from a Store component into
 * PlayerPrefs, restores the sound, music, replay and control toggles, signs in to Google Play
 * Games and sets up a rewarded video and an interstitial ad. Screens are switched by setting
 * UIPanel alpha to 0 or 1. The usual path runs from main menu to car selection, game mode,
 * difficulty, level, and then loads the PhysicsCar scene. Every change to Shared.Instance.currency
 * is followed by SaveScore and a rewrite of all five cash labels. Awake must run before Start,
 * because Start reads the ad ids Awake saved and dayCheck plays sounds on the source Awake picks.
 * Cars are numbered from 1 and index 0-based arrays as currentCar - 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using GoogleMobileAds.Api;

/// <summary>
/// Needs a scene object named DoNotEdit that carries a Store component, at least one AudioSource on
/// this same object, and inspector references for every panel, sprite, label and button used below.
/// </summary>
public class ButtonsNotifier : MonoBehaviour {

    /// <summary>
    /// Played through audioS.PlayOneShot at volume 0.7 each time dayCheck grants a daily reward.
    /// </summary>
    public AudioClip CashSound ;
    /// <summary>
    /// Found by name in Awake. Its Store component supplies the purchase, leaderboard, ad and
    /// store-page ids that Awake writes to PlayerPrefs.
    /// </summary>
    public GameObject Loadsetup;
    Store storein;
    // Panels
    public UIPanel MainMenu;
    public UIPanel Settings;
    public UIPanel CarSelection;
    public UIPanel LevelSelection;
    public UIPanel BuyCashSelection;
    public UIPanel ratePopup;
    public UIPanel GameMode;
    public UIPanel RewardsScreen;
    public UIPanel DifficultySelection;
    /// <summary>
    /// Launch counter read from and written to the "gameLaunch" key in Start.
    /// </summary>
    int rateCount;
    /// <summary>
    /// While true, Update calls dayCheck every frame so the countdown label on the rewards screen
    /// keeps ticking.
    /// </summary>
    public bool RewardOpen;

    // Background Panel (disable when scene loaded)
    public UIPanel Background;

    // More Buttons
    public UI2DSprite Facebook;
    public UI2DSprite Rating;
    public UI2DSprite NoAds;
    public UI2DSprite Restore;
    /// <summary>
    /// Length in seconds of the scale, position and rotation tweens that OnMoreButtonsClick runs.
    /// </summary>
    public float MoreButtonsTransitionTime = 0.2f;
    /// <summary>
    /// Local positions recorded by SaveMoreButtonsPositions before the buttons are shrunk.
    /// OnMoreButtonsClick uses only their y values when it fans the buttons out.
    /// </summary>
    public Vector3 FacbookPosition;
    public Vector3 RatingsPosition;
    public Vector3 NoAdsPosition;
    public Vector3 RestorePosition;
    public Vector3 FacebookPosition;
    public Vector3 ratings2;
    /// <summary>
    /// Shared by every two-state toggle. For the control toggle, Open means tilt and Closed means
    /// analog.
    /// </summary>
    private enum ToggleButtonStates { Closed = 0, Open = 1 }
    /// <summary>
    /// Starts Closed in Awake, which matches ScaleMoreButtons collapsing the buttons in Start.
    /// </summary>
    private ToggleButtonStates morebuttonstate;
    private ToggleButtonStates soundstate;
    private ToggleButtonStates musicstate;
    private ToggleButtonStates tiltcontrolstate;
    private ToggleButtonStates replaystate;

    // Settings
    public UI2DSprite sound;
    /// <summary>
    /// Each settings sprite is an "on" marker: it is scaled to Vector3.one when the option is on
    /// and to zero when it is off.
    /// </summary>
    public UI2DSprite replay;
    public UI2DSprite music;
    /// <summary>
    /// control01 marks tilt and control02 marks analog. The toggle handlers keep exactly one of
    /// them visible.
    /// </summary>
    public UI2DSprite control01;
    public UI2DSprite control02;

    //reward selection
    public UI2DSprite[] DayRewards;

    // More Buttons
    public UI2DSprite MoreButtons;

    // Car Selection
    public UI2DSprite selectedCar;
    /// <summary>
    /// Every sprite in the Resources folder named "0" + currentCar, one per paint color.
    /// currentColor indexes this array, so each car folder must hold at least as many sprites as
    /// the color index can reach.
    /// </summary>
    public Sprite[] carTextures;
    /// <summary>
    /// Paint index into both carTextures and Shared.Instance.carColor. It is kept when the car
    /// changes, so every car must have a sprite and a price entry at that index.
    /// </summary>
    public int currentColor = 0;
    /// <summary>
    /// Upgrade chosen before popup2 opens: 1 speed, 2 handling, 3 braking. popup2YesClicked resets
    /// it to 0 after a purchase.
    /// </summary>
    public int powerUpSelected;
    /// <summary>
    /// Car number from 1 to cars.Length. The car-change handlers wrap it around at both ends and
    /// save it as "0" + number under "SelectedCar".
    /// </summary>
    public int currentCar;
    /// <summary>
    /// First sprite of each car. Start writes indices 0 to 6, so the inspector array needs at least
    /// seven slots, and its length sets where the car carousel wraps.
    /// </summary>
    public Sprite[] cars;
    public UIPanel loadingPanel;

    /// <summary>
    /// These five labels always show the same value. Every cash change rewrites all of them
    /// together.
    /// </summary>
    public UILabel cashAmount;
    public UILabel cashAmtLevel;
    public UILabel cashAmtShop;
    public UILabel cashAmtMode;
    public UILabel cashAmtDifficulty;
    public UILabel RewardTimeLeft;
    

	/// <summary>
	/// Overlay that shows the price of a locked car or paint. nextBt is disabled whenever the
	/// overlay is shown with alpha 1.
	/// </summary>
	public UIPanel carLock;
	public UIButton nextBt;
	public UILabel carLockLabel;
    
    /// <summary>
    /// Three bar segments per stat. carPowerUps rebuilds their fill amounts from the car's base
    /// values and the upgrade tiers bought.
    /// </summary>
    public UISprite[] speedBar;
    public UISprite[] handlingBar;
    public UISprite[] brakingBar;
    public UILabel powerUpLabel1;
    public UILabel powerUpLabel2;
    public UILabel powerUpLabel3;
    public UIButton powerUp1Bt;
    public UIButton powerUp2Bt;
    public UIButton powerUp3Bt;

	public UIPanel popupInapp;
	public UIButton inAppYes;
	public UIButton inAppNo;
	int purchaseType;

	public UI2DSprite unlockAll;
	public UIButton adsButton;
	public UIButton unlockBt;
	public UIButton multiplierBt;
    /// <summary>
    /// Lock overlays for levels 2 and 3 and the two paid difficulties. Each shows while its
    /// PlayerPrefs key still reads "yes", which is also the default, and is hidden once the key is
    /// set to "no".
    /// </summary>
    public UI2DSprite level2Locked;
    public UI2DSprite level3Locked;
    public UI2DSprite DifficultyHardLocked;
    public UI2DSprite DifficultyInsaneLocked;

    /// <summary>
    /// One entry per car at index currentCar - 1. Each entry maps "powerup1" (speed), "powerup2"
    /// (handling) and "powerup3" (braking) to three tier prices kept as strings. A tier bought is
    /// set to "0", and the first tier above zero is the next one offered.
    /// </summary>
    public List<Dictionary<string, List<string>>> carsStructure = new List<Dictionary<string, List<string>>>();
	public List<string> powerUps = new List<string>();
    public Dictionary<string, List<string>> dic= new Dictionary<string, List<string>>();


    /// <summary>
    /// All AudioSources on this object. Element 0 becomes audioS, the music source.
    /// </summary>
    public UnityEngine.AudioSource[] audio;
    UnityEngine.AudioSource  audioS;
 
    /// <summary>
    /// Created in Start with the Android ad id and released in OnDestroy.
    /// </summary>
    InterstitialAd interstitial;
    // achievements variables
    public UI2DSprite bg;
    public string leaderboardName = "Numeric Leaderboard";

    // reward video ad
    [SerializeField]
    string RewardedVideoId;
    /// <summary>
    /// Holds RewardBasedVideoAd.Instance, which is shared. Awake adds this menu's handlers and
    /// OnDestroy removes them, so a later scene does not call back into a destroyed menu.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Shown for about two seconds by the rewarding coroutine while the video reward is added.
    /// </summary>
    public GameObject RewardedAdPanel;

	// level popup
	public UIPanel popupLevel;
    public UIPanel popupDifficulty;
    /// <summary>
    /// Level waiting for purchase (2 or 3), set before popupLevel opens and read by
    /// onLevelPopupYes. DifficultyNum does the same for popupDifficulty.
    /// </summary>
    int levelNum;
    int DifficultyNum;
    /// <summary>
    /// Set when the cash shop is opened from level selection, so OnBuyCashBackClick returns there
    /// instead of to car selection.
    /// </summary>
    bool isFromLevelSelection;
    /// <summary>
    /// popup confirms a car or paint unlock (popupYesClicked). popup2 confirms a stat upgrade
    /// (popup2YesClicked).
    /// </summary>
    public UIPanel popup;
    public UIPanel popup2;

#region on purchase button clicked

    /// <summary>
    /// Opens the developer's store listing in the browser or store app.
    /// </summary>
    public void onMoreGamesClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Passes the pack size as a string to IAPPurchaserManager. This method does not change cash or
    /// refresh the cash labels itself.
    /// </summary>
    public void on25000Click()
    {
		IAPPurchaserManager.Instance.BuyCoinsPack("25000");
    }

    public void on60000Click()
    {
        IAPPurchaserManager.Instance.BuyCoinsPack("60000");

    }
    public void on120000Click()
    {
        IAPPurchaserManager.Instance.BuyCoinsPack("120000");

    }

    public void on250000Click()
    {
        IAPPurchaserManager.Instance.BuyCoinsPack("250000");
    }


    public void on400000Click()
    {
        IAPPurchaserManager.Instance.BuyCoinsPack("400000");
    }
    /// <summary>
    /// The unlock-all, remove-ads, multiplier and restore buttons below each hand off to
    /// IAPPurchaserManager in the same way.
    /// </summary>
    public void onUnlockAllClick()
	{
        IAPPurchaserManager.Instance.UnlockAll();
    }

    public void onAdsPurchase()
    {

        Debug.Log("Purchase called");
    
		IAPPurchaserManager.Instance.BuyRemoveAds();
    }

    /// <summary>
    /// Hides the purchase popup by setting its alpha to 0.
    /// </summary>
    public void onPurchaseClose()
	{
		popupInapp.alpha = 0;
	}
	public void onMultiplierPurchase()
	{
		IAPPurchaserManager.Instance.onMultiplierPurchase();
    }
    public void onRestore()
    {
        IAPPurchaserManager.Instance.RestorePurchases();
    }

    public void onPurchase()
	{
    }

    /// <summary>
    /// Calls dayCheck right away so the panel is correct on its first frame. After that, RewardOpen
    /// makes Update refresh it every frame.
    /// </summary>
    public void OpenDailyRewards()
    {

        RewardsScreen.alpha = 1;
        RewardOpen = true;
        dayCheck();

    }
    /// <summary>
    /// Clearing RewardOpen stops the per-frame dayCheck calls from Update.
    /// </summary>
    public void CloseDailyRewards()
    {
        RewardOpen = false;
        RewardsScreen.alpha = 0;
    }
#endregion

    // Use this for initialization
    void Awake()
    {

        // If no object named DoNotEdit exists, Find returns null and the GetComponent call on the
        // next line throws.
        Loadsetup = GameObject.Find("DoNotEdit");
        storein = Loadsetup.GetComponent<Store>();


        // A saved "dollar" value equal to exactly this constant is replaced with 4999. Any other
        // value is left unchanged.
        if (PlayerPrefs.GetFloat("dollar") == 10000000000000f)
        {
            PlayerPrefs.SetFloat("dollar", 4999);
        }

        // Copies each store id into PlayerPrefs under its own key, so code that reads these keys
        // sees the Store component's values. They are overwritten on every Awake.
        PlayerPrefs.SetString("IOSInApp1", storein.IOSInApp1); PlayerPrefs.SetString("IOSInApp2", storein.IOSInApp2); PlayerPrefs.SetString("IOSInApp3", storein.IOSInApp3); PlayerPrefs.SetString("IOSInApp4", storein.IOSInApp4);
        PlayerPrefs.SetString("IOSInApp5", storein.IOSInApp5); PlayerPrefs.SetString("IOSInApp6", storein.IOSInApp6); PlayerPrefs.SetString("IOSInApp7", storein.IOSInApp7); PlayerPrefs.SetString("IOSInApp8", storein.IOSInApp8);

        PlayerPrefs.SetString("AndroidInApp1", storein.AndroidInApp1); PlayerPrefs.SetString("AndroidInApp2", storein.AndroidInApp2); PlayerPrefs.SetString("AndroidInApp3", storein.AndroidInApp3); PlayerPrefs.SetString("AndroidInApp4", storein.AndroidInApp4);
        PlayerPrefs.SetString("AndroidInApp5", storein.AndroidInApp5); PlayerPrefs.SetString("AndroidInApp6", storein.AndroidInApp6); PlayerPrefs.SetString("AndroidInApp7", storein.AndroidInApp7); PlayerPrefs.SetString("AndroidInApp8", storein.AndroidInApp8);                                                            PlayerPrefs.SetString("GoogleLicenceKey", storein.GoogleLicenceKey);

        PlayerPrefs.SetString("AndroidInApp8", storein.AndroidInApp8);
        PlayerPrefs.SetString("AndroidInApp8", storein.AndroidInApp8);
        // Leaderboard ids. onLeaderBoard reads only AndroidLeaderboard1.
        PlayerPrefs.SetString("IOSLeaderboard1", storein.IOSLeaderboard1);
        PlayerPrefs.SetString("IOSLeaderboard2", storein.IOSLeaderboard2);
        PlayerPrefs.SetString("IOSLeaderboard3", storein.IOSLeaderboard3);
        PlayerPrefs.SetString("AndroidLeaderboard1", storein.AndroidLeaderboard1); PlayerPrefs.SetString("AndroidLeaderboard2", storein.AndroidLeaderboard2); PlayerPrefs.SetString("AndroidLeaderboard3", storein.AndroidLeaderboard3);

        // Start reads GoogleAdsAndroid back to build the interstitial. Save writes all these keys
        // to storage at once.
        PlayerPrefs.SetString("GoogleAdsIOS", storein.GoogleAdsIOS); PlayerPrefs.SetString("GoogleAdsAndroid", storein.GoogleAdsAndroid);
        PlayerPrefs.SetString("IOSURL", storein.IOSURL); PlayerPrefs.SetString("AndroidURL", storein.AndroidURL); PlayerPrefs.Save();



        // Only a first run gets the default of 1. After that, the replay toggle and the check
        // further down keep the key up to date.
        if (!PlayerPrefs.HasKey("ReplayState")) PlayerPrefs.SetInt("ReplayState", 1);

        // A diagonal above 6.5 inches picks the tablet anchors. For example, 1080×1920 pixels at
        // 420 dpi gives 2.57 by 4.57 inches, a diagonal of about 5.24, so the phone anchors apply.
        if(DeviceDiagonalSizeInInches() > 6.5f)
        {
            Debug.Log("tablet ");
            selectedCar.leftAnchor.absolute = -101;
            selectedCar.bottomAnchor.absolute = -301;
            selectedCar.rightAnchor.absolute = 198;
            selectedCar.topAnchor.absolute = 207;

        }
        else
        {
            selectedCar.leftAnchor.absolute = -113;
            selectedCar.bottomAnchor.absolute = -274;
            selectedCar.rightAnchor.absolute = 216;
            selectedCar.topAnchor.absolute = 210;
        }
        // The extra buttons start collapsed. Start shrinks them to match after it records their
        // positions.
        morebuttonstate = ToggleButtonStates.Closed;
        // Must run before the checks below, which read the toggle states it loads from
        // PlayerPrefs.
        SetPreferences();
        // The first AudioSource found becomes the music source. With no AudioSource on this
        // object, audio[0] throws.
        audio = GetComponents<AudioSource>();
        audioS = audio[0];
        audioS.Play();
        // With ignoreListenerVolume set, the sound toggle's AudioListener.volume does not affect
        // the music. Music is controlled only through audioS.volume.
        audioS.ignoreListenerVolume = true;
        // Music that is switched off keeps playing at volume 0, so turning it back on only needs a
        // volume change.
        if(musicstate == ToggleButtonStates.Closed)
        {
            audioS.volume = 0;
        }
        // Global listener volume 0 mutes every source except audioS.
        if (soundstate == ToggleButtonStates.Closed)
        {
            AudioListener.volume = 0;

        }
        // Keeps the integer ReplayState in line with the "Replay" string preference that
        // SetPreferences read.
        if (replaystate == ToggleButtonStates.Closed)
        {
            PlayerPrefs.SetInt("ReplayState", 0);

        }

        // Play Games is set up with a default configuration and then made the active Social
        // platform. onLeaderBoard depends on this because it casts Social.Active to
        // PlayGamesPlatform.
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        // The sign-in result is only logged. No other code here depends on it.
        Social.localUser.Authenticate((bool success) => {
            // handle success or failure
            if (success)
            {
                Debug.Log("You've successfully logged in");
                
            }
            else
            {
                Debug.Log("Login failed for some reason");
            }
        });


        // reward video ad
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // The first video is requested only after all handlers are attached, so the load events
        // reach this object.
        RequestRewardBasedVideo();

    }
    

    /// <summary>
    /// Builds a request with no extras. Loading finishes later through the OnAdLoaded or
    /// OnAdFailedToLoad events, not inside this call.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, (RewardedVideoId));
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }
    
    

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }


    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// Starts the coroutine by its name, so the string must stay equal to the method name
    /// "rewarding".
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        
        StartCoroutine("rewarding");
    }

    /// <summary>
    /// Uses real-time waits, so the sequence runs even when Time.timeScale is 0. The panel appears,
    /// one second later 100 cash is added, saved and shown, and one second after that the panel
    /// hides.
    /// </summary>
    IEnumerator rewarding()
    {
        RewardedAdPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(1);
        Shared.Instance.currency += 100;
        Shared.Instance.SaveScore();
        cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
        yield return new WaitForSecondsRealtime(1);
        RewardedAdPanel.SetActive(false);
    }


    /// <summary>
    /// Shows the video if it is ready. Otherwise it requests a load and checks again, and does this
    /// twice. If the video is still not ready, this call shows nothing, and the loads it started
    /// may let a later tap succeed.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
            }
            else
            {
                RequestRewardBasedVideo();
                if (rewardBasedVideo.IsLoaded())
                {
                    rewardBasedVideo.Show();
                }
            }
        }
    }

    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdStarted;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<Reward> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// Converts pixel size to inches with Screen.dpi and takes the hypotenuse. When Unity cannot
    /// determine the dpi it reports 0, the division gives infinity, and Awake treats the device as
    /// a tablet.
    /// </summary>
    public static float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
        Debug.Log("Getting device inches: " + diagonalInches);
        return diagonalInches;
    }

    void Start()
    {
        // The Android ad id is used for the interstitial created at the end of Start.
        String d = PlayerPrefs.GetString("GoogleAdsAndroid");
        String i = PlayerPrefs.GetString("GoogleAdsIOS");

        RewardOpen = false;
        // The saved cash is loaded before dayCheck, which may add the daily reward to it and save it.
        Shared.Instance.LoadScore();
        dayCheck();

        // Loaded again so the labels below show cash that includes any daily reward dayCheck just
        // saved.
        Shared.Instance.LoadScore();
        cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();

        // These loads come before any read of Shared.Instance's car arrays further down in Start.
        Shared.Instance.LoadData();
        // Hides the loading overlay. The level handlers show it again just before they load the
        // race scene.
        loadingPanel.alpha = 0;
        Shared.Instance.LoadCarVelocity();
        Shared.Instance.LoadCarHandling();
        Shared.Instance.LoadCarBraking();
        // "SelectedCar" holds strings such as "03", which parse to 3, and defaults to "01".
        // Int32.Parse on the next line throws if the stored text is not numeric.
        Int32.TryParse(PlayerPrefs.GetString("SelectedCar", "01"), out currentCar);

        currentCar = Int32.Parse(PlayerPrefs.GetString("SelectedCar", "01"));
        // For car 3 this loads every sprite under Resources/03, in the order LoadAll returns them.
        carTextures = Resources.LoadAll<Sprite>(("0" + (currentCar)));

        Shared.Instance.isUnlockDone();

        // A nonzero result means ads were removed, so both remove-ads buttons are hidden.
        if (Shared.Instance.isRemoveAdsDone() != 0)
        {
            ((Component)adsButton).gameObject.SetActive(false);
            ((Component)NoAds).gameObject.SetActive(false);
        }
        else
        {
            ((Component)NoAds).gameObject.SetActive(true);
            ((Component)adsButton).gameObject.SetActive(true);
        }
        Shared.Instance.isMultiplier();

        // Start always shows paint 0. The saved "SelectedColor" value is not read here.
        currentColor = 0;
        // Loads the paint prices for the current car before Shared.Instance.carColor is read
        // below.
        Shared.Instance.loadCarColor(currentCar.ToString());
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        // Replaces the list with the saved upgrade table. This must happen before carPowerUps,
        // which indexes it by car.
        carsStructure = Shared.Instance.loadPowerUps(carsStructure);
        carPowerUps();

        // A car price above 0 means the car is locked. That overlay takes priority over the paint
        // price, and the upgrade buttons stay disabled. For example, carLocked[2] = "15000" shows
        // 15000 on the lock label for car 3.
        if (float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0)
        {
            carLock.alpha = 1;
            nextBt.enabled = false;
            carLockLabel.text = Shared.Instance.carLocked[currentCar - 1];
            powerUp1Bt.enabled = false;
            powerUp2Bt.enabled = false;
            powerUp3Bt.enabled = false;
        }
        else if (float.Parse(Shared.Instance.carColor[currentColor]) > 0)
        {
            carLock.alpha = 1;
            nextBt.enabled = false;
            carLockLabel.text = Shared.Instance.carColor[currentColor];
        }
        else
        {
            carLock.alpha = 0;
            nextBt.enabled = true;
        }

        selectedCar.sprite2D = carTextures[currentColor];

        // Positions must be recorded before ScaleMoreButtons shrinks the buttons.
        // OnMoreButtonsClick later fans them out to these y values.
        SaveMoreButtonsPositions();
        ScaleMoreButtons();

        // Loads the sprite named 01 from each car's folder, which is the first paint of each car.
        cars[0] = Resources.Load<Sprite>("01/01");
        cars[1] = Resources.Load<Sprite>("02/01");
        cars[2] = Resources.Load<Sprite>("03/01");
        cars[3] = Resources.Load<Sprite>("04/01");
        cars[4] = Resources.Load<Sprite>("05/01");
        cars[5] = Resources.Load<Sprite>("06/01");
        cars[6] = Resources.Load<Sprite>("07/01");

        // The launch counter goes 0, 1, 0, 1 and so on: it is reset to 0 when it reaches 2, and
        // that launch asks for a rating.
        rateCount = PlayerPrefs.GetInt("gameLaunch", 0);
        // On the first launch the counter becomes 1 and is stored. On the second it reaches 2, is
        // stored as 0 and the rating popup shows.
        rateCount++;
        if (rateCount >= 2)
        {
            PlayerPrefs.SetInt("gameLaunch", 0);
            ratePopup.alpha = 1;
        }
        else
        {
            PlayerPrefs.SetInt("gameLaunch", rateCount);
        }

        // An unset key reads "yes", so a new player sees every paid level and difficulty locked
        // until a purchase stores "no".
        if (PlayerPrefs.GetString("level2", "yes") != "yes")
            level2Locked.alpha = 0;
        else
            level2Locked.alpha = 1;

        if (PlayerPrefs.GetString("level3", "yes") != "yes")
            level3Locked.alpha = 0;
        else
            level3Locked.alpha = 1;

        if (PlayerPrefs.GetString("DifficultyHard", "yes") != "yes")
            DifficultyHardLocked.alpha = 0;
        else
            DifficultyHardLocked.alpha = 1;

        if (PlayerPrefs.GetString("DifficultyInsane", "yes") != "yes")
            DifficultyInsaneLocked.alpha = 0;
        else
            DifficultyInsaneLocked.alpha = 1;

        interstitial = new InterstitialAd(d);
        interstitial.OnAdLoaded += HandleAdLoaded;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        AdRequest request;
        // When the "Gdpr" key is "ShowRelevant" the request is built without extras. Otherwise the
        // AdMob "npa" extra set to "1" asks for non-personalized ads. Both requests register
        // "SIMULATOR" as a test device.
        if (PlayerPrefs.GetString("Gdpr").Equals("ShowRelevant"))
        {
            request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .Build();
        }
        else
        {

            request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddExtra("npa", "1")
            .Build();
        }
        // Loading is asynchronous. HandleAdLoaded or HandleAdFailedToLoad only log the outcome.
        interstitial.LoadAd(request);

    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("Google Ad Loaded");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Google Ad not loaded");
    }

    /// <summary>
    /// The interstitial is released when the menu is destroyed. Start must have run first, because
    /// Start creates it. The handlers that Awake added to the shared rewarded video are removed.
    /// </summary>
    void OnDestroy()
    {
        interstitial.Destroy();
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

#region authentication


    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
        }else
        {
            Debug.Log("Failed to authenticate");
        }
    }
#endregion

#region OnEnableDisable
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
#endregion

#region leaderBoards&Achievements
    /// <summary>
    /// Reads only the first Android leaderboard id. The cast throws unless the Activate call in
    /// Awake made Play Games the active Social platform.
    /// </summary>
    public void onLeaderBoard()
    {
        String androidLeaderBoards = PlayerPrefs.GetString("AndroidLeaderboard1");
        String iosLeaderboards = PlayerPrefs.GetString("IOSLeaderboard1");

        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(androidLeaderBoards);
    }
    #endregion

    //Reward video ad
    public void showRewardVideo()
    {
        ShowRewardedVideoAd();
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }


#region rating

    /// <summary>
    /// Opens the stored Android store URL and leaves the rating popup as it is.
    /// </summary>
    public void rateYes()
    {
        String androidUrl = PlayerPrefs.GetString("AndroidURL");
        String iosUrl = PlayerPrefs.GetString("IOSURL");
        Application.OpenURL(androidUrl);
    }

    public void rateNo()
    {
        ratePopup.alpha = 0;
    }
    #endregion

    /// <summary>
    /// For cars 1 to 7, each segment is first set to 0.1 and then raised by that car's base amount.
    /// After that, the first unbought tier of each upgrade adds more. Because of the reset, calling
    /// this method again does not stack the fills. For any other car number no case runs, and the
    /// additions below build on the bars' existing values.
    /// </summary>
    public void carPowerUps()
    {
        switch (currentCar)
        {
            case 1:
                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    // Car 1's base gives fills of speed 0.2, braking 0.3 and handling 0.5 in every
                    // segment.
                    speedBar[i].fillAmount += 0.1f;
                    brakingBar[i].fillAmount += 0.2f;
                    handlingBar[i].fillAmount += 0.4f;
                }
                break;
            case 2:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.3f;
                    brakingBar[i].fillAmount += 0.2f;
                    handlingBar[i].fillAmount += 0.4f;
                }
                break;
            case 3:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.3f;
                    brakingBar[i].fillAmount += 0.4f;
                    handlingBar[i].fillAmount += 0.3f;
                }
                break;
            case 4:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.4f;
                    brakingBar[i].fillAmount += 0.5f;
                    handlingBar[i].fillAmount += 0.3f;
                }
                break;
            case 5:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.4f;
                    brakingBar[i].fillAmount += 0.4f;
                    handlingBar[i].fillAmount += 0.5f;
                }
                break;
            case 6:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.5f;
                    brakingBar[i].fillAmount += 0.5f;
                    handlingBar[i].fillAmount += 0.4f;
                }
                break;
            case 7:

                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 0)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    else if (i == 2)
                    {
                        speedBar[i].fillAmount = 0.1f;
                        brakingBar[i].fillAmount = 0.1f;
                        handlingBar[i].fillAmount = 0.1f;
                    }
                    speedBar[i].fillAmount += 0.5f;
                    brakingBar[i].fillAmount += 0.5f;
                    handlingBar[i].fillAmount += 0.5f;
                }
                break;
        }

        // Tier 0 still priced means no speed upgrade is bought: its price is shown and the bars
        // keep the base fill.
        if (float.Parse(carsStructure[currentCar - 1]["powerup1"][0]) > 0)
        {
            powerUp1Bt.enabled = true;
            powerUp1Bt.isEnabled = true;
            powerUpLabel1.text = carsStructure[currentCar - 1]["powerup1"][0];
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup1"][1]) > 0)
        {
            powerUpLabel1.text = carsStructure[currentCar - 1]["powerup1"][1];
            powerUp1Bt.enabled = true;
            powerUp1Bt.isEnabled = true;
            speedBar[0].fillAmount += 0.2f;
            speedBar[1].fillAmount += 0.2f;
            speedBar[2].fillAmount += 0.2f;
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup1"][2]) > 0)
        {
            powerUpLabel1.text = carsStructure[currentCar - 1]["powerup1"][2];
            powerUp1Bt.enabled = true;
            powerUp1Bt.isEnabled = true;
            speedBar[1].fillAmount += 0.3f;
            speedBar[2].fillAmount += 0.2f;
        }
        else
        {
            // All three tiers bought shows MAX, adds 0.4 to the last segment only, and disables
            // the button.
            powerUpLabel1.text = "MAX";
            speedBar[2].fillAmount += 0.4f;
            powerUp1Bt.enabled = false;
            powerUp1Bt.isEnabled = false;
        }
        // Handling (powerup2) follows the same tier and fill rules as speed, applied to
        // handlingBar.
        if (float.Parse(carsStructure[currentCar - 1]["powerup2"][0]) > 0)
        {
            powerUp2Bt.enabled = true;
            powerUp2Bt.isEnabled = true;
            powerUpLabel2.text = carsStructure[currentCar - 1]["powerup2"][0];
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup2"][1]) > 0)
        {
            powerUpLabel2.text = carsStructure[currentCar - 1]["powerup2"][1];
            powerUp2Bt.enabled = true;
            powerUp2Bt.isEnabled = true;
            handlingBar[0].fillAmount += 0.2f;
            handlingBar[1].fillAmount += 0.2f;
            handlingBar[2].fillAmount += 0.2f;
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup2"][2]) > 0)
        {
            powerUpLabel2.text = carsStructure[currentCar - 1]["powerup2"][2];
            powerUp2Bt.enabled = true;
            powerUp2Bt.isEnabled = true;
            handlingBar[1].fillAmount += 0.3f;
            handlingBar[2].fillAmount += 0.2f;
        }
        else
        {
            powerUpLabel2.text = "MAX";
            handlingBar[2].fillAmount += 0.4f;
            powerUp2Bt.enabled = false;
            powerUp2Bt.isEnabled = false;
        }
        // Braking (powerup3) follows the same rules, applied to brakingBar.
        if (float.Parse(carsStructure[currentCar - 1]["powerup3"][0]) > 0)
        {
            powerUp3Bt.enabled = true;
            powerUp3Bt.isEnabled = true;
            powerUpLabel3.text = carsStructure[currentCar - 1]["powerup3"][0];
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup3"][1]) > 0)
        {
            powerUpLabel3.text = carsStructure[currentCar - 1]["powerup3"][1];
            powerUp3Bt.enabled = true;
            powerUp3Bt.isEnabled = true;
            brakingBar[0].fillAmount += 0.2f;
            brakingBar[1].fillAmount += 0.2f;
            brakingBar[2].fillAmount += 0.2f;
        }
        else if (float.Parse(carsStructure[currentCar - 1]["powerup3"][2]) > 0)
        {
            powerUpLabel3.text = carsStructure[currentCar - 1]["powerup3"][2];
            powerUp3Bt.enabled = true;
            powerUp3Bt.isEnabled = true;
            brakingBar[1].fillAmount += 0.3f;
            brakingBar[2].fillAmount += 0.2f;
        }
        else
        {
            powerUpLabel3.text = "MAX";
            brakingBar[2].fillAmount += 0.4f;
            powerUp3Bt.enabled = false;
            powerUp3Bt.isEnabled = false;
        }
    }

    /// <summary>
    /// Casting to Component reaches the transform of each button. Only the y values recorded here
    /// are used later.
    /// </summary>
    public void SaveMoreButtonsPositions()
    {
        FacbookPosition = ((Component)Facebook).transform.localPosition;
        RatingsPosition = ((Component)Rating).transform.localPosition;
        NoAdsPosition = ((Component)NoAds).transform.localPosition;
        RestorePosition = ((Component)Restore).transform.localPosition;
    }

    /// <summary>
    /// Missing keys count as on ("ON") and as tilt ("isTilt"). Tweens with duration 0 set each
    /// marker's scale at once, so the settings screen opens already matching the saved state.
    /// </summary>
    public void SetPreferences()
    {
        soundstate = PlayerPrefs.GetString("Sound", "ON").Equals("ON") ? ToggleButtonStates.Open : ToggleButtonStates.Closed;
        replaystate = PlayerPrefs.GetString("Replay", "ON").Equals("ON") ? ToggleButtonStates.Open : ToggleButtonStates.Closed;
        musicstate = PlayerPrefs.GetString("Music", "ON").Equals("ON") ? ToggleButtonStates.Open : ToggleButtonStates.Closed;
        tiltcontrolstate = PlayerPrefs.GetString("Controller", "isTilt").Equals("isTilt") ? ToggleButtonStates.Open : ToggleButtonStates.Closed;

        if (soundstate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.one);
        }

        if (replaystate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.one);

        }
        if (musicstate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.one);
        }
        if (tiltcontrolstate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((control01).gameObject, 0, Vector3.one);
            TweenScale.Begin((control02).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((control01).gameObject, 0, Vector3.zero);
            TweenScale.Begin((control02).gameObject, 0, Vector3.one);
        }
    }

    /// <summary>
    /// Duration 0 collapses all four extra buttons at once, with no animation.
    /// </summary>
    public void ScaleMoreButtons()
    {
        TweenScale.Begin((Facebook).gameObject, 0, Vector3.zero);
        TweenScale.Begin((Rating).gameObject, 0, Vector3.zero);
        TweenScale.Begin((NoAds).gameObject, 0, Vector3.zero);
        TweenScale.Begin((Restore).gameObject, 0, Vector3.zero);
    }

    #region settings
    /// <summary>
    /// Re-applies the sound, replay and music markers from the current states each time the
    /// settings screen opens.
    /// </summary>
    public void OnSettingsClick()
    {
        MainMenu.alpha = 0;
        Settings.alpha = 1;

        if (soundstate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.one);
        }

        if (replaystate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.one);

        }
        if (musicstate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.zero);
        }
        else
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.one);
        }
    }

    /// <summary>
    /// The Sound, Music, Replay and Controller strings are saved only here. Until then the toggles
    /// change only the in-memory states, except ReplayState, which the replay toggle writes right
    /// away.
    /// </summary>
    public void OnSettingsBackClick()
    {
        Settings.alpha = 0;
        MainMenu.alpha = 1;

        PlayerPrefs.SetString("Sound", soundstate == ToggleButtonStates.Open ? "ON" : "OFF");
        PlayerPrefs.SetString("Replay", replaystate == ToggleButtonStates.Open ? "ON" : "OFF");
        PlayerPrefs.SetString("Music", musicstate == ToggleButtonStates.Open ? "ON" : "OFF");
        PlayerPrefs.SetString("Controller", tiltcontrolstate == ToggleButtonStates.Open ? "isTilt" : "isAnalog");
    }

    /// <summary>
    /// Closing shrinks the buttons, moves them back onto the toggle, rotates the toggle to 360
    /// degrees and resets Rating's horizontal anchors. Opening scales them up at the toggle's x and
    /// each saved y, and rotates the toggle to 180 degrees.
    /// </summary>
    public void OnMoreButtonsClick()
    {
        if (morebuttonstate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((Facebook).gameObject, MoreButtonsTransitionTime, Vector3.zero);
            TweenScale.Begin((Rating).gameObject, MoreButtonsTransitionTime, Vector3.zero);
            TweenScale.Begin((NoAds).gameObject, MoreButtonsTransitionTime, Vector3.zero);
            TweenScale.Begin((Restore).gameObject, MoreButtonsTransitionTime, Vector3.zero);
            TweenPosition.Begin((Facebook).gameObject, MoreButtonsTransitionTime, ((Component)MoreButtons).transform.localPosition);
            TweenPosition.Begin((Rating).gameObject, MoreButtonsTransitionTime, ((Component)MoreButtons).transform.localPosition);
            TweenPosition.Begin((NoAds).gameObject, MoreButtonsTransitionTime, ((Component)MoreButtons).transform.localPosition);
            TweenPosition.Begin((Restore).gameObject, MoreButtonsTransitionTime, ((Component)MoreButtons).transform.localPosition);
            TweenRotation.Begin((MoreButtons).gameObject, MoreButtonsTransitionTime, Quaternion.Euler(0, 0, 360));
            morebuttonstate = ToggleButtonStates.Closed;
            Rating.leftAnchor.absolute = 29;
            Rating.rightAnchor.absolute = 111;
        }
        else
        {
            Vector3 ratings = new Vector3(MoreButtons.transform.localPosition.x, RatingsPosition.y);
            Vector3 noads = new Vector3(MoreButtons.transform.localPosition.x, NoAdsPosition.y);
            Vector3 restore = new Vector3(MoreButtons.transform.localPosition.x, RestorePosition.y);
            // Facebook has no saved y of its own here. It is placed 93 units above Rating's saved
            // y, so a Rating y of -200 puts Facebook at -107.
            Vector3 fb = new Vector3(MoreButtons.transform.localPosition.x, RatingsPosition.y + 93);

            TweenScale.Begin((Facebook).gameObject, MoreButtonsTransitionTime, Vector3.one);
            TweenScale.Begin((Rating).gameObject, MoreButtonsTransitionTime, Vector3.one);
            TweenScale.Begin((NoAds).gameObject, MoreButtonsTransitionTime, Vector3.one);
            TweenScale.Begin((Restore).gameObject, MoreButtonsTransitionTime, Vector3.one);

            TweenPosition.Begin((Facebook).gameObject, MoreButtonsTransitionTime, fb);
            TweenPosition.Begin((Rating).gameObject, MoreButtonsTransitionTime, ratings);
            TweenPosition.Begin((NoAds).gameObject, MoreButtonsTransitionTime, noads);
            TweenPosition.Begin((Restore).gameObject, MoreButtonsTransitionTime, restore);

            TweenRotation.Begin((MoreButtons).gameObject, MoreButtonsTransitionTime, Quaternion.Euler(0, 0, 180));

            morebuttonstate = ToggleButtonStates.Open;
        }
    }

    /// <summary>
    /// Changes the global listener volume, which mutes or restores every source except the music,
    /// because the music source ignores it.
    /// </summary>
    public void OnSettingsSoundClick()
    {
        if (soundstate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.zero);
            soundstate = ToggleButtonStates.Closed;
            AudioListener.volume = 0;
        }
        else
        {
            TweenScale.Begin((sound).gameObject, 0, Vector3.one);
            soundstate = ToggleButtonStates.Open;
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// Writes ReplayState immediately, while the "Replay" string waits for OnSettingsBackClick.
    /// </summary>
    public void OnSettingsReplayClick()
    {
        if (replaystate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.zero);
            replaystate = ToggleButtonStates.Closed;
            PlayerPrefs.SetInt("ReplayState", 0);
        }
        else
        {
            TweenScale.Begin((replay).gameObject, 0, Vector3.one);
            replaystate = ToggleButtonStates.Open;
            PlayerPrefs.SetInt("ReplayState", 1);
        }
    }

    /// <summary>
    /// Changes only the music source's volume. The clip keeps playing when muted.
    /// </summary>
    public void OnSettingsMusicClick()
    {
        if (musicstate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.zero);
            musicstate = ToggleButtonStates.Closed;
            audioS.volume = 0;
        }
        else
        {
            TweenScale.Begin((music).gameObject, 0, Vector3.one);
            musicstate = ToggleButtonStates.Open;
            audioS.volume = 1;
        }
    }
    /// <summary>
    /// Acts only when switching from analog. Tapping the control that is already selected changes
    /// nothing, and control02's handler mirrors this.
    /// </summary>
    public void OnSettingsControl01Click()
    {
        if (tiltcontrolstate == ToggleButtonStates.Closed)
        {
            TweenScale.Begin((control01).gameObject, 0, Vector3.one);
            TweenScale.Begin((control02).gameObject, 0, Vector3.zero);
            tiltcontrolstate = ToggleButtonStates.Open;
        }
    }

    public void OnSettingsControl02Click()
    {
        if (tiltcontrolstate == ToggleButtonStates.Open)
        {
            TweenScale.Begin((control01).gameObject, 0, Vector3.zero);
            TweenScale.Begin((control02).gameObject, 0, Vector3.one);
            tiltcontrolstate = ToggleButtonStates.Closed;
        }
    }

    #endregion

    /// <summary>
    /// Unless remove-ads was bought (isRemoveAdsDone returns 0), the interstitial's Show is called
    /// as the player leaves the main menu for car selection.
    /// </summary>
    public void OnRaceClick()
    {
        MainMenu.alpha = 0;
        CarSelection.alpha = 1;

        if (Shared.Instance.isRemoveAdsDone() == 0)
        {
            if (interstitial.IsLoaded())
            {

                interstitial.Show();
            }
            else
            {
                interstitial.Show();

            }

        }
    }

    #region carSelection
    public void OnCarSelectionBackClick()
    {
        MainMenu.alpha = 1;
        CarSelection.alpha = 0;
    }

    public void OnCarSelectionNextClick()
    {
        CarSelection.alpha = 0;
        GameMode.alpha = 1;
    }

    public void OnGameModeBack()
    {
        CarSelection.alpha = 1;
        GameMode.alpha = 0;
    }

    /// <summary>
    /// Each game-mode button stores its number in Shared.Instance.mode and then opens difficulty
    /// selection. The four handlers differ only in that number.
    /// </summary>
    public void GameMode1()
    {
        DifficultySelection.alpha = 1;
        GameMode.alpha = 0;
        Shared.Instance.mode = 1;
    }

    public void GameMode2()
    {
        DifficultySelection.alpha = 1;
        GameMode.alpha = 0;
        Shared.Instance.mode = 2;
    }

    public void GameMode3()
    {
        DifficultySelection.alpha = 1;
        GameMode.alpha = 0;
        Shared.Instance.mode = 3;
    }

    public void GameMode4()
    {
        DifficultySelection.alpha = 1;
        GameMode.alpha = 0;
        Shared.Instance.mode = 4;
    }

    
    public void OnLevelSelectionBackClick()
    {
        LevelSelection.alpha = 0;
        DifficultySelection.alpha = 1;
    }

    public void OnDifficultySelectionBackClick()
    {
        DifficultySelection.alpha = 0;
        GameMode.alpha = 1;
    }

    /// <summary>
    /// Level 1 is free. timeScale is set back to 1 before the load so the race scene starts
    /// unpaused. LoadScene replaces this scene, which runs OnDestroy here.
    /// </summary>
    public void OnLevelSelectionNextClick()
    {
        Background.alpha = 0;
        LevelSelection.alpha = 0;
        Time.timeScale = 1;
        loadingPanel.alpha = 1;
        Shared.Instance.env = "01";
        SceneManager.LoadScene("PhysicsCar");
    }
    /// <summary>
    /// The balance was checked when the popup opened and is not checked again here. The level is
    /// unlocked but not started, so the next tap on it loads the scene.
    /// </summary>
    public void onLevelPopupYes()
    {
        if (levelNum == 2)
        {
            Shared.Instance.currency -= 5000;
            Shared.Instance.SaveScore();
            cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
            level2Locked.alpha = 0;
            PlayerPrefs.SetString("level2", "no");
        }
        else if (levelNum == 3)
        {
            Shared.Instance.currency -= 10000;
            Shared.Instance.SaveScore();
            cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
            level3Locked.alpha = 0;
            PlayerPrefs.SetString("level3", "no");
        }
        popupLevel.alpha = 0;
    }
    public void onLevelPopupNo()
    {
        popupLevel.alpha = 0;
    }

	/// <summary>
	/// A locked level 2 opens the purchase popup if cash is at least 5000 and the cash shop
	/// otherwise. An unlocked level loads the race with env "02".
	/// </summary>
	public void OnLevelSelectionNextClick2()
    {
        if(PlayerPrefs.GetString("level2", "yes") == "yes")
        {
            levelNum = 2;
            if (Shared.Instance.currency >= 5000)
            {
                popupLevel.alpha = 1;
            }
            else
            {
                BuyCashSelection.alpha = 1;
                LevelSelection.alpha = 0;
                isFromLevelSelection = true;
            }
        }
        else
        {
            Background.alpha = 0;
            LevelSelection.alpha = 0;
            Time.timeScale = 1;
            loadingPanel.alpha = 1;
            Shared.Instance.env = "02";
            SceneManager.LoadScene("PhysicsCar");
        }
    }

    /// <summary>
    /// Same flow as level 2, with a price of 10000 and env "03".
    /// </summary>
    public void OnLevelSelectionNextClick3()
    {
        if (PlayerPrefs.GetString("level3", "yes") == "yes")
        {
            levelNum = 3;
            if (Shared.Instance.currency >= 10000)
            {
                popupLevel.alpha = 1;
            }
            else
            {
                BuyCashSelection.alpha = 1;
                LevelSelection.alpha = 0;
                isFromLevelSelection = true;
            }
        }
        else
        {
            Background.alpha = 0;
            LevelSelection.alpha = 0;
            Time.timeScale = 1;
            loadingPanel.alpha = 1;
            Shared.Instance.env = "03";
            SceneManager.LoadScene("PhysicsCar");
        }
    }
    #endregion
    /// <summary>
    /// Normal difficulty is free and stores 1 under "Difficulty". The hard and insane buttons store
    /// 2 and 3 once unlocked.
    /// </summary>
    public void OnDifficultyNormalClick()
    {
        LevelSelection.alpha = 1;
        DifficultySelection.alpha = 0;
        PlayerPrefs.SetInt("Difficulty", 1);
    }

    /// <summary>
    /// isFromLevelSelection is not set on this path, so backing out of the cash shop goes to car
    /// selection, not to difficulty selection.
    /// </summary>
    public void OnDifficultyHardClick()
    {
        if (PlayerPrefs.GetString("DifficultyHard", "yes") == "yes")
        {
            DifficultyNum = 2;
            if (Shared.Instance.currency >= 5000)
            {
                popupDifficulty.alpha = 1;
            }
            else
            {
                BuyCashSelection.alpha = 1;
                DifficultySelection.alpha = 0;
            }
        }
        else
        {
            LevelSelection.alpha = 1;
            DifficultySelection.alpha = 0;
            PlayerPrefs.SetInt("Difficulty", 2);
        }
    }

    public void OnDifficultyInsaneClick()
    {
        if (PlayerPrefs.GetString("DifficultyInsane", "yes") == "yes")
        {
            DifficultyNum = 3;
            if (Shared.Instance.currency >= 10000)
            {
                popupDifficulty.alpha = 1;
            }
            else
            {
                BuyCashSelection.alpha = 1;
                DifficultySelection.alpha = 0;
            }
        }
        else
        {
            LevelSelection.alpha = 1;
            DifficultySelection.alpha = 0;
            PlayerPrefs.SetInt("Difficulty", 3);
        }
    }

    /// <summary>
    /// Deducts 5000 for hard or 10000 for insane, matching the thresholds the difficulty handlers
    /// checked, and stores "no" so the lock stays off.
    /// </summary>
    public void onDifficultyPopupYes()
    {
        if (DifficultyNum == 2)
        {
            Shared.Instance.currency -= 5000;
            Shared.Instance.SaveScore();
            cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
            DifficultyHardLocked.alpha = 0;
            PlayerPrefs.SetString("DifficultyHard", "no");
        }
        else if (DifficultyNum == 3)
        {
            Shared.Instance.currency -= 10000;
            Shared.Instance.SaveScore();
            cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
            DifficultyInsaneLocked.alpha = 0;
            PlayerPrefs.SetString("DifficultyInsane", "no");
        }
        popupDifficulty.alpha = 0;
    }
    public void onDifficultyPopupNo()
    {
        popupDifficulty.alpha = 0;
    }
	#region Buy Cash
	/// <summary>
	/// Uses the flag once and then clears it, so the next visit to the shop returns to car
	/// selection by default.
	/// </summary>
	public void OnBuyCashBackClick()
	{
        if (isFromLevelSelection)
        {
            BuyCashSelection.alpha = 0;
            LevelSelection.alpha = 1;
            isFromLevelSelection = false;
        }
        else
        {
            BuyCashSelection.alpha = 0;
            CarSelection.alpha = 1;
        }
	}

	public void OnCarSelectionBuyCashClick()
	{
		BuyCashSelection.alpha = 1;
		CarSelection.alpha = 0;
	}
	#endregion
	#region customizationButtons
	/// <summary>
	/// Steps to the next paint and wraps back to 0 past the last sprite. With four sprites, index 3
	/// becomes 4 and then 0. The paint price is checked only when the car is unlocked, so a locked
	/// car keeps showing its own price.
	/// </summary>
	public void onCarPaintChangeLeft()
	{
        currentColor++;
		if(currentColor < carTextures.Length)
		{
			PlayerPrefs.SetString("SelectedColor", currentColor + "");
			selectedCar.sprite2D = carTextures[currentColor];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) <= 0)
			{
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		}
		else
		{
			currentColor = 0;
			PlayerPrefs.SetString("SelectedColor", 0 + "");
			selectedCar.sprite2D = carTextures[currentColor];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) <= 0)
			{
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Steps back one paint and wraps from -1 to the last sprite index.
	/// </summary>
	public void onCarPaintChangeRight()
	{
        currentColor--;
		if(currentColor >= 0)
		{
			PlayerPrefs.SetString("SelectedColor", currentColor + "");
			selectedCar.sprite2D = carTextures[currentColor];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) <= 0)
			{
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		}
		else
		{
			currentColor = carTextures.Length-1;
			PlayerPrefs.SetString("SelectedColor", currentColor + "");
			selectedCar.sprite2D = carTextures[currentColor];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) <= 0)
			{
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		}
    }
 
	
	/// <summary>
	/// Steps to the next car and wraps from cars.Length back to 1. carPowerUps runs before the lock
	/// check, so a locked car's disabling of the upgrade buttons overrides what carPowerUps set.
	/// The paint index is kept across cars.
	/// </summary>
	public void onCarChangeLeft()
	{
        currentCar++;
        if (currentCar <= cars.Length)
        {
            carPowerUps();
            selectedCar.sprite2D = cars[currentCar - 1];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0)
			{
				carLock.alpha = 1;
				nextBt.enabled = false;
				carLockLabel.text = Shared.Instance.carLocked[currentCar - 1];
				powerUp1Bt.enabled = false;
				powerUp2Bt.enabled = false;
				powerUp3Bt.enabled = false;
			}
			else
			{
				Shared.Instance.loadCarColor(currentCar.ToString());
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		PlayerPrefs.SetString("SelectedCar", "0"+currentCar);
        Debug.Log("car selected "+currentCar);
        // Loads the new car's paint sprites and shows the current paint index, replacing the plain
        // car sprite set a few lines above.
        carTextures = Resources.LoadAll<Sprite>(("0" + (currentCar)));
        selectedCar.sprite2D = carTextures[currentColor];
        }
        else
        {
            currentCar = 1;
			carPowerUps();
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0)
			{
				carLock.alpha = 1;
				nextBt.enabled = false;
				carLockLabel.text = Shared.Instance.carLocked[currentCar - 1];
				powerUp1Bt.enabled = false;
				powerUp2Bt.enabled = false;
				powerUp3Bt.enabled = false;
			}
			else
			{
				Shared.Instance.loadCarColor(currentCar.ToString());
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		carTextures = Resources.LoadAll<Sprite>(("0" + (currentCar)));
        selectedCar.sprite2D = cars[currentCar-1];
        selectedCar.sprite2D = carTextures[currentColor];
        PlayerPrefs.SetString("SelectedCar", "0" + currentCar);
        Debug.Log("car selected " + currentCar);
        }

      
    }
    /// <summary>
    /// Mirror of onCarChangeLeft: steps to the previous car and wraps from 0 to cars.Length.
    /// </summary>
    public void onCarChangeRight()
    {
        currentCar--;
        if (currentCar > 0)
        {
            carPowerUps();
            selectedCar.sprite2D = cars[currentCar - 1];
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0)
			{
				carLock.alpha = 1;
				nextBt.enabled = false;
				carLockLabel.text = Shared.Instance.carLocked[currentCar - 1];
				powerUp1Bt.enabled = false;
				powerUp2Bt.enabled = false;
				powerUp3Bt.enabled = false;
			}
			else
			{
				Shared.Instance.loadCarColor(currentCar.ToString());
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		carTextures = Resources.LoadAll<Sprite>(("0" + (currentCar)));

		selectedCar.sprite2D = carTextures[currentColor];
        PlayerPrefs.SetString("SelectedCar", "0" + currentCar);
        Debug.Log("car selected " + currentCar);

        }
        else
        {
            currentCar = cars.Length;
			carPowerUps();
			if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0)
			{
				carLock.alpha = 1;
				nextBt.enabled = false;
				carLockLabel.text = Shared.Instance.carLocked[currentCar - 1];
				powerUp1Bt.enabled = false;
				powerUp2Bt.enabled = false;
				powerUp3Bt.enabled = false;
			}
			else
			{
				Shared.Instance.loadCarColor(currentCar.ToString());
				if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
				{
					carLock.alpha = 1;
					nextBt.enabled = false;
					carLockLabel.text = Shared.Instance.carColor[currentColor];
				}
				else
				{
					carLock.alpha = 0;
					nextBt.enabled = true;
				}
			}
		carTextures = Resources.LoadAll<Sprite>(("0" + (currentCar)));
            selectedCar.sprite2D = cars[currentCar - 1];
		selectedCar.sprite2D = carTextures[currentColor];
		PlayerPrefs.SetString("SelectedCar", "0"+currentCar);
        Debug.Log("car selected " + currentCar);

        }
     
    }

    #endregion

    #region popups

    /// <summary>
    /// Opens the unlock confirmation. popupYesClicked decides whether the car or the paint is
    /// bought.
    /// </summary>
    public void carUnlockClicked()
    {
		popup.alpha = 1;
    }

	/// <summary>
	/// The car is bought first if it is locked and affordable. Otherwise the current paint is
	/// bought if it is priced and affordable, and otherwise the cash shop opens. For example,
	/// carLocked "15000" with 20000 cash stores "0", saves, and leaves 5000.
	/// </summary>
	public void popupYesClicked()
	{
		float car = float.Parse(Shared.Instance.carLocked[currentCar - 1]);
		Shared.Instance.loadCarColor(currentCar.ToString());
		float color = float.Parse(Shared.Instance.carColor[currentColor]);
		if(float.Parse(Shared.Instance.carLocked[currentCar - 1]) > 0 && Shared.Instance.currency >= car)
		{
			Shared.Instance.carLocked[currentCar - 1] = "0";
			Shared.Instance.StoreData();
			Shared.Instance.currency-=car;
			Shared.Instance.SaveScore();
			cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			if(float.Parse(Shared.Instance.carColor[currentColor]) > 0)
			{
				carLock.alpha = 1;
				nextBt.enabled = false;
				carLockLabel.text = Shared.Instance.carColor[currentColor];
				popup.alpha = 0;
			}
			else
			{
				nextBt.enabled = true;
				carLock.alpha = 0;
				popup.alpha = 0;
			}
			// Rebuilds the bars and re-enables the upgrade buttons that the locked car had
			// disabled.
			carPowerUps();
		} 
		else if (Shared.Instance.currency >= color && float.Parse(Shared.Instance.carColor[currentColor]) > 0)
		{
			Shared.Instance.carColor[currentColor] = "0";
			Shared.Instance.storeCarColor(currentCar.ToString());
			Shared.Instance.currency-=color;
			Shared.Instance.SaveScore();
			cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			nextBt.enabled = true;
			carLock.alpha = 0;
			popup.alpha = 0;
		}
		else
		{
			BuyCashSelection.alpha = 1;
			CarSelection.alpha = 0;
			popup.alpha = 0;
		}

	}

	public void Addhour()
	{
	}

	/// <summary>
	/// Runs the daily check only while the rewards screen is open, so the countdown updates every
	/// frame.
	/// </summary>
	void Update()
	{
		if (RewardOpen)
		{
			dayCheck();
		}
	}
	/// <summary>
	/// Compares now with the saved PlayDate. Zero whole days highlights the current prize day. One
	/// day grants 100, 200, 400, 800, or 1000 from day 5 on, and advances the day. Two or more days
	/// restart at day 1 with no reward. A grant resets PlayDate to now, so per-frame calls never
	/// grant twice. A negative difference, from a clock set back, matches no branch.
	/// </summary>
	public void dayCheck()
	{
		
		DateTime dateNow = DateTime.Now;
		// The date is stored as text in the current culture and read back with Convert.ToDateTime,
		// which also uses the current culture.
		string date = Convert.ToString(dateNow);

		if (!PlayerPrefs.HasKey("PlayDate"))
		{
			PlayerPrefs.SetString("PlayDate", date);
		}

		if (!PlayerPrefs.HasKey("PrizeDay"))
		{
			PlayerPrefs.SetInt("PrizeDay", 1);
		}

		// get players play date
		DateTime playDate = Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"));
		int prizeDayNum = PlayerPrefs.GetInt("PrizeDay");

		// check is it a day difference
		TimeSpan difference = dateNow.Subtract(playDate);


		// The countdown runs to 24 hours after PlayDate. It is computed before the branches below,
		// so a call that grants a reward still shows the old countdown until the next call.
		DateTime endOfDay = playDate.AddDays(1);
		TimeSpan timeLeft = endOfDay.Subtract(dateNow);
		
        // Only hours, minutes and seconds are shown, which is enough while less than a day
        // remains. For example, 3 h 5 min 9 s left displays as 03:05:09.
        string timeLeftString = string.Format("{0:D2}:{1:D2}:{2:D2}",
           timeLeft.Hours,
           timeLeft.Minutes,
           timeLeft.Seconds);

		RewardTimeLeft.text = "NEXT REWARD: "+timeLeftString;

		// A saved Monday 10:00 checked at Tuesday 09:00 is 23 hours, so Days is 0. At Tuesday
		// 11:00 it is 25 hours, so Days is 1 and a reward is granted.
		if (difference.Days == 0)
		{
			if (prizeDayNum == 1)
			{
				// Only the current day's sprite is set to white. Nothing here sets it back to
				// another color.
				DayRewards[0].color = Color.white;
			}else
			if (prizeDayNum == 2)
			{
				DayRewards[1].color = Color.white;
			}
			else
			if (prizeDayNum == 3)
			{
				DayRewards[2].color = Color.white;
			}
			else
			if (prizeDayNum == 4)
			{
				DayRewards[3].color = Color.white;
			}
			else
			if (prizeDayNum >= 5)
			{
				DayRewards[4].color = Color.white;
			}
		}
		else if (difference.Days == 1) // if player play and play date is one day greater than a day of last login
		{
			if (prizeDayNum == 1)
			{
				audioS.PlayOneShot(CashSound, 0.7F);
				Shared.Instance.currency += 100;
				Shared.Instance.SaveScore();
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			} else if (prizeDayNum == 2)
			{
				audioS.PlayOneShot(CashSound, 0.7F);
				Shared.Instance.currency += 200;
				Shared.Instance.SaveScore();
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			} else if (prizeDayNum == 3)
			{
				audioS.PlayOneShot(CashSound, 0.7F);
				Shared.Instance.currency += 400;
				Shared.Instance.SaveScore();
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			} else if (prizeDayNum == 4)
			{
				audioS.PlayOneShot(CashSound, 0.7F);
				Shared.Instance.currency += 800;
				Shared.Instance.SaveScore();
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}  else if (prizeDayNum >= 5)
			{
				audioS.PlayOneShot(CashSound, 0.7F);
				Shared.Instance.currency += 1000;
				Shared.Instance.SaveScore();
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}

			// The next window starts from this moment, not from the old PlayDate plus one day.
			PlayerPrefs.SetString("PlayDate", date);
			// PrizeDay keeps growing past 5 with no cap. The ">= 5" branches handle every value
			// from 5 up.
			PlayerPrefs.SetInt("PrizeDay", PlayerPrefs.GetInt("PrizeDay") + 1);
		}
		else if(difference.Days >= 2) // if player play and play date is greater that a day of last login more than one day
		{
			PlayerPrefs.SetInt("PrizeDay", 1);
			PlayerPrefs.SetString("PlayDate", date);
		}
	}
	public void popupNoClicked()
	{
		popup.alpha = 0;
	}

	/// <summary>
	/// Buys the first tier still priced for the chosen upgrade, using that tier's stored price. The
	/// gain per tier is speed +0.05 each time, handling +1 then +0.5 and +0.5, and braking +0.0015
	/// each time. Nothing happens when powerUpSelected is 0.
	/// </summary>
	public void popup2YesClicked()
	{
		if(powerUpSelected == 1)
		{
			if(float.Parse(carsStructure[currentCar-1]["powerup1"][0]) > 0)
			{

				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup1"][0]);
				Shared.Instance.SaveScore();
				// Stats are stored as strings. For example, "1.2" parses to 1.2 and is saved back
				// as "1.25" in the current culture format.
				float speed = float.Parse(Shared.Instance.carVelocity[currentCar - 1]);
				speed+=0.05f;
				Shared.Instance.carVelocity[currentCar-1] = speed.ToString();
				Shared.Instance.StoreCarVelocity();
				// Setting the tier to "0" marks it bought, so the next upgrade offers the
				// following tier.
				carsStructure[currentCar-1]["powerup1"][0] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel1.text = carsStructure[currentCar-1]["powerup1"][1];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup1"][1]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup1"][1]);
				Shared.Instance.SaveScore();
				float speed = float.Parse(Shared.Instance.carVelocity[currentCar - 1]);
				speed+=0.05f;
				Shared.Instance.carVelocity[currentCar-1] = speed.ToString();
				Shared.Instance.StoreCarVelocity();
				carsStructure[currentCar-1]["powerup1"][1] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel1.text = carsStructure[currentCar-1]["powerup1"][2];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup1"][2]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup1"][2]);
				Shared.Instance.SaveScore();
				float speed = float.Parse(Shared.Instance.carVelocity[currentCar - 1]);
				speed+=0.05f;
				Shared.Instance.carVelocity[currentCar-1] = speed.ToString();
				Shared.Instance.StoreCarVelocity();
				carsStructure[currentCar-1]["powerup1"][2] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel1.text = "";
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
				// carPowerUps below sets each button again from its own tiers, so only buttons
				// with no tier left stay disabled.
				powerUp1Bt.enabled = false;
				powerUp2Bt.enabled = false;
				powerUp3Bt.enabled = false;
			}
			carPowerUps();
		}
		else if(powerUpSelected == 2)
		{
			if(float.Parse(carsStructure[currentCar-1]["powerup2"][0]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup2"][0]);
				Shared.Instance.SaveScore();
				float handling = float.Parse(Shared.Instance.carHandling[currentCar - 1]);
				handling+=1;
				Shared.Instance.carHandling[currentCar-1] = handling.ToString();
				Shared.Instance.StoreCarHandling();
				carsStructure[currentCar-1]["powerup2"][0] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel2.text = carsStructure[currentCar-1]["powerup2"][1];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup2"][1]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup2"][1]);
				Shared.Instance.SaveScore();
				float handling = float.Parse(Shared.Instance.carHandling[currentCar - 1]);
				handling+=0.5f;
				Shared.Instance.carHandling[currentCar-1] = handling.ToString();
				Shared.Instance.StoreCarHandling();
				carsStructure[currentCar-1]["powerup2"][1] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel2.text = carsStructure[currentCar-1]["powerup2"][2];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup2"][2]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup2"][2]);
				Shared.Instance.SaveScore();
				float handling = float.Parse(Shared.Instance.carHandling[currentCar - 1]);
				handling+=0.5f;
				Shared.Instance.carHandling[currentCar-1] = handling.ToString();
				Shared.Instance.StoreCarHandling();
				carsStructure[currentCar-1]["powerup2"][2] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel2.text = "";
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
				powerUp2Bt.enabled = false;
			}
			carPowerUps();
		}
		else if(powerUpSelected == 3)
		{
			if(float.Parse(carsStructure[currentCar-1]["powerup3"][0]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup3"][0]);
				Shared.Instance.SaveScore();
				float braking = float.Parse(Shared.Instance.carBraking[currentCar - 1]);
				braking+=0.0015f;
				Shared.Instance.carBraking[currentCar-1] = braking.ToString();
				Shared.Instance.StoreCarBraking();
				carsStructure[currentCar-1]["powerup3"][0] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel3.text = carsStructure[currentCar-1]["powerup3"][1];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup3"][1]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup3"][1]);
				Shared.Instance.SaveScore();
				float braking = float.Parse(Shared.Instance.carBraking[currentCar - 1]);
				braking+=0.0015f;
				Shared.Instance.carBraking[currentCar-1] = braking.ToString();
				Shared.Instance.StoreCarBraking();
				carsStructure[currentCar-1]["powerup3"][1] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel3.text = carsStructure[currentCar-1]["powerup3"][2];
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
			}
			else if(float.Parse(carsStructure[currentCar-1]["powerup3"][2]) > 0)
			{
				Shared.Instance.currency-=float.Parse(carsStructure[currentCar-1]["powerup3"][2]);
				Shared.Instance.SaveScore();
				float braking = float.Parse(Shared.Instance.carBraking[currentCar - 1]);
				braking+=0.0015f;
				Shared.Instance.carBraking[currentCar-1] = braking.ToString();
				Shared.Instance.StoreCarBraking();
				carsStructure[currentCar-1]["powerup3"][2] = "0";
				Shared.Instance.storePowerUps(carsStructure);
				powerUpLabel3.text = "";
				popup2.alpha = 0;
				powerUpSelected = 0;
				cashAmount.text = cashAmtLevel.text = cashAmtShop.text = cashAmtMode.text = cashAmtDifficulty.text = Shared.Instance.currency.ToString();
				powerUp3Bt.enabled = false;
			}
			carPowerUps();
		}
	}
		
	public void popup2NoClicked()
	{
		popup2.alpha = 0;
	}

	/// <summary>
	/// Opens the confirmation when the next speed tier exists and cash reaches a fixed threshold
	/// per tier: 1000 for tier 0, 2000 for tier 1 and 3000 for tier 2. These thresholds are
	/// separate from the stored prices that popup2YesClicked deducts. Otherwise it opens the cash
	/// shop.
	/// </summary>
	public void upgradeSpeed()
	{
		powerUpSelected = 1;
		if(float.Parse(carsStructure[currentCar-1]["powerup1"][0]) > 0 && Shared.Instance.currency >= 1000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup1"][1]) > 0 && Shared.Instance.currency >= 2000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup1"][2]) > 0 && Shared.Instance.currency >= 3000)
		{
			popup2.alpha = 1;
		}
		else
		{
			BuyCashSelection.alpha = 1;
            CarSelection.alpha = 0;
		}
	}

	/// <summary>
	/// Same check as upgradeSpeed, applied to the handling tiers.
	/// </summary>
	public void upgradeHandling()
	{
		powerUpSelected = 2;
		if(float.Parse(carsStructure[currentCar-1]["powerup2"][0]) > 0 && Shared.Instance.currency >= 1000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup2"][1]) > 0 && Shared.Instance.currency >= 2000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup2"][2]) > 0 && Shared.Instance.currency >= 3000)
		{
			popup2.alpha = 1;
		}
		else
		{
			BuyCashSelection.alpha = 1;
            CarSelection.alpha = 0;
		}
	}

	/// <summary>
	/// Same check as upgradeSpeed, applied to the braking tiers.
	/// </summary>
	public void upgradeBraking()
	{
		powerUpSelected = 3;
		if(float.Parse(carsStructure[currentCar-1]["powerup3"][0]) > 0 && Shared.Instance.currency >= 1000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup3"][1]) > 0 && Shared.Instance.currency >= 2000)
		{
			popup2.alpha = 1;
		}
		else if(float.Parse(carsStructure[currentCar-1]["powerup3"][2]) > 0 && Shared.Instance.currency >= 3000)
		{
			popup2.alpha = 1;
		}
		else
		{
			BuyCashSelection.alpha = 1;
            CarSelection.alpha = 0;
		}
	}

	#endregion
}
