/*
 * Runs the player bus's level flow: a fuel gauge that drains over time, parking-stop detection,
 * passenger boarding and dropping, refuelling and crash penalties. Start resets the shared static
 * flags and sizes the fuel slider by level, and Update drains fuel and reacts to flags raised by
 * PassengerIdleAtStop. A parking trigger is accepted only while
 * ParkingPointCheckDir.checkFrontCollider is set. An accepted stop freezes the bus through
 * hide_map_etc and starts timed passenger coroutines. Passenger triggers are then counted, and
 * each full load moves checkPoints along per level, which either finishes the level or reopens the
 * next stop through show_map_etc. GameManager.instrucitonsPanelStartBool serves throughout as the
 * shared switch that pauses fuel drain.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Attached to the bus itself: its own Rigidbody is frozen and released, and its trigger and
/// collision callbacks drive every stop.
/// </summary>
public class NewLevelDesignG : MonoBehaviour
{
	public AudioSource fuelAlert;
	public GameObject refuelingShow;
	public GameObject parkingPointsToast;
	public GameObject crashPointsToast;
	/// <summary>
	/// Read by other scripts to end the level; in this class they are only ever set true, and Start
	/// clears them.
	/// </summary>
	public static bool levelCompleteBool, levelFailBool;
	/// <summary>
	/// Slider used as the fuel store: its value is seconds of driving left, since Update subtracts
	/// Time.deltaTime each frame.
	/// </summary>
	public Slider fuelShow;
	public GameObject engineOnOffButton;
	public Sprite[] engineOnOffImages;
	/// <summary>
	/// Count of passenger triggers absorbed at the current stop; reset to 0 on every parking entry
	/// and whenever the 4 or 7 target is reached.
	/// </summary>
	public static int newPassengersCounter;
	public GameObject cameraLerpForParkingTrig;
	/// <summary>
	/// Mode flags: moveTowardsBus and moveTowardsBusForPickAndDrop record which parking kind was
	/// accepted, justDropBool marks a drop-only stop, and justPickboolforsevenPass raises the
	/// boarding target from 4 to 7 passengers.
	/// </summary>
	public static bool moveTowardsBus,moveTowardsBusForPickAndDrop,justDropBool,justPickboolforsevenPass;
	public GameObject minimap_obj;
	public GameObject mainCamera;
	public Transform[] bus_Target_Position;
	public GameObject parkingNote;
	public GameObject passengerDrop1, passengerDrop2, passengerDrop3, passengerDrop4;
	public GameObject busLeftDrop1, busLeftDrop2;
	public GameObject camLerpAfterFlash;
	/// <summary>
	/// Minimap item of the currently active stop; hide_map_etc destroys it, so each resume step
	/// re-fetches the item tagged ParkingMinimapItem for the next stop.
	/// </summary>
	public bl_MiniMapItem hide_minimap_item;
	public static bool checkFrontColliderAfter;
	/// <summary>
	/// Raised for two seconds at a time by the coroutines below, as a signal for other scripts that
	/// read it.
	/// </summary>
	public static bool camlerpBoolafterflash;
	public static NewLevelDesignG instance;
	/// <summary>
	/// Set once showFlashBackAndActiveNext runs; afterBusCounterFour uses it to choose the later
	/// drop point over the first.
	/// </summary>
	public static bool levelwisecheck;
	/// <summary>
	/// Per-level progress counter through the stops. Each level's branch in OnTriggerEnter accepts
	/// only certain values and adds one, so the accepted values encode the stop order.
	/// </summary>
	public static int checkPoints=0;
	void Start ()
	{
		// Start writes every static because statics outlive a scene load; without these resets a
		// previous run's flags would carry into the new level.
		instance = this;
		newPassengersCounter = 0;
		checkPoints = 0;
		moveTowardsBus = false;
		levelCompleteBool = false;
		levelFailBool = false;
		checkFrontColliderAfter = false;
		moveTowardsBusForPickAndDrop = false;
		justDropBool = false;
		camlerpBoolafterflash= false;
		levelwisecheck = false;
		justPickboolforsevenPass=false;
		// Fuel capacity by level index 0 to 14, e.g. 80 at level 0 gives 80 seconds of driving.
		// Any other index leaves the slider at its editor values.
		if (MainMenuScript.levels_counter == 0)
		{
			fuelShow.maxValue = 80;
			fuelShow.value = 80;
		}
		else if (MainMenuScript.levels_counter == 1)
		{
			fuelShow.maxValue = 95;
			fuelShow.value = 95;
		}
		else if (MainMenuScript.levels_counter == 2)
		{
			fuelShow.maxValue = 110;
			fuelShow.value = 110;
		}
		else if (MainMenuScript.levels_counter == 3)
		{
			fuelShow.maxValue = 125;
			fuelShow.value = 125;
		}
		else if (MainMenuScript.levels_counter == 4)
		{
			fuelShow.maxValue = 140;
			fuelShow.value = 140;
		}
		else if (MainMenuScript.levels_counter == 5)
		{
			fuelShow.maxValue = 155;
			fuelShow.value = 155;
		}
		else if (MainMenuScript.levels_counter == 6)
		{
			fuelShow.maxValue = 165;
			fuelShow.value = 165;
		}
		else if (MainMenuScript.levels_counter == 7)
		{
			fuelShow.maxValue = 175;
			fuelShow.value = 175;
		} else if (MainMenuScript.levels_counter == 8)
		{
			fuelShow.maxValue = 190;
			fuelShow.value = 190;
		} else if (MainMenuScript.levels_counter == 9)
		{
			fuelShow.maxValue = 200;
			fuelShow.value = 200;
		} else if (MainMenuScript.levels_counter == 10)
		{
			fuelShow.maxValue = 220;
			fuelShow.value = 220;
		} else if (MainMenuScript.levels_counter == 11)
		{
			fuelShow.maxValue = 230;
			fuelShow.value = 230;
		} else if (MainMenuScript.levels_counter == 12)
		{
			fuelShow.maxValue = 250;
			fuelShow.value = 250;
		} else if (MainMenuScript.levels_counter == 13)
		{
			fuelShow.maxValue = 270;
			fuelShow.value = 270;
		} else if (MainMenuScript.levels_counter == 14)
		{
			fuelShow.maxValue = 290;
			fuelShow.value = 290;
		}
	}

	void Update ()
	{
		// Only one PassengerIdleAtStop signal is handled per frame; if both are raised, the drop
		// signal waits a frame. Each flag is cleared right after its coroutine starts, so the
		// coroutine starts once.
		if(PassengerIdleAtStop.whenPassengersCountfouratIdle)
		{
			StartCoroutine("showFlashBackAndActiveNext");
			PassengerIdleAtStop.whenPassengersCountfouratIdle = false;
		}else if(PassengerIdleAtStop.justDropBoolAfter)
		{ 
			StartCoroutine("showPassengerDropCoroutine");
			PassengerIdleAtStop.justDropBoolAfter = false;
		}

		// Fuel drains only while this shared flag is true; parking, refuelling and running dry all
		// clear it.
		if (GameManager.instrucitonsPanelStartBool ) {
			
			if (fuelShow.value >= 0) {
				fuelShow.value -= Time.deltaTime;
				// Running dry fails the level and clears the flag, so draining stops and the else
				// branch silences the alert from the next frame.
				if (fuelShow.value <= 0) {
					levelFailBool = true;
					GameManager.instrucitonsPanelStartBool = false;
				}
				// Below 30 units the gauge image flashes between red and blue, since
				// PingPong(Time.time, 1) runs 0 to 1 and back every two seconds. The alert plays
				// too, and the isPlaying checks keep it from restarting every frame.
				if (fuelShow.value < 30f) {
					fuelShow.transform.GetChild (1).gameObject.transform.GetChild (0).GetComponent<Image> ().color = Color.Lerp (Color.red, Color.blue, Mathf.PingPong (Time.time, 1.0f));
					if (!fuelAlert.isPlaying) {
						fuelAlert.Play ();
					}
				} else {
					fuelShow.transform.GetChild (1).gameObject.transform.GetChild (0).GetComponent<Image> ().color = Color.green;
					if (fuelAlert.isPlaying) {
						fuelAlert.Stop ();
					}
				}
			}
		} else {
			// Stopped every frame while paused, so the alert ends during stops and refuelling.
			fuelAlert.Stop ();
		}
	}
	/// <summary>
	/// Freezes the bus for a stop: it hides the minimap and panel 1, destroys the current stop's
	/// minimap item, makes the Rigidbody kinematic so physics no longer moves it, and disables the
	/// RCC camera.
	/// </summary>
	public void hide_map_etc()
	{
		minimap_obj.GetComponent<Canvas>().enabled = false;
        hide_minimap_item.DestroyItem(true);
        GameManager.instance.GameManagerPanels[1].SetActive(false);
		this.GetComponent<Rigidbody>().isKinematic = true;
		mainCamera.GetComponent<RCC_Camera>().enabled = false;
	}
	/// <summary>
	/// Reverses hide_map_etc except for the minimap canvas, which each caller re-enables itself
	/// straight after; the destroyed minimap item is not restored.
	/// </summary>
	public void show_map_etc()
	{
        GameManager.instance.GameManagerPanels[1].SetActive(true);
        this.GetComponent<Rigidbody>().isKinematic = false;
		mainCamera.GetComponent<RCC_Camera>().enabled = true;
    }
	public void OnTriggerEnter (Collider cc)
	{
		// Both parking kinds count only if ParkingPointCheckDir.checkFrontCollider is set at the
		// moment of entry. Otherwise a note shows for three seconds and the trigger stays active
		// for another try.
		if (cc.gameObject.tag == "Parking" || cc.gameObject.tag == "ParkingPickDrop") {
			newPassengersCounter = 0;
			if (ParkingPointCheckDir.checkFrontCollider) 
			{
				GameManager.instrucitonsPanelStartBool = false;
				hide_map_etc();
				// Disabling the trigger keeps the same stop from being accepted twice.
				cc.gameObject.SetActive(false);
				// Shows the first child of each of the four seat markers before their stand-up
				// animations start.
				GameObject.FindGameObjectWithTag ("PassengerSit1").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit2").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit3").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit4").transform.GetChild(0).gameObject.SetActive (true);
				if (cc.gameObject.tag == "Parking") {
					moveTowardsBus = true;
					StartCoroutine ("waitForSecondForPassengersStandUp");
				} else if (cc.gameObject.tag == "ParkingPickDrop") {
					moveTowardsBusForPickAndDrop = true;
					StartCoroutine ("waitForSecondForPassengersStandUpAndDrop");
				}
				// Cleared so the next parking trigger needs a fresh front-collider hit.
				ParkingPointCheckDir.checkFrontCollider = false;
			} else {
				parkingNote.SetActive (true);
				Invoke ("hideParkingNote", 3.0f);
			}
		} else if (cc.gameObject.tag == "passangers_park") {
			// Each passenger trigger counts once, because hiding its parent removes the passenger
			// before it can be counted again.
			newPassengersCounter += 1;
			cc.transform.parent.gameObject.SetActive (false);
			print ("show me some values : " + newPassengersCounter + " " + moveTowardsBusForPickAndDrop  + " " + justPickboolforsevenPass);
			// Plain four-passenger boarding applies only when neither pick-and-drop nor
			// seven-passenger mode is on. At 4 the counter resets, 250 points are added to the
			// stored total, and the level index picks the next step.
			if (newPassengersCounter == 4 && !moveTowardsBusForPickAndDrop && !justPickboolforsevenPass) {
				newPassengersCounter = 0;
				moveTowardsBus = false;
				parkingPointsToast.SetActive (true);
				PlayerPrefs.SetInt ("TOTALSCORESHOW", PlayerPrefs.GetInt ("TOTALSCORESHOW") + 250);
				justPickboolforsevenPass = false;
				// Level 2 ends on its four-passenger stop.
				if (MainMenuScript.levels_counter == 2) {
					levelCompleteBool = true;
				} else {
					// Level 4: the first boarding moves checkPoints from 0 to 1 and opens the
					// first drop point, and the second moves it from 1 to 2 and completes the
					// level. From 2 onward, further boardings fall through without effect.
					if (MainMenuScript.levels_counter == 4) {
						if (checkPoints == 0 || checkPoints == 1) {
							 checkPoints += 1;
							if (checkPoints == 1) {
								// Resume pattern repeated below: two-second camera flag, fuel
								// drain restarted, bus unfrozen, the next point's first child
								// opened, minimap re-enabled, minimap item re-fetched for the next
								// hide_map_etc, and the arrow aimed at it.
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 2) {
								StartCoroutine("afterfourpassengersPick");
								levelCompleteBool = true;
							}
						}
					} else if (MainMenuScript.levels_counter == 8) {
						if (checkPoints == 0 || checkPoints == 1) {
							checkPoints += 1;
							if (checkPoints == 1) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 2) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							}
							print ("check points check for level nine : " + checkPoints);
						}
					} else if (MainMenuScript.levels_counter == 9) {
						if (checkPoints == 1 || checkPoints == 2) {
							checkPoints += 1;
							if (checkPoints == 2) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								StartCoroutine ("afterfourpassengersPick");
								levelCompleteBool = true;
							}
						}
					} else if (MainMenuScript.levels_counter == 10) {
						if (checkPoints == 1 || checkPoints == 2) {
							checkPoints += 1;
							if (checkPoints == 2) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							}
							print ("when level 11 and second check point");
						}
					} else if (MainMenuScript.levels_counter == 11) {
						if (checkPoints == 0 || checkPoints == 2 || checkPoints == 4) {
							checkPoints += 1;
							if (checkPoints == 1) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 5) {
								StartCoroutine ("afterfourpassengersPick");
								levelCompleteBool = true;
							}
							print ("when level 11 and second check point");
						}
					} else if (MainMenuScript.levels_counter == 12) {
						if (checkPoints == 0 || checkPoints == 2 || checkPoints == 3 || checkPoints == 4) {
							checkPoints += 1;
							if (checkPoints == 1) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 5) {
								StartCoroutine ("afterfourpassengersPick");
								levelCompleteBool = true;
							}
							print ("when level 11 and second check point");
						}
					} else if (MainMenuScript.levels_counter == 13 || MainMenuScript.levels_counter == 14) {
						if (checkPoints == 0 || checkPoints == 2) {
							checkPoints += 1;
							if (checkPoints == 1) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								StartCoroutine ("afterfourpassengersPick");
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							}
							print ("when level 11 and second check point");
						}
					}
				}
			}else if(newPassengersCounter == 7 && justPickboolforsevenPass ){
				newPassengersCounter = 0;
				parkingPointsToast.SetActive (true);
				PlayerPrefs.SetInt ("TOTALSCORESHOW", PlayerPrefs.GetInt ("TOTALSCORESHOW") + 250);
				StartCoroutine ("afterfourpassengersPick");
				justPickboolforsevenPass = false;
				// Level 0 ends on its seven-passenger stop, while level 2 instead reopens driving
				// toward ActiveTheDropPassPoint.
				if (MainMenuScript.levels_counter == 0) {
					levelCompleteBool = true;
				} else {
					if (MainMenuScript.levels_counter == 2) {
						GameManager.instrucitonsPanelStartBool = true;
						show_map_etc ();
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
						minimap_obj.GetComponent<Canvas> ().enabled = true;
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
					} else if (MainMenuScript.levels_counter == 6) {
						if (checkPoints == 0 || checkPoints == 1 || checkPoints == 2) {
							checkPoints += 1;
							if (checkPoints == 1) {
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").SetActive (false);
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 2) {
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").SetActive (false);
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 3) {
								levelCompleteBool = true;
							}
							print ("check points check : " + checkPoints);
						}
					} else if (MainMenuScript.levels_counter == 13 || MainMenuScript.levels_counter == 14) {
						if (checkPoints == 4 || checkPoints == 5) {
							checkPoints += 1;
							if (checkPoints == 5) {
								GameManager.instrucitonsPanelStartBool = true;
								show_map_etc ();
								GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").SetActive (false);
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint4").transform.GetChild (0).gameObject.SetActive (true);
								minimap_obj.GetComponent<Canvas> ().enabled = true;
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").transform;
							} else if (checkPoints == 6) {
								levelCompleteBool = true;
							}
							print ("when level 14 and five check point");
						}
					}

				} 
			}
		} else if (cc.gameObject.tag == "ParkingD"){
			newPassengersCounter = 0;
			if (ParkingPointCheckDir.checkFrontCollider) 
			{
				GameManager.instrucitonsPanelStartBool = false;
				justDropBool = true;
				hide_map_etc();
				cc.gameObject.SetActive(false);
				 StartCoroutine ("waitForSecondForPassengersDrop");
				ParkingPointCheckDir.checkFrontCollider = false;
			} else {
				parkingNote.SetActive (true);
				Invoke ("hideParkingNote", 3.0f);
			}
		}
		else if (cc.gameObject.tag == "ParkingD1"){
			newPassengersCounter = 0;
			if (ParkingPointCheckDir.checkFrontCollider) 
			{
				GameManager.instrucitonsPanelStartBool = false;
				justPickboolforsevenPass = true;
				hide_map_etc();
				cc.gameObject.SetActive(false);
				GameObject.FindGameObjectWithTag ("PassengerSit1").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit2").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit3").transform.GetChild(0).gameObject.SetActive (true);
				GameObject.FindGameObjectWithTag ("PassengerSit4").transform.GetChild(0).gameObject.SetActive (true);
				StartCoroutine ("waitForSecondForPassengersStandUp");
				StartCoroutine ("waitForSecondForPassengers");
				ParkingPointCheckDir.checkFrontCollider = false;
			} else {
				parkingNote.SetActive (true);
				Invoke ("hideParkingNote", 3.0f);
			}
		}
	}
	public void OnTriggerStay (Collider collider)
	{
		// Refuelling runs on every physics step inside the pump trigger and pauses fuel drain
		// while there. Fuel rises 4 units per second, e.g. 20 to 80 takes 15 seconds. The Slider
		// clamps its value at maxValue, which lets the exact equality test succeed and show the
		// done text.
		if (collider.gameObject.tag == "particle_effect_Trigger" &&  fuelShow.value <= fuelShow.maxValue) {
			GameManager.instrucitonsPanelStartBool = false;
			refuelingShow.SetActive (true);
			refuelingShow.GetComponent<Text> ().text = "Refueling....";
			fuelShow.value += Time.deltaTime * 4;
			if (fuelShow.value == fuelShow.maxValue) {
				refuelingShow.GetComponent<Text> ().text = "Refueling Done.";
			}
		}
	}
	public void OnTriggerExit (Collider collider)
	{
		// Leaving the pump always restarts drain, even if drain was paused for another reason
		// before entering.
		if (collider.gameObject.tag == "particle_effect_Trigger") {
			GameManager.instrucitonsPanelStartBool = true;
			refuelingShow.SetActive (false);
		} 
	}
	public void OnCollisionEnter (Collision col)
	{
		// Each environment hit subtracts 50 from the stored total; nothing here keeps it from
		// going below zero.
		if (col.gameObject.tag == "EnvCollision") {
			crashPointsToast.SetActive (true);
			PlayerPrefs.SetInt ("TOTALSCORESHOW", PlayerPrefs.GetInt ("TOTALSCORESHOW") - 50);
		}
	}
	/// <summary>
	/// Spawns three passengers at PassengerInstantiatePos: passengerDrop1, then passengerDrop2
	/// after 1.5 seconds, then passengerDrop1 again 2 seconds later. The tagged object is looked up
	/// for each spawn, so it must still be findable at each one.
	/// </summary>
	IEnumerator waitForSecondForPassengers ()
	{
		Instantiate (passengerDrop1, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.position, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.rotation);
		yield return new WaitForSeconds (1.5f);
		Instantiate (passengerDrop2, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.position, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.rotation);
		yield return new WaitForSeconds (2.0f);
		Instantiate (passengerDrop1, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.position, GameObject.FindGameObjectWithTag ("PassengerInstantiatePos").transform.rotation);

	}
	/// <summary>
	/// Spawns the four drop prefabs two seconds apart, alternating the two left door points, and
	/// finishes six seconds after the stop.
	/// </summary>
	IEnumerator waitForSecondForPassengersDrop ()
	{
		print ("Check for the drop coroutine");
		Instantiate (passengerDrop1, busLeftDrop1.transform.position,busLeftDrop1.transform.rotation);
		yield return new WaitForSeconds (2.0f);
		Instantiate (passengerDrop2, busLeftDrop2.transform.position,busLeftDrop2.transform.rotation);
		yield return new WaitForSeconds (2.0f);
		Instantiate (passengerDrop3, busLeftDrop1.transform.position,busLeftDrop1.transform.rotation);
		yield return new WaitForSeconds (2.0f);
		Instantiate (passengerDrop4, busLeftDrop2.transform.position,busLeftDrop2.transform.rotation);
	}
	/// <summary>
	/// Runs after PassengerIdleAtStop reports four idle passengers at a pick-and-drop stop. It
	/// clears the dummy passengers, raises the camera flag for two seconds and restarts drain.
	/// After another 1.3 seconds it releases the Player body and camera and opens
	/// ActiveTheDropPassPoint1, with the arrow on the Parking stop. Panel 1 stays hidden because
	/// show_map_etc is not used.
	/// </summary>
	IEnumerator showFlashBackAndActiveNext()
	{
		moveTowardsBusForPickAndDrop = false;
		yield return new WaitForSeconds (0.2f);
		GameObject[] hideIdlePass = GameObject.FindGameObjectsWithTag ("dummy");
		foreach (GameObject idlePassenger in hideIdlePass) {
			Destroy (idlePassenger);
		}
		// Hides the marker that waitForSecondForPassengersStandUpAndDrop showed.
		GameObject.FindGameObjectWithTag ("level11point1").transform.GetChild (0).gameObject.SetActive (false);
		camlerpBoolafterflash = true;
		yield return new WaitForSeconds (2);
		camlerpBoolafterflash = false;
		GameManager.instrucitonsPanelStartBool = true;
		yield return new WaitForSeconds (1.3f);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody>().isKinematic = false;
		minimap_obj.GetComponent<Canvas>().enabled = true;
		mainCamera.GetComponent<RCC_Camera>().enabled = true;
		GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild (0).gameObject.SetActive (true);
		hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
		LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("Parking").transform;
		// Counters are reset so the next stop starts from zero, and levelwisecheck is set for
		// afterBusCounterFour's later choice.
		PassengerIdleAtStop.passengerIdleCounter = 0;
		newPassengersCounter = 0;
		levelwisecheck = true;
		StopCoroutine ("showFlashBackAndActiveNext");
	}
	/// <summary>
	/// Same sequence after a drop-only stop, but it opens ActiveTheDropPassPoint3 and aims the
	/// arrow at the ParkingD1 stop.
	/// </summary>
	IEnumerator showPassengerDropCoroutine()
	{
		justDropBool = false;
		yield return new WaitForSeconds (0.2f);
		GameObject[] hideIdlePass = GameObject.FindGameObjectsWithTag ("dummy");
		foreach (GameObject idlePassenger in hideIdlePass) {
			Destroy (idlePassenger);
		}
		camlerpBoolafterflash = true;
		yield return new WaitForSeconds (2);
		camlerpBoolafterflash = false;
		GameManager.instrucitonsPanelStartBool = true;
		yield return new WaitForSeconds (1.3f);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody>().isKinematic = false;
		minimap_obj.GetComponent<Canvas>().enabled = true;
		mainCamera.GetComponent<RCC_Camera>().enabled = true;
		GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint3").transform.GetChild (0).gameObject.SetActive (true);
		hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
		LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD1").transform;
		PassengerIdleAtStop.passengerIdleCounter = 0;
		newPassengersCounter = 0;
		StopCoroutine ("showPassengerDropCoroutine");
	}
	/// <summary>
	/// Resume step whose next point depends on levelwisecheck: false opens ActiveTheDropPassPoint
	/// toward ParkingPickDrop, and true opens ActiveTheDropPassPoint2 toward ParkingD.
	/// </summary>
	IEnumerator afterBusCounterFour(){
		camlerpBoolafterflash = true;
		yield return new WaitForSeconds (2);
		camlerpBoolafterflash = false;
		GameManager.instrucitonsPanelStartBool = true;
		this.GetComponent<Rigidbody>().isKinematic = false;
		minimap_obj.GetComponent<Canvas>().enabled = true;
		mainCamera.GetComponent<RCC_Camera>().enabled = true;
		if (!levelwisecheck) {
		GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
		hide_minimap_item=  GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
		LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingPickDrop").transform;
		} else {
			GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild (0).gameObject.SetActive (true);
			hide_minimap_item=  GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem> ();
			LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;
		}
		newPassengersCounter = 0;
		StopCoroutine ("afterBusCounterFour");
	}
	/// <summary>
	/// Only holds camlerpBoolafterflash true for two seconds; callers perform the resume
	/// themselves.
	/// </summary>
	IEnumerator afterfourpassengersPick(){
		camlerpBoolafterflash = true;
		yield return new WaitForSeconds (2);
		camlerpBoolafterflash = false;
		StopCoroutine ("afterfourpassengersPick");
	}
	/// <summary>
	/// Resumes driving after the two-second camera flag but opens no new point.
	/// </summary>
	IEnumerator justBusPickSevenPassCoroutine(){
		camlerpBoolafterflash = true;
		yield return new WaitForSeconds (2);
		camlerpBoolafterflash = false;
		GameManager.instrucitonsPanelStartBool = true;
		this.GetComponent<Rigidbody>().isKinematic = false;
		minimap_obj.GetComponent<Canvas>().enabled = true;
		mainCamera.GetComponent<RCC_Camera>().enabled = true;
		print ("level complete");
		newPassengersCounter = 0;
		StopCoroutine ("afterBusCounterFour");
	}
	/// <summary>
	/// Clears both front-collider flags so the next parking needs a fresh alignment.
	/// </summary>
	void setFalseParkingPointCheckDir ()
	{
		ParkingPointCheckDir.checkFrontCollider = false;
		checkFrontColliderAfter = false;
	}
	/// <summary>
	/// Invoked three seconds after a rejected parking entry.
	/// </summary>
	void hideParkingNote ()
	{
		parkingNote.SetActive (false);
	}
	/// <summary>
	/// Sets sittostand to 1 on the four seat animators at 0.5, 2, 4 and 6 seconds after the stop.
	/// </summary>
	IEnumerator waitForSecondForPassengersStandUp ()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit1").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (1.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit2").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (2.0f);
		GameObject.FindGameObjectWithTag ("PassengerSit3").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (2.0f);
		GameObject.FindGameObjectWithTag ("PassengerSit4").GetComponent<Animator> ().SetInteger ("sittostand", 1);

	}
	/// <summary>
	/// The stand-ups land at 0.5, 2, 3 and 4 seconds, and the level11point1 marker appears at 7
	/// seconds. Four drop passengers then follow at 8, 9, 10 and 11 seconds, alternating the left
	/// door points.
	/// </summary>
	IEnumerator waitForSecondForPassengersStandUpAndDrop ()
	{
		print ("when pick and drop coroutine");
		yield return new WaitForSeconds (0.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit1").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (1.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit2").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (1.0f);
		GameObject.FindGameObjectWithTag ("PassengerSit3").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (1.0f);
		GameObject.FindGameObjectWithTag ("PassengerSit4").GetComponent<Animator> ().SetInteger ("sittostand", 1);
		yield return new WaitForSeconds (3.0f);
		GameObject.FindGameObjectWithTag ("level11point1").transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		Instantiate (passengerDrop1, busLeftDrop1.transform.position,busLeftDrop1.transform.rotation);
		yield return new WaitForSeconds (1f);
		Instantiate (passengerDrop2, busLeftDrop2.transform.position,busLeftDrop2.transform.rotation);
		yield return new WaitForSeconds (1f);
		Instantiate (passengerDrop3, busLeftDrop1.transform.position,busLeftDrop1.transform.rotation);
		yield return new WaitForSeconds (1f);
		Instantiate (passengerDrop4, busLeftDrop2.transform.position,busLeftDrop2.transform.rotation);
	}
}
