/*
 * Runs a runner level's flow and screens. It holds the start, pause and death states, rotates the
 * terrain theme by swapping the prefabs on the csTempleRun component of the same object, and flips
 * a hurdle flag on a timer. Update advances both timers only while the run has started and is not
 * paused, and it handles Escape. OnGUI draws the tap-to-start, pause and death overlays and
 * freezes Time.timeScale while they show. On death it awards XP once and shows an interstitial ad.
 */
using UnityEngine;
public class changeTiles : MonoBehaviour {


	public string T0="I-Tile";
	public string T1="I-Tile-Broken";
	public string T2="I-Tile-HalfBroken";
	public string T3="I-Tile-Jump";
	public string T4="I-Tile-Duck";
	public string T5="L-Tile";
	public string T6="I-Tile-Broken";
	public string T7="Archway";
	public string T8="Tree";
	public string T9="Stone";
	public string _______________="______________";
	public int objectsTime=60;
	public float x,y,w,h;
	public GUIStyle emptyStyle,buttonStyle,levelStyle,xpStyle;
	public bool isPause,isDead,isGo;
	public Texture isgoTx;
	public Font font;
	/// <summary>
	/// Theme ids are stored in CurrentObjects as ints, and Update moves through them in the order
	/// grass, snow, mud, then back to grass.
	/// </summary>
	private enum objects{
		grass=1,
		snow=2,
		mud=3
	}
	private int CurrentObjects=1;
	private float coins,meters;
	/// <summary>
	/// Each theme array must hold at least ten prefabs. Indices 0 to 5 fill both the plain and the
	/// bridge tile slots, 6 the bridge-to-stone tile, 7 the arch, and 8 and 9 the tree, rock, ruin
	/// and column slots.
	/// </summary>
	public GameObject[] GrassObjects;
	public GameObject[] SnowObjects;
	public GameObject[] MudObjects;
	private csTempleRun manager;
	/// <summary>
	/// Seconds of play between theme changes, copied from objectsTime in Start.
	/// </summary>
	private int changeTime;
	public float currentTime;
	/// <summary>
	/// Makes the first Update apply a theme at once, before any time has passed.
	/// </summary>
	private bool forceChange=true;

	public bool hurdle;
	public int hurdleTime=5;
	/// <summary>
	/// Seconds of play since the hurdle flag last flipped.
	/// </summary>
	private float cHurdleTime;

	/// <summary>
	/// Set on the first death pass so that XP is awarded and an ad shown only once for this
	/// component.
	/// </summary>
	private bool showAds;

	/// <summary>
	/// XP value drawn on the death screen, eased toward the stored value so that it counts up.
	/// </summary>
	private float shownXp;

	/// <summary>
	/// These are read when the component is created, not each frame, and the death-screen layout
	/// scales from them.
	/// </summary>
	private float sw=Screen.width;
	private float sh=Screen.height;
	public string sst="Deactive";
	void Start () {
		isGo=false;
		manager=GetComponent<csTempleRun>();
		changeTime=objectsTime;
		currentTime=0;
		// Integer Random.Range excludes its upper bound, so this yields 1 or 2. Because
		// forceChange makes the first Update advance it, play starts on snow (from 1) or mud (from
		// 2), never on grass.
		CurrentObjects=Random.Range(1,3);
	}
	
	void Update () {

		// A lerp factor of deltaTime*3 closes about that fraction of the gap each frame, e.g. at
		// 60 fps roughly 5% per frame.
		if(isDead)
		shownXp=Mathf.Lerp(shownXp,PlayerPrefs.GetFloat("xpPoints"),Time.deltaTime*3);

		// Escape leaves the death screen for scene 0, or else toggles pause. Pausing only sets the
		// flag, and OnGUI then freezes time.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(isDead)
			{
				Time.timeScale=1;
				// XP at or above 100 is cleared before leaving, as each death-screen button also
				// does.
				if(PlayerPrefs.GetFloat("xpPoints")>=100)
					PlayerPrefs.SetFloat("xpPoints",0);
				Application.LoadLevel(0);
			}else if(isPause){
				isPause=false;
				Time.timeScale=1;
			}else{
				isPause=true;
			}
		}

		// Both timers stand still before the tap to start and while paused.
		if(!isPause && isGo)
		{
			currentTime+=Time.deltaTime;
			cHurdleTime+=Time.deltaTime;
		}

		// The timer resets to zero and drops the overshoot, so each period runs slightly longer
		// than hurdleTime.
		if(cHurdleTime>hurdleTime)
		{
			cHurdleTime=0;
			if(hurdle)
				hurdle=false;
			else
				hurdle=true;
		}



