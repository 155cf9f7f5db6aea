/*
 * Runs a bus through each level's pickup and drop-off stops, with the level chosen by
 * MainMenuScript.levels_counter. Update drains a fuel slider and, while loading_park is set, fills
 * a loading bar. Entering a stop-tagged trigger freezes the rigidbody, turns off the RCC camera
 * and minimap, shows the loading bar and starts coroutines that stand seated passengers up or
 * spawn passengers. Each "passangers_park" trigger adds to counter_passenger; at 4 or 7, depending
 * on level and stop count, physics and camera come back and either the next stop is switched on or
 * complete_level is set. Progress lives in public static fields that Start resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControlScript : MonoBehaviour {

	/// <summary>
	/// Shown for 3 seconds when a stop trigger is entered without the direction flag;
	/// hideParkingNote hides it again.
	/// </summary>
	public GameObject parkingNote;
	/// <summary>
	/// Set when a stop trigger is handled and cleared 25 seconds later by
	/// setFalseParkingPointCheckDir. While it is true, entering a stop without the direction flag
	/// does not show parkingNote.
	/// </summary>
	public static bool checkFrontColliderAfter;
	/// <summary>
	/// Set in Start, so it holds the most recently started instance.
	/// </summary>
	public static PlayerControlScript instance_Obj;
	public static int dropPassangerCounter;
	/// <summary>
	/// Stop counter for levels_counter 9 to 12. Parking raises it on 9–12, ParkingD on 5, 7 and
	/// 9–12, and ParkingPickDrop on 10–12. Its value picks the coroutines to start, the passenger
	/// count that releases the bus and the next stop to switch on.
	/// </summary>
	public static int dropPassangerCounterL6;
	/// <summary>
	/// Max and start value come from fuel_values_levelwise[0]. Update drains it by one unit per
	/// second of game time, and OnTriggerStay refills it by 0.5 per physics step.
	/// </summary>
	public Slider fuel_value;
	/// <summary>
	/// While true, Update grows the loading bar each frame. This script only ever clears it.
	/// </summary>
	public static  bool loading_park;
	/// <summary>
	/// The Image on its first child is used as the progress bar through fillAmount, which is reset
	/// to 0 whenever the bus is released.
	/// </summary>
	public GameObject loading_object;
	/// <summary>
	/// waitForSecondForPassengers spawns this prefab twice and passenger2BusPickUp once, all at the
	/// PassengerInstantiatePos transform.
	/// </summary>
	public GameObject passenger1BusPickUp;
	public GameObject passenger2BusPickUp;
	/// <summary>
	/// The four drop prefabs are spawned in order, alternating between two spawn points: the right
	/// pair for ParkingD stops and the left pair for ParkingPickDrop stops.
	/// </summary>
	public GameObject passengerDrop1;
	public GameObject passengerDrop2;
	public GameObject passengerDrop3;
	public GameObject passengerDrop4;
	public Transform[] bus_Target_Position;
	public GameObject mainCamera;

	public GameObject camera_obj_for_lerp, camera_obj_for_lerpD, camera_obj_for_lerpD1;
	bool lerp_camera_bool;
	/// <summary>
	/// Counts "passangers_park" triggers since the last release. It goes back to 0 only when one of
	/// the 4 or 7 thresholds in OnTriggerEnter is met.
	/// </summary>
	public static int counter_passenger;
	public static bool fail_level;

	/// <summary>
	/// Set true here when a level's last loading finishes; Start resets it along with fail_level
	/// and next_level.
	/// </summary>
	public static bool complete_level;
	public static bool next_level;
	/// <summary>
	/// Set by Parking and ParkingPickDrop. It is required for the 7-passenger release on levels 0,
	/// 3 and 10, and cleared at most releases.
	/// </summary>
	public static bool moveTowardsBus;
	public static bool  moveAwayFromBus;
    /// <summary>
    /// Set by ParkingD1. It enables the 7-passenger release branch that switches on the SecondPoint
    /// stop.
    /// </summary>
    public static bool  moveTowardsBusPosChange;
    public GameObject busRightdrop1;
    public GameObject busRightDrop2;
    public GameObject busLeftDrop1;
    public GameObject busLeftDrop2;
	public GameObject minimap_obj;
	/// <summary>
	/// Destroyed with DestroyItem when a stop is reached, so it is looked up again by tag after
	/// every release that switches on a new stop.
	/// </summary>
	public bl_MiniMapItem hide_minimap_item;
	/// <summary>
	/// Stop counter for levels_counter 4 and 8, raised on Parking, and for levels_counter 6, raised
	/// on ParkingD1.
	/// </summary>
	public static int activation_Counter;
	/// <summary>
	/// Only index 0 is read in this script, for the fuel maximum, the refill limit and the refill
	/// stop point.
	/// </summary>
	public float[] fuel_values_levelwise = new float[]{ 150f, 200f, 250f, 300f};
	public GameObject[] level6firstDropPoints;
	public GameObject[] level8firstDropPoints;
	public GameObject[] level8secondDropPoints;
	public GameObject[] level9firstDropPoints;

    public GameObject[] level11firstDropPoints;
    public GameObject[] level12firstDropPoints;
	public GameObject[] level13firstDropPoints;
	/// <summary>
	/// These flags are only set true here, each once a given level and stop count is reached. The
	/// number in an atL name is levels_counter plus one (atL5 at 4, atL12 at 11), except the atL6
	/// flags, which are set when levels_counter is 6.
	/// </summary>
	public static bool activeAllPointsPassengers;
	public static bool atL3activeAllPointsPassengers;
	public static bool atL4activeAllPointsPassengers;
	public static bool atL5activeAllPointsPassengers;
	public static bool atL5activeAllPointsPassengers1;
	public static bool atL6activeAllPointsPassengers1;
	public static bool atL6activeAllPointsPassengers2;
	public static bool atL6activeAllPointsPassengers3;
	public static bool atL9activeAllPointsPassengers1;
	public static bool atL9activeAllPointsPassengers2;
	public static bool atL10activeAllPointsPassengers2;
	public static bool atL10activeAllPointsPassengers3;
    public static bool atL11activeAllPointsPassengers1;
    public static bool atL11activeAllPointsPassengers2;
	public static bool atL11activeAllPointsPassengers3;
	public static bool atL12activeAllPointsPassengers1;
    public static bool atL12activeAllPointsPassengers2;
	public static bool atL12activeAllPointsPassengers3;
    public static bool atL12activeAllPointsPassengers4;
    void Start () {

		// Static fields keep their values across scene loads, so every counter and flag is reset
		// here before a level starts.
		activation_Counter = 0;
		dropPassangerCounter = 0;
		dropPassangerCounterL6 = 0;
		counter_passenger = 0;
		instance_Obj = this;
		checkFrontColliderAfter = false;
		loading_park = false;
		lerp_camera_bool = false;
		moveTowardsBus = false;
		moveAwayFromBus = false;
		moveTowardsBusPosChange = false;
		fail_level = false;
		complete_level = false;
		next_level = false;
		activeAllPointsPassengers = false;
		atL3activeAllPointsPassengers = false;
		atL4activeAllPointsPassengers = false;
		atL5activeAllPointsPassengers = false;
		atL5activeAllPointsPassengers1 = false;
		atL6activeAllPointsPassengers1 = false;
		atL6activeAllPointsPassengers2 = false;
		atL6activeAllPointsPassengers3 = false;
		atL9activeAllPointsPassengers1 = false;
		atL9activeAllPointsPassengers2 = false;
		atL10activeAllPointsPassengers2 = false;
		atL10activeAllPointsPassengers3 = false;
		atL11activeAllPointsPassengers1 = false;
		atL11activeAllPointsPassengers2 = false;
		atL11activeAllPointsPassengers3 = false;
		atL12activeAllPointsPassengers1 = false;
		atL12activeAllPointsPassengers2 = false;
		atL12activeAllPointsPassengers3 = false;
		atL12activeAllPointsPassengers4 = false;

		fuel_value.maxValue = fuel_values_levelwise[0];
		fuel_value.value = fuel_values_levelwise[0];
		// Throws if no active object carries this tag, because FindGameObjectWithTag then returns
		// null. OnTriggerEnter calls DestroyItem on this item.
		hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();

    }
	
	// Update is called once per frame
	void Update () {


		// A full 150-unit tank empties in 150 seconds of game time. The slider clamps the value to
		// its range, so subtracting at the bottom has no further effect.
		if (this.fuel_value.value >= 0) {
			this.fuel_value.value -= Time.deltaTime;
		}

		// Adds 0.05 per frame. Image.fillAmount is clamped to 0..1, so from 0 the bar is full
		// after about 20 frames and then stays at 1.
		if (loading_park) {
			print ("check the passenger transform!");
			if (loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount <= 1f) {

				loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount += 0.05f;
                
            } 
		}



	}
    /// <summary>
    /// Runs through Invoke 25 seconds after a stop trigger is handled. It clears both direction
    /// flags, so the next stop needs a new direction check. Each handled entry schedules its own
    /// call.
    /// </summary>
    private void setFalseParkingPointCheckDir()
	{

		ParkingPointCheckDir.checkFrontCollider = false;

		checkFrontColliderAfter = false;

    }
	/// <summary>
	/// A trigger is handled only while ParkingPointCheckDir has flagged that the bus came in from
	/// the right side. Otherwise a stop's trigger shows the wrong-side note, unless a right-side
	/// entry is still within its 25 second window.
	/// </summary>
	public void OnTriggerEnter(Collider collider){

		// The whole stop and passenger handling depends on this static flag, which
		// ParkingPointCheckDir sets.
		if (ParkingPointCheckDir.checkFrontCollider) {
			checkFrontColliderAfter = true;
			Invoke ("setFalseParkingPointCheckDir", 25f);
			switch (collider.gameObject.tag) {

			// Pickup stop. The bus is made kinematic and the RCC camera turned off until the
			// passenger threshold releases them. The trigger is disabled so it cannot fire a
			// second time.
			case "Parking":
				moveTowardsBus = true;
				minimap_obj.SetActive(false);
				hide_minimap_item.DestroyItem (true);
				GameManager.instance.GameManagerPanels [0].SetActive (false);
				GetComponent<Rigidbody>().isKinematic = true;
				collider.gameObject.SetActive (false);

				mainCamera.GetComponent<RCC_Camera>().enabled = false;

				loading_object.SetActive (true);
				// Levels 4, 8 and 9 only stand seated passengers up. Level 10 also spawns pickups,
				// except at its third stop. Level 11 spawns pickups only at stops 2 and 6+, and
				// level 12 stands passengers up only at stops 1, 3 and 5. For example, on level 11
				// the first Parking makes the counter 1, so only the stand-up runs; the second
				// makes it 2 and starts both.
				if (MainMenuScript.levels_counter == 4 || MainMenuScript.levels_counter == 8 || MainMenuScript.levels_counter == 9) {
					if (MainMenuScript.levels_counter == 9) {
						dropPassangerCounterL6++;
					} else {
						activation_Counter++;
					}
					StartCoroutine ("waitForSecondForPassengersStandUp");
				} else if (MainMenuScript.levels_counter == 10) {
					dropPassangerCounterL6++;
					if (dropPassangerCounterL6 == 3) {
						print ("when level 11 point 3 active");
						StartCoroutine ("waitForSecondForPassengersStandUp");
					} else {
						print ("when level 11 point 2 active");
						StartCoroutine ("waitForSecondForPassengers");
						StartCoroutine ("waitForSecondForPassengersStandUp");
					}
				} else if (MainMenuScript.levels_counter == 11) {
					dropPassangerCounterL6++;
					if (dropPassangerCounterL6 == 1 || dropPassangerCounterL6 == 3 || dropPassangerCounterL6 == 4 || dropPassangerCounterL6 == 5) {
						print ("check for level 12");
						StartCoroutine ("waitForSecondForPassengersStandUp");
					} else {
						StartCoroutine ("waitForSecondForPassengers");
						StartCoroutine ("waitForSecondForPassengersStandUp");
					}
				} else if (MainMenuScript.levels_counter == 12) {
					dropPassangerCounterL6++;
					if (dropPassangerCounterL6 == 1 || dropPassangerCounterL6 == 3 || dropPassangerCounterL6 == 5) {
						StartCoroutine ("waitForSecondForPassengersStandUp");
					}
				} else {
					StartCoroutine ("waitForSecondForPassengers");
					StartCoroutine ("waitForSecondForPassengersStandUp");
				}

				// Raises one progress flag for the level and stop count just reached. Counters
				// were incremented above, so activation_Counter 1 on level 4 means its first
				// Parking stop.
				if (MainMenuScript.levels_counter == 0) {
					activeAllPointsPassengers = true;
				} else if (MainMenuScript.levels_counter == 4 && (activation_Counter == 1 || activation_Counter == 2)) {
					if (activation_Counter == 1) {
						atL5activeAllPointsPassengers = true;
					} else if (activation_Counter == 2) {
						atL5activeAllPointsPassengers1 = true;
					}
				} else if (MainMenuScript.levels_counter == 8 && (activation_Counter == 1 || activation_Counter == 2)) {
					if (activation_Counter == 1) {
						atL9activeAllPointsPassengers1 = true;
					} else if (activation_Counter == 2) {
						atL9activeAllPointsPassengers2 = true;
					}
				} else if (MainMenuScript.levels_counter == 9 && (dropPassangerCounterL6 == 2 || dropPassangerCounterL6 == 3)) {
					if (dropPassangerCounterL6 == 2) {
						atL10activeAllPointsPassengers2 = true;
					} else if (dropPassangerCounterL6 == 3) {
						atL10activeAllPointsPassengers3 = true;
					}
				} else if (MainMenuScript.levels_counter == 10 && (dropPassangerCounterL6 == 2 || dropPassangerCounterL6 == 3)) {
					if (dropPassangerCounterL6 == 2) {
						atL11activeAllPointsPassengers2 = true;
					} else if (dropPassangerCounterL6 == 3) {
						atL11activeAllPointsPassengers3 = true;
					}
				} else if (MainMenuScript.levels_counter == 11 && dropPassangerCounterL6 == 1) {
					atL12activeAllPointsPassengers1 = true;
				} else if (MainMenuScript.levels_counter == 11 && dropPassangerCounterL6 == 3) {
					atL12activeAllPointsPassengers3 = true;
				} else if (MainMenuScript.levels_counter == 11 && dropPassangerCounterL6 == 5) {
					atL12activeAllPointsPassengers4 = true;
				}
				break;
			
			case "passangers_park":
                // Each passenger trigger counts once, because its parent is hidden right away.
                counter_passenger++;
				print("counter value check : "+ counter_passenger);
				collider.transform.parent.gameObject.SetActive (false);

                // First release rule. It fires at 7 passengers while moveTowardsBus is set on
                // levels 0, 3, or 10 at stop 2. It also fires at 4 passengers on level 9 stop 3,
                // level 12 stops 1, 3, 4, 5, and level 11 stops 3 and 5. For example, on level 0
                // the seventh passenger releases the bus and then sets complete_level.
                if ((counter_passenger == 7 && moveTowardsBus && (MainMenuScript.levels_counter == 3 || MainMenuScript.levels_counter == 0 || (MainMenuScript.levels_counter == 10 && dropPassangerCounterL6 == 2))) || (counter_passenger == 4 && MainMenuScript.levels_counter == 9 && dropPassangerCounterL6 == 3) ||(counter_passenger == 4 && MainMenuScript.levels_counter == 12 && (dropPassangerCounterL6 == 3 || dropPassangerCounterL6 == 4 || dropPassangerCounterL6 == 5 || dropPassangerCounterL6 == 1)) || (counter_passenger == 4 && MainMenuScript.levels_counter == 11 && (dropPassangerCounterL6 == 3 || dropPassangerCounterL6 == 5))) {
					print ("check for the passenger point 1 for level 12 renrevel");
					GetComponent<Rigidbody>().isKinematic = false;
					mainCamera.GetComponent<RCC_Camera>().enabled = true;
					this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
					loading_object.SetActive (false);
					counter_passenger = 0;
					loading_park = false;
					moveTowardsBus = false;
					// After release, levels 0, 3 and 9, or 11 and 12 at stop 5, finish the level.
					// Other listed cases switch on the next stop's marker and point the arrow at
					// its trigger tag.
					if (MainMenuScript.levels_counter == 0 || MainMenuScript.levels_counter == 3 || MainMenuScript.levels_counter == 9 || ((MainMenuScript.levels_counter == 11 || MainMenuScript.levels_counter == 12) && dropPassangerCounterL6 == 5)) {

                        complete_level = true;

                    } else if (MainMenuScript.levels_counter == 10) {
						minimap_obj.SetActive(true);

						// The panel is closed and the marker's first child switched on before the
						// minimap item is looked up. FindGameObjectWithTag only returns active
						// objects, so the new stop's item can only be found after that.
						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("Parking").transform;
					}
					else if (MainMenuScript.levels_counter == 11 && dropPassangerCounterL6 == 3) {
						minimap_obj.SetActive(true);

						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild(0).gameObject.SetActive(true);
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;
					}
					else if (MainMenuScript.levels_counter == 12 && dropPassangerCounterL6 == 1) {
						minimap_obj.SetActive(true);

						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingPickDrop").transform;
					}
					else if (MainMenuScript.levels_counter == 12 && dropPassangerCounterL6 == 3) {
						minimap_obj.SetActive(true);

						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild(0).gameObject.SetActive(true);
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;
					}
					print ("when it came to the movetowards + 7");
				}else if(counter_passenger == 7 && moveTowardsBusPosChange){
					GetComponent<Rigidbody>().isKinematic = false;
					mainCamera.GetComponent<RCC_Camera>().enabled = true;
					this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
					loading_object.SetActive (false);
					counter_passenger = 0;
					loading_park = false;
					minimap_obj.SetActive(true);
					GameObject.FindGameObjectWithTag ("SecondPoint").transform.GetChild(0).gameObject.SetActive(true);
					LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;
					GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
					hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
					moveTowardsBusPosChange = false;
				}
				else if (counter_passenger == 4) {
						// First stop of levels 4 and 8 with four passengers: the bus is released
						// and the next pickup marker is aimed at via the Parking tag.
						if ((MainMenuScript.levels_counter == 4 || MainMenuScript.levels_counter == 8) && activation_Counter == 1) {
								GetComponent<Rigidbody>().isKinematic = false;
								mainCamera.GetComponent<RCC_Camera>().enabled = true;
								this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
								loading_object.SetActive (false);
								counter_passenger = 0;
								loading_park = false;
								minimap_obj.SetActive(true);
								moveTowardsBus = false;
								GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
								GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
								hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
								LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("Parking").transform;
						} 

                        else if(counter_passenger == 4 && (((MainMenuScript.levels_counter == 4 || MainMenuScript.levels_counter == 8) && activation_Counter == 2) || (counter_passenger == 4 && MainMenuScript.levels_counter == 11 && dropPassangerCounterL6 == 1)))
                    {
						print ("point1 of level 12 for next point activation before condition");
                        GetComponent<Rigidbody>().isKinematic = false;
					    mainCamera.GetComponent<RCC_Camera>().enabled = true;
					    this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
					    loading_object.SetActive (false);
					    counter_passenger = 0;
					    loading_park = false;
					    moveTowardsBus = false;
						if (MainMenuScript.levels_counter == 4) {
							complete_level = true;
						} else if (MainMenuScript.levels_counter == 8) {
							minimap_obj.SetActive(true);
							GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
							GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
							hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
							LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;


						}
                        else if (MainMenuScript.levels_counter == 11)
                        {
							print ("point1 of level 12 for next point activation");
                            minimap_obj.SetActive(true);

                            GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
                            hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingPickDrop").transform;
                        }

                    } 
					else if (counter_passenger == 4 && MainMenuScript.levels_counter == 6 && activation_Counter == 1 || (counter_passenger == 4 && MainMenuScript.levels_counter == 9 && dropPassangerCounterL6 == 2) || (counter_passenger == 4 && MainMenuScript.levels_counter == 10 && dropPassangerCounterL6 == 3)) {
						print ("check for level 11");
					GetComponent<Rigidbody> ().isKinematic = false;
						mainCamera.GetComponent<RCC_Camera> ().enabled = true;
						this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						loading_object.SetActive (false);
						counter_passenger = 0;
						loading_park = false;
					minimap_obj.SetActive(true);
					moveTowardsBusPosChange = false;
						if (MainMenuScript.levels_counter == 6) {
							GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
							LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD1").transform;
						} else if (MainMenuScript.levels_counter == 9) {
						moveTowardsBus = false;
							GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
							LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("Parking").transform;

						} else if (MainMenuScript.levels_counter == 10) {
						moveTowardsBus = false;
							GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint2").transform.GetChild(0).gameObject.SetActive(true);
							LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD").transform;
						}
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
					}
					else if (counter_passenger == 4 && MainMenuScript.levels_counter == 6 && activation_Counter == 2) {

						GetComponent<Rigidbody>().isKinematic = false;
						mainCamera.GetComponent<RCC_Camera>().enabled = true;
						this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
						GameManager.instance.GameMangerPanelsClose(GameManager.instance.GameManagerPanels[0]);
						loading_object.SetActive (false);
						counter_passenger = 0;
						loading_park = false;
					minimap_obj.SetActive(true);
					moveTowardsBusPosChange = false;
						GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
						hide_minimap_item = GameObject.FindGameObjectWithTag ("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
						LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag ("ParkingD1").transform;


				} else if (counter_passenger == 4 && MainMenuScript.levels_counter == 6 && activation_Counter == 3) {

					// Level 6 third stop finishes the level. No new marker or minimap item is set
					// up.
					GetComponent<Rigidbody>().isKinematic = false;
						mainCamera.GetComponent<RCC_Camera>().enabled = true;
						this.loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;
						loading_object.SetActive (false);
						counter_passenger = 0;
						loading_park = false;
					moveTowardsBusPosChange = false;
						complete_level = true;
					}
                }


				break;
			
			// Drop-off stop: the same freeze and hide sequence as Parking, then four passengers
			// spawn on the bus's right-side points. No passenger count is needed here.
			case "ParkingD":

				hide_minimap_item.DestroyItem (true);
			moveAwayFromBus = true;

			minimap_obj.SetActive(false);
			GameManager.instance.GameManagerPanels [0].SetActive (false);
			GetComponent<Rigidbody>().isKinematic = true;
			collider.gameObject.SetActive (false);

			mainCamera.GetComponent<RCC_Camera>().enabled = false;

			loading_object.SetActive (true);
				hide_minimap_item.DestroyItem (true);

				StartCoroutine ("waitForSecondForPassengersDrop");
					// The counter is raised after the drop coroutine starts. That coroutine reads
					// nothing here, so the order does not change what it spawns.
					if (MainMenuScript.levels_counter == 5 || MainMenuScript.levels_counter == 7 || MainMenuScript.levels_counter == 9 || MainMenuScript.levels_counter == 10 || MainMenuScript.levels_counter == 11 || MainMenuScript.levels_counter == 12) {

				dropPassangerCounterL6++;
				print ("check for the drop passenger counter dropPassangerCounterL6 " + dropPassangerCounterL6);
				}
			
				 
				break;

		// Pickup stop with a different next target. Level 6 only stands passengers up and counts
		// the stop in activation_Counter; other levels also spawn pickups.
		case "ParkingD1":
				GameManager.instance.GameManagerPanels [0].SetActive (false);
				hide_minimap_item.DestroyItem (true);

				moveTowardsBusPosChange = true;
                minimap_obj.SetActive(false);
				GetComponent<Rigidbody>().isKinematic = true;
				collider.gameObject.SetActive (false);

				mainCamera.GetComponent<RCC_Camera>().enabled = false;
				
				loading_object.SetActive (true);
				if (MainMenuScript.levels_counter == 6) {
					activation_Counter++;
					StartCoroutine ("waitForSecondForPassengersStandUp");
				} else {
					StartCoroutine ("waitForSecondForPassengers");
					StartCoroutine ("waitForSecondForPassengersStandUp");
				}

					if (MainMenuScript.levels_counter == 2) {

					atL3activeAllPointsPassengers = true;

				} else if (MainMenuScript.levels_counter == 6) {

					// activation_Counter 1, 2 and 3 each raise a separate level 6 flag; higher
					// values raise none.
					if (activation_Counter == 1 || activation_Counter == 2 || activation_Counter == 3) {


						if (activation_Counter == 1) {
							atL6activeAllPointsPassengers1  = true;
						} else if (activation_Counter == 2) {
							atL6activeAllPointsPassengers2  = true;
						} else if (activation_Counter == 3) {
							atL6activeAllPointsPassengers3 = true;
						}
					}
				}
				break;

		// Combined stop. One coroutine stands the seated passengers up, then switches on the next
		// marker and drops four passengers on the left side.
		case "ParkingPickDrop":
			GameManager.instance.GameManagerPanels [0].SetActive (false);
			hide_minimap_item.DestroyItem (true);
				minimap_obj.SetActive (false);

				GetComponent<Rigidbody>().isKinematic = true;
				collider.gameObject.SetActive (false);

				mainCamera.GetComponent<RCC_Camera>().enabled = false;

				loading_object.SetActive (true);

			moveTowardsBus = true;


			StartCoroutine ("waitForSecondForPassengersStandUpAndDrop");
				// The counter is raised before the checks below, so the first ParkingPickDrop on
				// level 10 reads 1 and sets atL11activeAllPointsPassengers1.
				if (MainMenuScript.levels_counter == 10 || MainMenuScript.levels_counter == 11 || MainMenuScript.levels_counter == 12) {
					dropPassangerCounterL6++;
				}

				if (MainMenuScript.levels_counter == 3) {

					atL4activeAllPointsPassengers = true;
				} else if (MainMenuScript.levels_counter == 10) {
				if (dropPassangerCounterL6 == 1) {
					atL11activeAllPointsPassengers1 = true;
				}
				} else if (MainMenuScript.levels_counter == 11) {
				if (dropPassangerCounterL6 == 2) {
					atL12activeAllPointsPassengers2 = true;
				}
				}
			break;


		default:
			break;
		}
	}
        
		else if(!checkFrontColliderAfter && (collider.gameObject.tag == "Parking" || collider.gameObject.tag == "ParkingD" || collider.gameObject.tag == "ParkingD1" || collider.gameObject.tag == "ParkingPickDrop"))
		{
			// Stop entered without the direction flag: the flag is cleared and the note shown for
			// 3 seconds. The stop trigger stays active, so it can be tried again.
			ParkingPointCheckDir.checkFrontCollider = false;
			parkingNote.SetActive (true);
			Invoke ("hideParkingNote" ,  3f);
		}
	}

	/// <summary>
	/// Called by name through Invoke, 3 seconds after the note is shown.
	/// </summary>
	void hideParkingNote()
	{
		parkingNote.SetActive (false);
	}
    
	/// <summary>
	/// Runs every physics step while inside the trigger. It adds 0.5 fuel and 0.04 bar fill per
	/// step.
	/// </summary>
	public void OnTriggerStay(Collider collider){

        

		if (collider.gameObject.tag == "particle_effect_Trigger") {
			// The slider clamps to its maximum, so this test also passes when the tank is full;
			// the bar is then shown and hidden in the same call.
			if (fuel_value.value <= fuel_values_levelwise[0]) {
				loading_object.SetActive(true);
				loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount += 0.04f;
				fuel_value.value += 0.5f;
				// Hides the bar within 2 units of full. Refilling from 100 to 148 takes 96 steps,
				// about 1.9 seconds at Unity's default 0.02 second physics step.
				if (fuel_value.value >= fuel_values_levelwise[0] - 2) {
					loading_object.SetActive(false);
				}
			}

		}

		

	}
		


	public void OnTriggerExit(Collider collider){
		if (collider.gameObject.tag == "particle_effect_Trigger") {

			// Leaving the trigger only resets the fill to 0; the bar's visibility is left as it
			// was.
			loading_object.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0f;


		}
	}

	/// <summary>
	/// Spawns four drop passengers 2 seconds apart, at 0, 2, 4 and 6 seconds, alternating between
	/// the two right-side points.
	/// </summary>
	IEnumerator waitForSecondForPassengersDrop(){
		print ("Check for the drop coroutine");
		Instantiate (passengerDrop1, busRightdrop1.transform.position,  busRightdrop1.transform.rotation);
		yield return new WaitForSeconds(2f);
		Instantiate (passengerDrop2, busRightDrop2.transform.position,  busRightDrop2.transform.rotation);
        yield return new WaitForSeconds(2f);
		Instantiate (passengerDrop3, busRightdrop1.transform.position,  busRightdrop1.transform.rotation);
		yield return new WaitForSeconds(2f);
		Instantiate (passengerDrop4, busRightDrop2.transform.position,  busRightDrop2.transform.rotation);

	}

	IEnumerator waitForSecondForPassengers(){
		// The spawn point is looked up by tag for each position and rotation; it throws if no
		// active object has the tag.
		Instantiate (passenger1BusPickUp, GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.position, GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.rotation);
		yield return new WaitForSeconds(1.5f);
		Instantiate (passenger2BusPickUp,GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.position , GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.rotation );
		yield return new WaitForSeconds(2f);
		Instantiate (passenger1BusPickUp, GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.position, GameObject.FindGameObjectWithTag("PassengerInstantiatePos").transform.rotation);


	}

	/// <summary>
	/// Sets sittostand to 1 on four tagged seated passengers at 0.5, 2, 4 and 6 seconds. Each
	/// lookup takes the first active object with that tag.
	/// </summary>
	IEnumerator waitForSecondForPassengersStandUp()
	{

		yield return new WaitForSeconds(.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit1").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(1.5f);
		
		GameObject.FindGameObjectWithTag ("PassengerSit2").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(2f);
		GameObject.FindGameObjectWithTag ("PassengerSit3").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(2f);
		GameObject.FindGameObjectWithTag ("PassengerSit4").GetComponent<Animator>().SetInteger("sittostand",1);

	}

	/// <summary>
	/// Timeline: passengers stand at 0.5, 2, 3 and 4 seconds, and the next stop marker turns on at
	/// 7 seconds.
	/// </summary>
	IEnumerator waitForSecondForPassengersStandUpAndDrop()
	{
		print ("when pick and drop coroutine");
		yield return new WaitForSeconds(.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit1").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(1.5f);
		GameObject.FindGameObjectWithTag ("PassengerSit2").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(1f);
		GameObject.FindGameObjectWithTag ("PassengerSit3").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(1f);
		GameObject.FindGameObjectWithTag ("PassengerSit4").GetComponent<Animator>().SetInteger("sittostand",1);
		yield return new WaitForSeconds(3f);
		// Level 3 switches on ActiveTheDropPassPoint; levels 10 to 12 switch on level11point1;
		// other levels switch on nothing here.
		if (MainMenuScript.levels_counter == 3) {
			GameObject.FindGameObjectWithTag ("ActiveTheDropPassPoint").transform.GetChild (0).gameObject.SetActive (true);
		} else if (MainMenuScript.levels_counter == 10 || MainMenuScript.levels_counter == 11 || MainMenuScript.levels_counter == 12) {
			GameObject.FindGameObjectWithTag ("level11point1").transform.GetChild (0).gameObject.SetActive (true);
		}
		yield return new WaitForSeconds(1f);
			// The four left-side drops follow at 8, 9, 10 and 11 seconds, alternating busLeftDrop1
			// and busLeftDrop2.
			Instantiate (passengerDrop1, busLeftDrop1.transform.position,  busLeftDrop1.transform.rotation);
		yield return new WaitForSeconds(1f);
			Instantiate (passengerDrop2, busLeftDrop2.transform.position,  busLeftDrop2.transform.rotation);
		yield return new WaitForSeconds(1f);
		Instantiate (passengerDrop3, busLeftDrop1.transform.position,  busLeftDrop1.transform.rotation);
        yield return new WaitForSeconds(1f);
		Instantiate (passengerDrop4, busLeftDrop2.transform.position,  busLeftDrop2.transform.rotation);

	
	}
	

    } 
