/*
 * Counts passengers as they arrive at a stop's trigger, freezes each one in an idle pose, and, on
 * the fourth arrival during a drop or pick-and-drop trip, closes out the stop. Closing the stop
 * records which trip mode just ended in static flags and clears those modes on NewLevelDesignG. It
 * then awards 250 stored points, hides the stop's four child markers, and advances
 * NewLevelDesignG.checkPoints on a per-level schedule taken from MainMenuScript.levels_counter.
 * That schedule either marks the level complete or opens the next drop point and retargets the
 * minimap and arrow. All state lives in static fields, so every stop instance shares one counter.
 */
using UnityEngine;

public class PassengerIdleAtStop : MonoBehaviour
{
    /// <summary>
    /// Static, so arrivals at every PassengerIdleAtStop in the scene add to the same count; it only
    /// goes back to zero in Start or when a stop is closed out.
    /// </summary>
    public static int passengerIdleCounter;
    /// <summary>
    /// True once a stop has been closed out while a pick-and-drop trip was active; Start resets it,
    /// but nothing in this class clears it afterwards.
    /// </summary>
    public static  bool whenPassengersCountfouratIdle;
    /// <summary>
    /// Copy of NewLevelDesignG.justDropBool taken at close-out; unlike the other flags, Start does
    /// not reset it, so its value carries across scene loads.
    /// </summary>
    public static bool justDropBoolAfter; 

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive a scene reload, so Start zeroes them to keep a new run from inheriting a
        // half-filled count.
        passengerIdleCounter = 0;
        whenPassengersCountfouratIdle = false; 
    }

    

    /// <summary>
    /// There is no tag check, so any collider entering counts as a passenger. The collider's parent
    /// must carry PassengersMoveTowardsTP and an Animator; otherwise the GetComponent calls below
    /// return null and throw.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {

        passengerIdleCounter++;
        // Deactivating the child that holds the collider keeps the same passenger from entering
        // again and being counted twice.
        collider.gameObject.SetActive(false);
        // Retagging the parent takes it out of any lookups on its previous tag, such as the
        // DropPass1–4 tags that PassengersMoveTowardsTP matches.
        collider.transform.parent.gameObject.tag = "dummy"; 

        // Stops the per-frame walk so the passenger stays where it entered the trigger.
        collider.transform.parent.GetComponent<PassengersMoveTowardsTP>().enabled = false;
        collider.transform.parent.GetComponent<Animator>().SetInteger("idleint", 1);
        // Arrivals one to three only count. If neither trip flag is set on the fourth, the counter
        // is not reset and moves past 4, so this block stays unreachable until Start runs again.
        if (passengerIdleCounter ==4 )
        {
            if(NewLevelDesignG.moveTowardsBusForPickAndDrop || NewLevelDesignG.justDropBool)
            {
                // Tells NewLevelDesignG which after-stop coroutine to start.
                whenPassengersCountfouratIdle = NewLevelDesignG.moveTowardsBusForPickAndDrop;
                // Both flags are copied before they are cleared below, so later code can still
                // tell which mode ended.
                justDropBoolAfter = NewLevelDesignG.justDropBool;
                // Resetting here lets the next stop count its own four passengers from zero.
                passengerIdleCounter = 0;
                // Clearing these halts the drop-walk branch in PassengersMoveTowardsTP, and
                // clearing moveTowardsBusForPickAndDrop halts that case in
                // PassengersMoveTowardsStand.
                NewLevelDesignG.justDropBool = false;
                NewLevelDesignG.moveTowardsBusForPickAndDrop = false;
                NewLevelDesignG.instance.parkingPointsToast.SetActive(true);
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first close-out stores
                // 250 and each one after that adds 250 more, for example 250 then 500.
                PlayerPrefs.SetInt("TOTALSCORESHOW", PlayerPrefs.GetInt("TOTALSCORESHOW")+250);
                NewLevelDesignG.camlerpBoolafterflash = true;
                // Hides the first four children of this stop; GetChild throws if the stop has
                // fewer than four.
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(false);
                // Levels 1, 2 and 3 complete on their first close-out. Levels with no branch here,
                // such as 4 and 6, get only the common steps above.
                if (MainMenuScript.levels_counter == 1)
                {
                    NewLevelDesignG.levelCompleteBool = true;
                }
                else if(MainMenuScript.levels_counter ==2)
                {
                    NewLevelDesignG.levelCompleteBool = true;
                }
                else if(MainMenuScript.levels_counter==3)
                {
                    NewLevelDesignG.levelCompleteBool = true;
                }
                else if(MainMenuScript.levels_counter==5)
                {
                    // Level 5 has two close-outs. The first moves checkPoints from 0 to 1 and
                    // opens the drop point, and the second moves it from 1 to 2 and completes the
                    // level. At 2 or above, further close-outs leave checkPoints unchanged.
                    if(NewLevelDesignG.checkPoints==0 || NewLevelDesignG.checkPoints == 1)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 1)
                        {
                            // This block is repeated in the later branches with only the tag
                            // changed. It raises the instructions flag, calls show_map_etc, and
                            // activates the first child of the object with the given drop-point
                            // tag. It also enables the minimap canvas, stores the
                            // ParkingMinimapItem's bl_MiniMapItem and points the arrow at that
                            // item. FindGameObjectWithTag returns null when no active object has
                            // the tag, and the chained calls then throw.
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc(); 
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if(NewLevelDesignG.checkPoints == 2) {
                            NewLevelDesignG.levelCompleteBool = true;
                            }
                        }
                }
                else if (MainMenuScript.levels_counter == 7)
                {
                    // Level 7 has three close-outs: 0→1 opens ActiveTheDropPassPoint, 1→2 opens
                    // ActiveTheDropPassPoint1, and 2→3 completes the level.
                    if (NewLevelDesignG.checkPoints == 0 || NewLevelDesignG.checkPoints == 1 || NewLevelDesignG.checkPoints ==2)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 1)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if(NewLevelDesignG.checkPoints == 2)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if (NewLevelDesignG.checkPoints == 3)
                        {
                            NewLevelDesignG.levelCompleteBool = true;
                        }

                        
                    }
                }
                else if (MainMenuScript.levels_counter == 8)
                {
                    // Level 8 only reacts when checkPoints is already 2. The increment always
                    // gives 3, which completes the level; at any other value this stop leaves
                    // checkPoints alone.
                    if (NewLevelDesignG.checkPoints == 2)
                    {
                        NewLevelDesignG.checkPoints++;
                        if(NewLevelDesignG.checkPoints == 3)
                        {
                            NewLevelDesignG.levelCompleteBool = true;
                        }
                        

                    }

                   
                }
                else if(MainMenuScript.levels_counter == 9)
                {
                    // Level 9 acts only on the first close-out (0→1), which opens the drop point;
                    // this branch never sets levelCompleteBool.
                    if(NewLevelDesignG.checkPoints == 0)
                    {
                        NewLevelDesignG.checkPoints++;

                        if(NewLevelDesignG.checkPoints == 1)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                    }
                }
                else if(MainMenuScript.levels_counter == 10)
                {
                    // Level 10 reacts at 0 and 3: 0→1 opens the drop point and 3→4 completes the
                    // level. At 1 or 2, this stop changes nothing.
                    if (NewLevelDesignG.checkPoints == 0 || NewLevelDesignG.checkPoints == 3)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 1)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if(NewLevelDesignG.checkPoints == 4)
                        {
                            NewLevelDesignG.levelCompleteBool = true;
                        }
                    }
                }
                else if (MainMenuScript.levels_counter == 11)
                {
                    // Level 11 reacts at 1 and 3: 1→2 opens ActiveTheDropPassPoint1 and 3→4 opens
                    // ActiveTheDropPassPoint3. This branch never completes the level.
                    if (NewLevelDesignG.checkPoints == 1 || NewLevelDesignG.checkPoints == 3)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 2)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if(NewLevelDesignG.checkPoints == 4)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint3").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        
                    }
                }
                else if (MainMenuScript.levels_counter == 12)
                {
                    // Level 12 uses exactly the same schedule and targets as level 11.
                    if (NewLevelDesignG.checkPoints == 1 || NewLevelDesignG.checkPoints == 3)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 2)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if (NewLevelDesignG.checkPoints == 4)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint3").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }

                    }
                }
                else if (MainMenuScript.levels_counter == 13 || MainMenuScript.levels_counter == 14)
                {
                    // Levels 13 and 14 share level 11's schedule: 1→2 opens
                    // ActiveTheDropPassPoint1 and 3→4 opens ActiveTheDropPassPoint3.
                    if (NewLevelDesignG.checkPoints == 1 || NewLevelDesignG.checkPoints == 3)
                    {
                        NewLevelDesignG.checkPoints++;
                        if (NewLevelDesignG.checkPoints == 2)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint1").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                        else if (NewLevelDesignG.checkPoints == 4)
                        {
                            GameManager.instrucitonsPanelStartBool = true;
                            NewLevelDesignG.instance.show_map_etc();
                            GameObject.FindGameObjectWithTag("ActiveTheDropPassPoint3").transform.GetChild(0).gameObject.SetActive(true);
                            NewLevelDesignG.instance.minimap_obj.GetComponent<Canvas>().enabled = true;
                            NewLevelDesignG.instance.hide_minimap_item = GameObject.FindGameObjectWithTag("ParkingMinimapItem").GetComponent<bl_MiniMapItem>();
                            LookAtArrowShow.instance.target_arrow = GameObject.FindGameObjectWithTag("ParkingMinimapItem").transform;
                        }
                    }
                }
                

            }
           
        }
    }
}
