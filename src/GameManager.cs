/*
 * Sets up the level scene from MainMenuScript's static bus and level choice, then drives panels,
 * pause and ads in response to buttons and to NewLevelDesignG's static flags. Start applies the
 * bus texture and top speed, logs analytics, activates the chosen level and start point, and moves
 * the bus there. Update polls the complete and fail flags and clears each one as soon as it sees
 * it, so each acts once. Panels are shown one at a time through GameMangerPanelsClose, and
 * freezing uses a timeScale of 0.001 instead of 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public GameObject tutorialHand;
	public GameObject textShowNotVideo;
	/// <summary>
	/// Indexed by MainMenuScript.counterCars, so it needs four entries for choices 0 to 3.
	/// </summary>
	public Texture[] busesMat;
	public MeshRenderer BusMat;
	/// <summary>
	/// Index 0 shows at Start, 1 after startorskip or Resume, 2 on Pause, 3 from callFailFuntion, 4
	/// on completion and 5 on failure, so at least six entries are needed.
	/// </summary>
	public GameObject[] GameManagerPanels;
	/// <summary>
	/// Children of this object and of AllLevels are indexed by MainMenuScript.levels_counter, so
	/// both need a child for each level index.
	/// </summary>
	public GameObject allStartPositions;
	public GameObject busesAll;
	public GameObject petrolPumps;
	public GameObject AllLevels;
	/// <summary>
	/// Statics outlive a scene reload, so Start resets both flags each time a level loads.
	/// </summary>
	public static bool next_level;
	public static bool instrucitonsPanelStartBool;
	void Start(){

		instance = this;

		// Pause, completion and failure leave timeScale at 0.001, and timeScale survives a reload,
		// so it is set back here.
		Time.timeScale = 1;

		// GetInt returns 0 for a missing key, so ads count as on until Removeads is set; the
		// banners are hidden during play.
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			AdsManager.Instance.hideBanner ();
			AdsManager.Instance.hideBanner1 ();		
		}

		// Each bus choice raises the top speed by 20, from 190 for choice 0 to 250 for choice 3;
		// any other value keeps the texture and speed set in the scene.
		if (MainMenuScript.counterCars == 0) {
			BusMat.materials [0].mainTexture = busesMat [0];
			busesAll.GetComponent<RCC_CarControllerV3> ().maxspeed = 190f;
		} else if (MainMenuScript.counterCars == 1) {
			BusMat.materials [0].mainTexture = busesMat [1];
			busesAll.GetComponent<RCC_CarControllerV3> ().maxspeed = 210f;
		}else if (MainMenuScript.counterCars == 2) {
			BusMat.materials [0].mainTexture = busesMat [2];
			busesAll.GetComponent<RCC_CarControllerV3> ().maxspeed = 230f;
		}
		else if (MainMenuScript.counterCars == 3) {
			BusMat.materials [0].mainTexture = busesMat [3];
			busesAll.GetComponent<RCC_CarControllerV3> ().maxspeed = 250f;
		}


		firebaseBusSelectedEvents ();
		firebaseLevelsEvents ();

		next_level = false;
		instrucitonsPanelStartBool = false;

		allStartPositions.SetActive (true);
		AllLevels.SetActive (true);

		// Only panel 0 is visible when the level starts.
		GameMangerPanelsClose(GameManagerPanels[0]);

		allStartPositions.transform.GetChild (MainMenuScript.levels_counter).gameObject.SetActive(true);

		AllLevels.transform.GetChild (MainMenuScript.levels_counter).gameObject.SetActive(true);

		busesAll.SetActive (true);

		// The bus takes both the position and the rotation of the level's start point.
		busesAll.transform.position = allStartPositions.transform.GetChild (MainMenuScript.levels_counter).gameObject.transform.position;
		busesAll.transform.rotation = allStartPositions.transform.GetChild (MainMenuScript.levels_counter).gameObject.transform.rotation;
	}

	void Update () {

		// Clearing the flag in the same frame keeps levelCompleteDelay from being scheduled again
		// on later frames; its 2.7 second delay runs in scaled time.
		if (NewLevelDesignG.levelCompleteBool ) {
			Invoke ("levelCompleteDelay", 2.7f);
			NewLevelDesignG.levelCompleteBool = false;

		
		} 
		if(NewLevelDesignG.levelFailBool) {
			NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = false;
			// A timeScale of 0.001 slows play to a thousandth of normal speed while the fail panel
			// shows.
			Time.timeScale = 0.001f;
			GameMangerPanelsClose (GameManagerPanels [5]);
			NewLevelDesignG.levelFailBool = false;

		}
	}
		

 	/// <summary>
 	/// Reached only through the justSkip button here; unlike the levelFailBool path, it shows panel
 	/// 3, schedules ads and logs a fail event.
 	/// </summary>
 	void callFailFuntion()
	{
		NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = false;
		GameMangerPanelsClose (GameManagerPanels [3]);
		Invoke ("showPanelAds", 0.01f);
		firebaseFailEvents ();
	}

	void showPanelAds(){

		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			AdsManager.Instance.showBanner ();
			AdsManager.Instance.showBanner1 ();		
			AdsManager.Instance.showPauseCompleteFail ();
		}
		
	}

	void levelCompleteDelay()
	{
		// Adds 1000 to the stored total on each completion, starting from 0 when the key is
		// missing.
		PlayerPrefs.SetInt ("TOTALSCORESHOW", PlayerPrefs.GetInt ("TOTALSCORESHOW") + 1000);
		NewLevelDesignG.camlerpBoolafterflash = false;

		NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = false;
		Time.timeScale = 0.001f;

		GameMangerPanelsClose (GameManagerPanels [4]);

		// Invoke counts scaled time, so with timeScale at 0.001 the 0.01 second delay before
		// showPanelAds lasts about 10 real seconds.
		Invoke ("showPanelAds", 0.01f);

		// UNLOCKLEVELS only grows: finishing level index 3 raises it to 4, while replaying index 1
		// later leaves it at 4.
		if (PlayerPrefs.GetInt ("UNLOCKLEVELS") < MainMenuScript.levels_counter + 1) {
			PlayerPrefs.SetInt ("UNLOCKLEVELS", MainMenuScript.levels_counter + 1);
		}
			
		firebaseCompleteEvents ();
	}


	/// <summary>
	/// Every panel is hidden first and the chosen one activated last, so it ends up visible even
	/// though it is also in the array.
	/// </summary>
	public void GameMangerPanelsClose(GameObject activePanel){

		foreach (GameObject go in GameManagerPanels) {
		
			go.SetActive (false);
		}
		activePanel.SetActive (true);
	}


	/// <summary>
	/// The name must match a case exactly; an unknown name does nothing.
	/// </summary>
	public void ButtonsFunctionality(string buttonName){
		switch (buttonName) {

		case "Restart":
			Time.timeScale = 1;
			// Reloading the current scene runs Start again, which rebuilds the level from the
			// static counters.
			Application.LoadLevel (Application.loadedLevel);

			break;

		case "Home":
			Time.timeScale = 1;
			Application.LoadLevel ("MainMenu");


			break;

		case "Next":
			Time.timeScale = 1;

			// The last level (counter 14) and above return to the main menu.
			if(MainMenuScript.levels_counter < 14){
				// The counter is raised before the reload so the next Start opens the following
				// level.
				MainMenuScript.levels_counter ++;
				Application.LoadLevel (Application.loadedLevel);
			}
			else{
				Application.LoadLevel ("MainMenu");
			}

			break;

		case "startorskip":
			GameMangerPanelsClose (GameManagerPanels [1]);
			// Driving begins here, so the fuel clock starts.
			instrucitonsPanelStartBool = true;
				AllLevels.transform.GetChild (MainMenuScript.levels_counter).gameObject.SetActive (true);

			NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = true;
			// An active object tagged ParkingMinimapItem is needed here, because both the minimap
			// item and the arrow target come from it.
			NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
			LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;

			break;

		case "Pause":

			if (PlayerPrefs.GetInt ("Removeads") == 0) {
				AdsManager.Instance.showBanner ();
				AdsManager.Instance.showBanner1 ();		
				AdsManager.Instance.showPauseCompleteFail ();
			}
			Time.timeScale = 0.001f;
			NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = false;

			GameMangerPanelsClose (GameManagerPanels [2]);

			break;

		case "Resume":

			if (PlayerPrefs.GetInt ("Removeads") == 0) {
				AdsManager.Instance.hideBanner ();	
				AdsManager.Instance.hideBanner1 ();	
			}
			Time.timeScale = 1;
			NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas> ().enabled = true;
			GameMangerPanelsClose (GameManagerPanels [1]);

			break;

		case "skipLevel":
			// Only a finished rewarded video advances the level; a skipped or failed one changes
			// nothing.
			if (Advertisement.IsReady("rewardedVideo"))
			{
				Advertisement.Show("rewardedVideo", new ShowOptions()
					{
						resultCallback = result => 
						{
							if(result == ShowResult.Finished)
							{
								// Skipping goes on as Next does, so the last level returns to the menu.
								ButtonsFunctionality ("Next");

							}
						}
					});
			}
			else{
				// Without a ready video, a message shows and hidetext removes it after 2 seconds
				// of scaled time.
				textShowNotVideo.SetActive (true);
				Invoke ("hidetext", 2f);
			}
			break;

		case "justSkip":
			callFailFuntion ();
			break;
		}
	}

	void hidetext()
	{
		textShowNotVideo.SetActive (false);
	}

	void firebaseCompleteEvents()
	{
		// Counter values 0 to 14 map to one-based event names, so counter 4 logs
		// bus_level5complete; any other value logs nothing.
		switch (MainMenuScript.levels_counter) {
		case 0:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level1complete");
			break;
		case 1:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level2complete");
			break;
		case 2:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level3complete");
			break;
		case 3:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level4complete");
			break;
		case 4:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level5complete");
			break;
		case 5:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level6complete");
			break;
		case 6:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level7complete");
			break;
		case 7:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level8complete");
			break;
		case 8:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level9complete");
			break;
		case 9:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level10complete");
			break;
		case 10:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level11complete");
			break;
		case 11:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level12complete");
			break;
		case 12:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level13complete");
			break;
		case 13:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level14complete");
			break;
		case 14:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level15complete");
			break;
		}
	}

	void firebaseFailEvents()
	{
		// Uses the same 0 to 14 mapping as firebaseCompleteEvents.
		switch (MainMenuScript.levels_counter) {
		case 0:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level1fail");
			break;
		case 1:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level2fail");
			break;
		case 2:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level3fail");
			break;
		case 3:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level4fail");
			break;
		case 4:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level5fail");
			break;
		case 5:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level6fail");
			break;
		case 6:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level7fail");
			break;
		case 7:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level8fail");
			break;
		case 8:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level9fail");
			break;
		case 9:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level10fail");
			break;
		case 10:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level11fail");
			break;
		case 11:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level12fail");
			break;
		case 12:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level13fail");
			break;
		case 13:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level14fail");
			break;
		case 14:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level15fail");
			break;
		}
	}


	/// <summary>
	/// Bus choices 0 to 3 log one-based names; other values log nothing.
	/// </summary>
	void firebaseBusSelectedEvents()
	{
		if (MainMenuScript.counterCars == 0) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_bus1selected");

		} else if(MainMenuScript.counterCars == 1) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_bus2selected");

		}
		else if(MainMenuScript.counterCars == 2) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_bus3selected");

		}
		else if(MainMenuScript.counterCars == 3) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_bus4selected");

		}
	}


	void firebaseLevelsEvents()
	{
		// Called once from Start, with the same 0 to 14 mapping as the other level events.
		switch (MainMenuScript.levels_counter) {
		case 0:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level1selected");
			break;
		case 1:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level2selected");
			break;
		case 2:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level3selected");
			break;
		case 3:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level4selected");
			break;
		case 4:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level5selected");
			break;
		case 5:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level6selected");
			break;
		case 6:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level7selected");
			break;
		case 7:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level8selected");
			break;
		case 8:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level9selected");
			break;
		case 9:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level10selected");
			break;
		case 10:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level11selected");
			break;
		case 11:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level12selected");
			break;
		case 12:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level13selected");
			break;
		case 13:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level14selected");
			break;
		case 14:
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("bus_level15selected");
			break;
		}
	}
}