		// Each branch resets currentTime, so with the default of 60 the theme advances every 60
		// seconds of play. A CurrentObjects value outside 1 to 3 matches no branch and only clears
		// forceChange.
		if(currentTime>changeTime || forceChange)
		{
		forceChange=false;
		if(CurrentObjects==(int)objects.grass)
		{
			currentTime=0;
			CurrentObjects=(int)objects.snow;
			manager.m_ITile=SnowObjects[0];
			manager.m_ITileBroken=SnowObjects[1];
			manager.m_ITileBrokenHalf=SnowObjects[2];
			manager.m_ITile_ObstacleJump=SnowObjects[3];
			manager.m_ITile_ObstacleDuck=SnowObjects[4];
			manager.m_LTile=SnowObjects[5];
			manager.m_Bridge_ITile=SnowObjects[0];
			manager.m_Bridge_ITileBroken=SnowObjects[1];
			manager.m_Bridge_ITileBrokenHalf=SnowObjects[2];
			manager.m_Bridge_ITile_ObstacleJump=SnowObjects[3];
			manager.m_Bridge_ITile_ObstacleDuck=SnowObjects[4];
			manager.m_Bridge_LTile=SnowObjects[5];
			manager.m_Bridge2Stone_ITile=SnowObjects[6];
			manager.m_Arch=SnowObjects[7];
			manager.m_Tree=SnowObjects[8];

			manager.m_Rock1=SnowObjects[8];
			manager.m_Rock2=SnowObjects[9];
			manager.m_Rock3=SnowObjects[8];
			manager.m_Rock4=SnowObjects[8];
			manager.m_Ruin1=SnowObjects[8];
			manager.m_Ruin2=SnowObjects[9];
			manager.m_Column=SnowObjects[8];


		}else if(CurrentObjects==(int)objects.snow)
		{
			currentTime=0;
			CurrentObjects=(int)objects.mud;
			manager.m_ITile=MudObjects[0];
			manager.m_ITileBroken=MudObjects[1];
			manager.m_ITileBrokenHalf=MudObjects[2];
			manager.m_ITile_ObstacleJump=MudObjects[3];
			manager.m_ITile_ObstacleDuck=MudObjects[4];
			manager.m_LTile=MudObjects[5];
			manager.m_Bridge_ITile=MudObjects[0];
			manager.m_Bridge_ITileBroken=MudObjects[1];
			manager.m_Bridge_ITileBrokenHalf=MudObjects[2];
			manager.m_Bridge_ITile_ObstacleJump=MudObjects[3];
			manager.m_Bridge_ITile_ObstacleDuck=MudObjects[4];
			manager.m_Bridge_LTile=MudObjects[5];
			manager.m_Bridge2Stone_ITile=MudObjects[6];
			manager.m_Arch=MudObjects[7];
			manager.m_Tree=MudObjects[8];
			manager.m_Rock1 = MudObjects[8];
			manager.m_Rock2 = MudObjects[9];
			manager.m_Rock3 = MudObjects[8];
			manager.m_Rock4 = MudObjects[8];
			manager.m_Ruin1 = MudObjects[8];
			manager.m_Ruin2 = MudObjects[9];
			manager.m_Column = MudObjects[8];

			
		}else if(CurrentObjects==(int)objects.mud)
		{
			currentTime=0;
			CurrentObjects=(int)objects.grass;
			manager.m_ITile=GrassObjects[0];
			manager.m_ITileBroken=GrassObjects[1];
			manager.m_ITileBrokenHalf=GrassObjects[2];
			manager.m_ITile_ObstacleJump=GrassObjects[3];
			manager.m_ITile_ObstacleDuck=GrassObjects[4];
			manager.m_LTile=GrassObjects[5];
			manager.m_Bridge_ITile=GrassObjects[0];
			manager.m_Bridge_ITileBroken=GrassObjects[1];
			manager.m_Bridge_ITileBrokenHalf=GrassObjects[2];
			manager.m_Bridge_ITile_ObstacleJump=GrassObjects[3];
			manager.m_Bridge_ITile_ObstacleDuck=GrassObjects[4];
			manager.m_Bridge_LTile=GrassObjects[5];
			manager.m_Bridge2Stone_ITile=GrassObjects[6];
			manager.m_Arch=GrassObjects[7];
			manager.m_Tree=GrassObjects[8];
			manager.m_Rock1 = GrassObjects[8];
			manager.m_Rock2 = GrassObjects[9];
			manager.m_Rock3 = GrassObjects[8];
			manager.m_Rock4 = GrassObjects[8];
			manager.m_Ruin1 = GrassObjects[8];
			manager.m_Ruin2 = GrassObjects[9];
			manager.m_Column = GrassObjects[8];

			
		}
		}
	}
		

	void OnGUI () {

		GUI.skin.label.font=font;
		GUI.skin.label.alignment=TextAnchor.MiddleCenter;

		// Until the first tap, time is frozen. A full-screen invisible button over the texture
		// starts the run and restores time.
		if(!isGo && !isPause)
		{
			Time.timeScale=0;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),isgoTx);
			if (GUI.Button(new Rect(0,0,Screen.width,Screen.height), string.Empty, emptyStyle))
				{
					isGo=true;
					Time.timeScale=1;
				}
				GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height/2, 300, 50), "Tap To Start");
				
			
		}
			
		// Time is frozen on every GUI pass while paused, and each button restores timeScale to 1
		// before it acts.
		if(isPause)
		{
			Time.timeScale=0;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),isgoTx);
			GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height/2-150, 300, 50), "Game Paused");
			
			if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2-100, 200, 50), "Resume",buttonStyle))
			{
				isPause=false;
				// Resume also clears isGo, so the tap-to-start overlay shows and time stays frozen
				// until the next tap.
				isGo=false;
				Time.timeScale=1;
			}
			
			if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2-40, 200, 50), "Restart",buttonStyle))
			{
				isPause=false;
				Time.timeScale=1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2+20, 200, 50), "Main Menu",buttonStyle))
			{
				isPause=false;
				Time.timeScale=1;
				Application.LoadLevel(0);
			}
		}

		// The death and HUD labels are left-aligned, unlike the centred overlay text above.
		GUI.skin.label.alignment=TextAnchor.MiddleLeft;
		if(isDead)
		{

			if(!showAds)
			{
				showAds=true;
				GetComponent<xpPoints>().setXp();
				
				// The ad providers are tried in order and the first with an ad ready is used. If
				// none is ready, the first provider's show call is made anyway.
				if(NewAdmob.Admob.Interstitial.IsLoaded())
				{
					NewAdmob.Admob.ShowInterstitial();
				}else if(ChartBoostAndroid.hasCachedInterstitial(null)){
					ChartBoostAndroid.showInterstitial(null);
				}else if(VungleManager.isAvailable()){
					VungleManager.ShowInterstitial();
				}else{
					NewAdmob.Admob.ShowInterstitial();
				}
				
			}

			// The death screen is drawn over the manager's logo texture.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),manager.m_LOGO);
			GUI.Box(new Rect(sw / 5.07f , sh / 2.64f , sw / 1.63f, sh / 13.3f),"XP Level: "+PlayerPrefs.GetInt("xpLevel").ToString(),levelStyle);
			GUI.Box(new Rect(sw / 5.07f , sh / 2.24f , sw / 1.63f, sh / 13.3f),"XP Points: "+Mathf.RoundToInt(shownXp)+"%",xpStyle);
			// These labels use fixed pixel rows 180 to 270, so they don't scale with screen height
			// as the boxes above do.
			GUI.Label(new Rect(Screen.width/2 - Screen.width/1.5f/2, 180, Screen.width/1.5f, 40),"Distance: "+manager.m_distanceRunBest.ToString());
			GUI.Label(new Rect(Screen.width/2 - Screen.width/1.5f/2, 210, Screen.width/1.5f, 40),"Coins: "+manager.m_coinsCollected.ToString());
			GUI.Label(new Rect(Screen.width/2 - Screen.width/1.5f/2, 240, Screen.width/1.5f, 40),"Best Distance: "+PlayerPrefs.GetInt("bestDistance").ToString());
			GUI.Label(new Rect(Screen.width/2 - Screen.width/1.5f/2, 270, Screen.width/1.5f, 40),"Total Coins: "+PlayerPrefs.GetInt("coins").ToString());
			
			// The death-screen buttons use emptyStyle, so they are invisible hit areas sized as
			// fractions of the screen. For example, at 1920x1080 this one spans x 627 to 1323 and
			// y 574 to 779.
			if(GUI.Button(new Rect(sw / 3.06f , sh / 1.88f , sw / 2.76f, sh / 5.29f),string.Empty, emptyStyle))
			{
				if(PlayerPrefs.GetFloat("xpPoints")>=100)
				{
					PlayerPrefs.SetFloat("xpPoints",0);
				}
				
				Application.LoadLevel(Application.loadedLevel);
			}
			// This button only clears full XP and shows an ad; it doesn't change scene.
			if(GUI.Button(new Rect(sw / 2.62f , sh / 1.38f , sw / 4.17f, sh / 8.84f),string.Empty, emptyStyle))
			{
				if(PlayerPrefs.GetFloat("xpPoints")>=100)
				{
					PlayerPrefs.SetFloat("xpPoints",0);
				}

				if(NewAdmob.Admob.Interstitial.IsLoaded())
				{
					NewAdmob.Admob.ShowInterstitial();
				}else if(ChartBoostAndroid.hasCachedInterstitial(null)){
					ChartBoostAndroid.showInterstitial(null);
				}else if(VungleManager.isAvailable()){
					VungleManager.ShowInterstitial();
				}else{
					NewAdmob.Admob.ShowInterstitial();
				}
			
			}
			if(GUI.Button(new Rect(sw / 3.52f , sh / 1.19f , sw / 2.17f, sh / 10.83f),string.Empty, emptyStyle))
			{
				if(PlayerPrefs.GetFloat("xpPoints")>=100)
				{
					PlayerPrefs.SetFloat("xpPoints",0);
				}
			
				Application.LoadLevel(0);
			}

			
		
		}else if(isGo && !isPause)
		{
			// During play the HUD shows the live distance, while the death screen shows
			// m_distanceRunBest.
			GUI.Label(new Rect(5,80,300,40),"Distance: "+manager.m_distanceRun.ToString());
			GUI.Label(new Rect(5,110,300,40),"Coins: "+manager.m_coinsCollected.ToString());
		}
		
		
	}
}
