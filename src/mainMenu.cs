/*
 * Runs the main menu through immediate-mode GUI: a play button that loads the game scene, a
 * missions button, and an exit window that Escape slides in from the left and back out. On
 * Android, Start also handles ads, and both Start and the window's first button show an
 * interstitial from the first network that reports one ready. The window's other buttons open the
 * store page or leave the app. Button sounds go through an AudioPlayer component found by object
 * name in Start, so that object must exist in the scene.
 */
using UnityEngine;
using NewAdmob;


public class mainMenu : MonoBehaviour {
	public GUIStyle emptyStyle;
	public GUIStyle showStyle;
	public GUIStyle moreStyle;
	public GUIStyle rateStyle;
	public GUIStyle exitStyle;
	public GUIStyle playStyle;
	public GUIStyle missionStyle;
	
	public Texture2D loadingBTx;
	private bool loadingB;
	private AudioPlayer player;
	/// <summary>
	/// Static, so it survives scene loads and stays set for the rest of the process.
	/// </summary>
	private static bool checkAgain;
	
	private bool showWindow;
	Rect windowRect = new Rect (Screen.width /2-150, 100, 300, 200);
	/// <summary>
	/// Horizontal position of the exit window; it starts off-screen and is eased toward its open or
	/// closed spot on every GUI pass.
	/// </summary>
	private float xOffset = -300;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
	if (Application.platform == RuntimePlatform.Android) {
            // The first menu load since launch starts the ad SDKs here. Later returns to the menu
            // show an interstitial instead.
            if (!checkAgain) {
                checkAgain = true;
                Admob.BannerStart("YOUR_ADMOB_BANNER_UNIT_ID");
                Admob.InterstitialStart("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
                ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
                ChartBoostAndroid.onStart();
                ChartBoostAndroid.cacheInterstitial(null);
                VungleManager.StartSDK("YOUR_VUNGLE_APP_ID");
            }
            else {
				// Networks are tried in a fixed order; when none reports ready, the first
				// network's show call is made anyway.
				if (Admob.Interstitial.IsLoaded()) {
					Admob.ShowInterstitial();
				}

                else if (ChartBoostAndroid.hasCachedInterstitial(null)) {
                    ChartBoostAndroid.showInterstitial(null);
                }
                else if (VungleManager.isAvailable())
                {
                    VungleManager.ShowInterstitial();
                }
                else
                {
                    Admob.ShowInterstitial();
                }
			}
		}
	}
	
	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape toggles the window; GetKeyUp fires once per key release, not every frame
			// while held.
			showWindow = showWindow? false:true;
		}
	}
	void OnGUI(){
		float sWidth = Screen.width;
		float sHigh = Screen.height;

		// Rects are screen fractions; for example, on a 1280-wide screen x is about 440 and the
		// width about 446.
		if (GUI.Button (new Rect (sWidth/2.91f,sHigh/1.47f,sWidth/2.87f,sHigh/5.21f),"PLAY",playStyle)) {
			Application.LoadLevel("gamePlay");
			player.playSound("button");
			// From the next GUI pass on, the loading texture is drawn over the menu.
			loadingB=true;
		}

		if (GUI.Button (new Rect (sWidth-80,sHigh-80,70,70),"",missionStyle)) {
			Application.LoadLevel("missions");
		}

		
		if(showWindow){
			// Each pass covers about 5 × deltaTime of the remaining gap toward the centred x,
			// which is screen width/2 minus 160, half the 320-wide window.
			xOffset = Mathf.Lerp(xOffset, Screen.width/2-160, Time.deltaTime*5f);
			windowRect = new Rect (xOffset, 100, 320, 250);
        	windowRect = GUI.Window(0, windowRect, exitPop, "");
	}
	else if(!showWindow){
			xOffset = Mathf.Lerp(xOffset, -300, Time.deltaTime*5f);
			windowRect = new Rect (xOffset, 100, 320, 250);
			// Lerp toward -300 never quite arrives, so the window keeps drawing while it closes
			// until it is nearly off-screen.
			if(xOffset > -250){
        	windowRect = GUI.Window(0, windowRect, exitPop, "");}			
	}


		if (loadingB) {
			GUI.DrawTexture (new Rect (sWidth/2-50,sHigh/2-50,100,100),loadingBTx);
		}
		
	}
	

	void exitPop(int windowID) {
			// Buttons are sized from windowRect, so they scale with the 320×250 window set in
			// OnGUI.
			float windowWidth = windowRect.width;
			float windowHeight = windowRect.height;
		

		if (GUI.Button (new Rect (windowWidth/25,windowHeight/15,windowWidth/1.09f,windowHeight/2),"",moreStyle)) {
			if (Admob.Interstitial.IsLoaded()) {
					Admob.ShowInterstitial();
				}

            else if (ChartBoostAndroid.hasCachedInterstitial(null))
            {
                ChartBoostAndroid.showInterstitial(null);
            }

            else if (VungleManager.isAvailable()) {
                VungleManager.ShowInterstitial();
                    }

            else
            {
                Admob.ShowInterstitial();
            }

            player.playSound("button");
		}
		

		if (GUI.Button (new Rect (windowWidth/17,windowHeight/1.40f,windowWidth/2.6f,windowHeight/5f),"",rateStyle)) {
			Application.OpenURL("market://details?id=temple.monkey.run");
			player.playSound("button");
		}
		
		if (GUI.Button (new Rect (windowWidth/1.8f,windowHeight/1.40f,windowWidth/2.6f,windowHeight/5f),"",exitStyle)) {
            // When no exit interstitial is loaded, the app quits directly.
            if (Admob.Interstitial.IsLoaded()) {
                Admob.ShowExitInterstitial();
            }
            else
                Application.Quit();
			player.playSound("button");
		}
	}
}
