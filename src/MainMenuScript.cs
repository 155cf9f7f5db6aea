/*
 * Runs the main menu scene. It switches between menu panels by activating one and hiding the rest,
 * and it eases a menu camera between a start view and a bus view. It also lets the player cycle
 * through four buses, buy locked buses with a score kept in PlayerPrefs, and pick a level to load.
 * Update reads PlayerPrefs every frame to refresh the sound, ad, level-button and bus-lock UI, so
 * button handlers mostly just write PlayerPrefs or flags and the next frame shows the result. UI
 * buttons all go through ButtonsFunctionality, which dispatches on a string; LevelSelect stores
 * the chosen level and loads the gameplay scene after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Overlay shown on top of the selected bus while that bus is still unbought.
    /// </summary>
    public Image lockImageForBus;

    public GameObject removeadsBtn, levelUnlockBtn, contentLevels, NovideoShowMsg, cashNotEnoughMsg;
    public float cam_position_speed, cam_rotation_speed;
    /// <summary>
    /// soundButtons[0] is the one visible while sound is on, and soundButtons[1] is visible while
    /// muted.
    /// </summary>
    public GameObject[] MainMenuPanels, soundButtons;

    /// <summary>
    /// These are static, so they outlive a scene load; Start sets them back to 0 every time the
    /// menu scene starts.
    /// </summary>
    public static int levels_counter, score_total, busChangeIndex;

    public GameObject posStart, posBus;
    /// <summary>
    /// Pick which camera target Update eases toward; posStartBool is tested first, so it wins if
    /// both are true.
    /// </summary>
    bool posStartBool, posBusBool;

    public GameObject cameraMainMenu;
    public GameObject[] busesAll;
    public Slider[] forCarsAblility;
    /// <summary>
    /// Index of the bus on display, from 0 to 3. Update uses it for the lock and price UI, and
    /// changevalues uses it to pick slider targets.
    /// </summary>
    public static int counterCars;

    /// <summary>
    /// Frame divisor for changevalues, which then runs only on frames where Time.frameCount is a
    /// multiple of it.
    /// </summary>
    int interval;

    public GameObject buyBusBtn, priceShowBusImg, playButtonOnBusSelect;
    public Text showBusPrices, showTotalScore;


    void Start()
    {
        posBusBool = false;
        posStartBool = true;
        levels_counter = 0;
        score_total = 0;
        busChangeIndex = 0;
        counterCars = 0;
        interval = 3;   // 3 selected this as its smooth.
        // After returning from gameplay with this flag set, the menu opens straight on the level
        // panel. The flag is cleared so the next menu load starts on the usual panel.
        if (GameManager.next_level == true)
        {
            MainMenuPanelsClose(MainMenuPanels[3]);
            GameManager.next_level = false;
        }

        //Display Ads
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            // GetInt returns 0 for a missing key, so ads show until something stores 1 under
            // Removeads.
            AdsManager.Instance.showBanner();
            AdsManager.Instance.hideBanner1();
        }
    }

    void Update()
    {
        // Level buttons are only ever made interactable here, never disabled, so unlocks already
        // granted stay enabled while this panel is open.
        if (MainMenuPanels[3].activeSelf)
        {
            // Enables level buttons 0 through UNLOCKLEVELS inclusive, e.g. UNLOCKLEVELS 3 enables
            // children 0 to 3. After the last level (15) all 15 buttons are enabled.
            for (int i = 0; i <= PlayerPrefs.GetInt("UNLOCKLEVELS"); i++)
            {
                // Keeps the index within the 15 children 0 to 14, even if the stored unlock count
                // is higher.
                if (i <= 14)
                {
                    contentLevels.transform.GetChild(i).GetComponent<Button>().interactable = true;
                }
            }
        }

        if (PlayerPrefs.GetInt("Removeads") == 1)
        {
            removeadsBtn.SetActive(false);
        }


        // This is an exact match, so the unlock button stays visible for any other stored value,
        // including values above 14.
        if (PlayerPrefs.GetInt("UNLOCKLEVELS") == 14)
        {
            levelUnlockBtn.SetActive(false);
        }

        // Refreshed every frame so purchases and ad rewards show at once.
        showTotalScore.text = PlayerPrefs.GetInt("TOTALSCORESHOW").ToString();

        //check which value for the sound is set and activate the sound off and on button
        if (PlayerPrefs.GetInt("SoundValue") == 0)
        {
            // SoundValue 0 means audible; any value other than 0 or 1 leaves the volume and
            // buttons as they are.
            AudioListener.volume = 1;
            soundButtons[0].SetActive(true);
            soundButtons[1].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            AudioListener.volume = 0;
            soundButtons[0].SetActive(false);
            soundButtons[1].SetActive(true);
        }

        // The lerp factor is speed times frame time. For example, a speed of 2 at 60 fps gives
        // about 0.033, so the camera covers about 3% of the remaining gap each frame and slows as
        // it nears the target.
        float positionStep = cam_position_speed * Time.deltaTime;
        float rotationStep = cam_rotation_speed * Time.deltaTime;

        if (posStartBool == true)
        {
            cameraMainMenu.transform.position = Vector3.Lerp(cameraMainMenu.transform.position, posStart.transform.position, positionStep);
            cameraMainMenu.transform.rotation = Quaternion.Lerp(cameraMainMenu.transform.rotation, posStart.transform.rotation, rotationStep);
        }
        else if (posBusBool == true)
        {
            cameraMainMenu.transform.position = Vector3.Lerp(cameraMainMenu.transform.position, posBus.transform.position, positionStep);
            cameraMainMenu.transform.rotation = Quaternion.Lerp(cameraMainMenu.transform.rotation, posBus.transform.rotation, rotationStep);
        }

       // In Unity, the Android back button also arrives as Escape, so it behaves like the
       // on-screen back button.
       if (Input.GetKeyDown(KeyCode.Escape))
        {
            backAllPanels();
        }

        // Bus 0 needs no purchase, so it always shows the play button and never the lock.
        if (counterCars == 0)
        {
            buyBusBtn.SetActive(false);
            priceShowBusImg.SetActive(false);
            playButtonOnBusSelect.SetActive(true);
            lockImageForBus.gameObject.SetActive(false);
        }
        else if (counterCars == 1)
        {
            // An unbought bus shows its price, the buy button and the lock, and hides play until
            // buyButton stores 1.
            if (PlayerPrefs.GetInt("BUYBUS1") == 0)
            {
                showBusPrices.text = "10000$";
                buyBusBtn.SetActive(true);
                priceShowBusImg.SetActive(true);
                playButtonOnBusSelect.SetActive(false);
                lockImageForBus.gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("BUYBUS1") == 1)
            {
                buyBusBtn.SetActive(false);
                priceShowBusImg.SetActive(false);
                playButtonOnBusSelect.SetActive(true);
                lockImageForBus.gameObject.SetActive(false);
            }
        }
        else if (counterCars == 2)
        {
            if (PlayerPrefs.GetInt("BUYBUS2") == 0)
            {
                showBusPrices.text = "15000$";
                buyBusBtn.SetActive(true);
                priceShowBusImg.SetActive(true);
                playButtonOnBusSelect.SetActive(false);
                lockImageForBus.gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("BUYBUS2") == 1)
            {
                print("when bus 2 bought");
                buyBusBtn.SetActive(false);
                priceShowBusImg.SetActive(false);
                playButtonOnBusSelect.SetActive(true);
                lockImageForBus.gameObject.SetActive(false);
            }
        }
        else if (counterCars == 3)
        {
            if (PlayerPrefs.GetInt("BUYBUS3") == 0)
            {
                showBusPrices.text = "20000$";
                buyBusBtn.SetActive(true);
                priceShowBusImg.SetActive(true);
                playButtonOnBusSelect.SetActive(false);
                lockImageForBus.gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("BUYBUS3") == 1)
            {
                print("when bus 3 bought");
                buyBusBtn.SetActive(false);
                priceShowBusImg.SetActive(false);
                playButtonOnBusSelect.SetActive(true);
                lockImageForBus.gameObject.SetActive(false);
            }
        }

        // With interval 3, the sliders step on every third frame.
        if (Time.frameCount % interval == 0)
        {
            changevalues();
        }
    }

    /// <summary>
    /// Hides every bus so that, after the caller activates one, only that bus is visible.
    /// </summary>
    void hideAllBuses()
    {
        for (int i = 0; i < busesAll.Length; i++)
        {
            busesAll[i].SetActive(false);
        }
    }

    void hideCashPanel()
    {
        cashNotEnoughMsg.SetActive(false);
    }

    /// <summary>
    /// Single handler for menu buttons, keyed by a string set on each button. Names with no case do
    /// nothing, and ShareUs and ModeSelectButton are empty cases.
    /// </summary>
    public void ButtonsFunctionality(string buttonName)
    {
        switch (buttonName)
        {
            case "Play":
                //if ads are not removed then shows the interstitial ads
                if (PlayerPrefs.GetInt("Removeads") == 0)
                {
                    AdsManager.Instance.ShowInterstitail();
                }
                // Play and Store differ only in the interstitial ad: both swing the camera to the
                // bus view and open panel 1.
                posBusBool = true;
                posStartBool = false;
                MainMenuPanelsClose(MainMenuPanels[1]);
                break;
            case "Store":
                posBusBool = true;
                posStartBool = false;
                MainMenuPanelsClose(MainMenuPanels[1]);
                break;
            case "ShareUs":
                break;
            case "RateUs":
                // Opens the game's store page outside the app.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.passenger.bus.simulator.city.coach");
                break;
            case "Exit":
                //if ads are not removed then shows the interstitial ads
                if (PlayerPrefs.GetInt("Removeads") == 0)
                {
                    // Shows the second banner and the quit ad before opening the exit-confirm
                    // panel 5.
                    AdsManager.Instance.showBanner1();
                    AdsManager.Instance.showQuitAdsAll();
                }
                MainMenuPanelsClose(MainMenuPanels[5]);
                break;
            case "SoundOn":
                // SoundOn stores 1, which Update then applies as volume 0 with soundButtons[1]
                // shown.
                PlayerPrefs.SetInt("SoundValue", 1);
                break;
            case "SoundOff":
                PlayerPrefs.SetInt("SoundValue", 0);
                break;
            case "Yes":
                // Has no effect in the editor; it only closes a built player.
                Application.Quit();
                break;

            case "No":
                //if ads are not removed then shows the interstitial ads
                if (PlayerPrefs.GetInt("Removeads") == 0)
                {
                    // Hides the banner that the Exit case showed before returning to panel 0.
                    AdsManager.Instance.hideBanner1();
                }
                MainMenuPanelsClose(MainMenuPanels[0]);
                break;

            case "backforall":
                backAllPanels();
                break;

            case "Mode1":
                MainMenuPanelsClose(MainMenuPanels[3]);
                break;
            case "ModeSelectButton":
                break;

            case "leftButton":
                // Wraps around: from bus 0, a left press gives -1, which becomes 3. busesAll must
                // hold at least four buses.
                counterCars--;
                if (counterCars >= 0)
                {
                    hideAllBuses();
                    busesAll[counterCars].SetActive(true);
                }
                if (counterCars < 0)
                {
                    counterCars = 3;
                    if (counterCars == 3)
                    {
                        hideAllBuses();
                        busesAll[counterCars].SetActive(true);
                    }
                }
                print("check left click : " + counterCars);
                break;

            case "rightButton":
                // Wraps the other way: a right press on bus 3 gives 4, which becomes 0.
                counterCars++;
                if (counterCars <= 3)
                {
                    hideAllBuses();
                    busesAll[counterCars].SetActive(true);
                }
                if (counterCars > 3)
                {
                    counterCars = 0;
                    if (counterCars == 0)
                    {
                        hideAllBuses();
                        busesAll[counterCars].SetActive(true);
                    }
                }
                print("check right click : " + counterCars);
                break;


            case "buyButton":

                // The prices match the labels Update shows. For example, with a total of 12000 on
                // bus 1, the total becomes 2000 and BUYBUS1 becomes 1; the same 12000 on bus 2
                // falls through to the message.
                if (PlayerPrefs.GetInt("TOTALSCORESHOW") >= 10000 && counterCars == 1)
                {
                    PlayerPrefs.SetInt("TOTALSCORESHOW", (PlayerPrefs.GetInt("TOTALSCORESHOW") - 10000));
                    PlayerPrefs.SetInt("BUYBUS1", 1);
                }
                else if (PlayerPrefs.GetInt("TOTALSCORESHOW") >= 15000 && counterCars == 2)
                {
                    PlayerPrefs.SetInt("TOTALSCORESHOW", (PlayerPrefs.GetInt("TOTALSCORESHOW") - 15000));
                    PlayerPrefs.SetInt("BUYBUS2", 1);
                }
                else if (PlayerPrefs.GetInt("TOTALSCORESHOW") >= 20000 && counterCars == 3)
                {
                    PlayerPrefs.SetInt("TOTALSCORESHOW", (PlayerPrefs.GetInt("TOTALSCORESHOW") - 20000));
                    PlayerPrefs.SetInt("BUYBUS3", 1);
                }
                else
                {
                    cashNotEnoughMsg.SetActive(true);
                    cashNotEnoughMsg.GetComponent<Text>().text = "Not enough cash to buy this bus.";
                    // Invoke looks the method up by name, so renaming hideCashPanel would leave
                    // the message on screen.
                    Invoke("hideCashPanel", 2.0f);
                }

                break;
            case "selectSelectionButton":
                MainMenuPanelsClose(MainMenuPanels[3]);
                break;

            case "privacyPolicy":
                MainMenuPanelsClose(MainMenuPanels[6]);
                break;

            case "privacyPolicyback":
                backAllPanels();
                break;


            case "freecashGet":
                // Uses the Unity Ads placement named rewardedVideo; nothing is shown if it is not
                // ready.
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    var options = new ShowOptions
                    {
                        resultCallback = result =>
                        {
                            // Only a finished view pays the 300 reward; skipped or failed views
                            // add nothing.
                            if (result == ShowResult.Finished)
                            {
                                PlayerPrefs.SetInt("TOTALSCORESHOW", PlayerPrefs.GetInt("TOTALSCORESHOW") + 300);
                            }
                        }
                    };
                    Advertisement.Show("rewardedVideo", options);
                }
                else if (MainMenuPanels[0].activeSelf)
                {
                    NovideoShowMsg.SetActive(true);
                    Invoke("hideNoVideoShowMsg", 2.0f);
                }
                else if (MainMenuPanels[1].activeSelf)
                {
                    cashNotEnoughMsg.SetActive(true);
                    cashNotEnoughMsg.GetComponent<Text>().text = "There is no video available at the moment.";
                    Invoke("hideCashPanel", 2.0f);
                }

                // Logged on every press, whether or not an ad was shown.
                FirebaseAnalytics.LogEvent("bus_freecashbtn");

                break;
        }
    }

    void hideNoVideoShowMsg()
    {
        NovideoShowMsg.SetActive(false);
    }

    /// <summary>
    /// Steps back one level from whichever panel is active, checking panels in array order. Panel 4
    /// has no case, so back does nothing while it is showing.
    /// </summary>
    void backAllPanels()
    {
        // Pressing back on the main panel opens the exit confirmation instead of quitting.
        if (MainMenuPanels[0].activeSelf == true)
        {
            //if ads are not removed then shows the interstitial ads
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.showBanner1();
            }
            MainMenuPanelsClose(MainMenuPanels[5]);
        }
        else if (MainMenuPanels[1].activeSelf == true)
        {
            // Leaving the bus panel sends the camera back to the start view.
            posBusBool = false;
            posStartBool = true;
            MainMenuPanelsClose(MainMenuPanels[0]);
        }
        else if (MainMenuPanels[2].activeSelf == true)
        {
            MainMenuPanelsClose(MainMenuPanels[0]);
        }
        else if (MainMenuPanels[3].activeSelf == true)
        {
            MainMenuPanelsClose(MainMenuPanels[0]);
        }
       
        else if (MainMenuPanels[5].activeSelf == true)
        {
            //if ads are not removed then shows the interstitial ads
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.hideBanner1();
            }
            MainMenuPanelsClose(MainMenuPanels[0]);
        }
        else if (MainMenuPanels[6].activeSelf == true)
        {
            MainMenuPanelsClose(MainMenuPanels[0]);
        }
    
    }
    /// <summary>
    /// The order matters: activePanel is itself in the array, so hiding everything first and then
    /// enabling it leaves exactly that panel visible.
    /// </summary>
    void MainMenuPanelsClose(GameObject activePanel)
    {
        foreach (var item in MainMenuPanels)
        {
            item.SetActive(false);
        }
        activePanel.SetActive(true);
    }

    /// <summary>
    /// Called with a level index from the level buttons. The index is kept in the static
    /// levels_counter, which survives the scene change.
    /// </summary>
    public void LevelSelect(int levelNumber) // when clicked from levels panel
    {
        //if ads are not removed then shows the interstitial ads
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowInterstitail();
            AdsManager.Instance.showBanner1();
        }
        levels_counter = levelNumber;
        MainMenuPanelsClose(MainMenuPanels[4]);
        // The 0.2 second delay lets panel 4 appear before the scene load starts.
        Invoke("loadNextLevel", 0.2f);
    }
    void loadNextLevel()
    {
        // Loads by name, so a scene named GamePlay must be in the build.
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Moves the three ability sliders 5 units per call toward fixed targets for the selected bus.
    /// Because it runs every third frame, switching from bus 0 to bus 2 moves slider 0 from 40
    /// through 45, 50 and 55 to 60 over four calls, about 12 frames.
    /// </summary>
    void changevalues()
    {
        // Targets for bus 0 are 40, 50 and 30.
        if (counterCars == 0)
        {
            if (forCarsAblility[0].value < 40)
            {
                forCarsAblility[0].value = forCarsAblility[0].value + 5;
            }

            if (forCarsAblility[1].value < 50)
            {
                forCarsAblility[1].value = forCarsAblility[1].value + 5;
            }

            if (forCarsAblility[2].value < 30)
            {
                forCarsAblility[2].value = forCarsAblility[2].value + 5;
            }

            if (forCarsAblility[0].value > 40)
            {
                forCarsAblility[0].value = forCarsAblility[0].value - 5;
            }

            if (forCarsAblility[1].value > 50)
            {
                forCarsAblility[1].value = forCarsAblility[1].value - 5;
            }

            if (forCarsAblility[2].value > 30)
            {
                forCarsAblility[2].value = forCarsAblility[2].value - 5;
            }
        }
        else if (counterCars == 1)
        {
            // Targets for bus 1 are 50, 60 and 40.
            if (forCarsAblility[0].value < 50)
            {
                forCarsAblility[0].value = forCarsAblility[0].value + 5;
            }

            if (forCarsAblility[1].value < 60)
            {
                forCarsAblility[1].value = forCarsAblility[1].value + 5;
            }

            if (forCarsAblility[2].value < 40)
            {
                forCarsAblility[2].value = forCarsAblility[2].value + 5;
            }

            if (forCarsAblility[0].value > 50)
            {
                forCarsAblility[0].value = forCarsAblility[0].value - 5;
            }

            if (forCarsAblility[1].value > 60)
            {
                forCarsAblility[1].value = forCarsAblility[1].value - 5;
            }

            if (forCarsAblility[2].value > 40)
            {
                forCarsAblility[2].value = forCarsAblility[2].value - 5;
            }
        }
        else if (counterCars == 2)
        {
            // Targets for bus 2 are 60, 70 and 60.
            if (forCarsAblility[0].value < 60)
            {
                forCarsAblility[0].value = forCarsAblility[0].value + 5;
            }

            if (forCarsAblility[1].value < 70)
            {
                forCarsAblility[1].value = forCarsAblility[1].value + 5;
            }

            if (forCarsAblility[2].value < 60)
            {
                forCarsAblility[2].value = forCarsAblility[2].value + 5;
            }

            if (forCarsAblility[0].value > 60)
            {
                forCarsAblility[0].value = forCarsAblility[0].value - 5;
            }

            if (forCarsAblility[1].value > 70)
            {
                forCarsAblility[1].value = forCarsAblility[1].value - 5;
            }

            if (forCarsAblility[2].value > 60)
            {
                forCarsAblility[2].value = forCarsAblility[2].value - 5;
            }
        }
        else if (counterCars == 3)
        {
            // Targets for bus 3 are 50, 40 and 55.
            if (forCarsAblility[0].value < 50)
            {
                forCarsAblility[0].value = forCarsAblility[0].value + 5;
            }

            if (forCarsAblility[1].value < 40)
            {
                forCarsAblility[1].value = forCarsAblility[1].value + 5;
            }

            if (forCarsAblility[2].value < 55)
            {
                forCarsAblility[2].value = forCarsAblility[2].value + 5;
            }

            if (forCarsAblility[0].value > 50)
            {
                forCarsAblility[0].value = forCarsAblility[0].value - 5;
            }

            if (forCarsAblility[1].value > 40)
            {
                forCarsAblility[1].value = forCarsAblility[1].value - 5;
            }

            if (forCarsAblility[2].value > 55)
            {
                forCarsAblility[2].value = forCarsAblility[2].value - 5;
            }
        }
    }
}
