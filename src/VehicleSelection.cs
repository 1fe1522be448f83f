/*
 * Runs the vehicle selection menu. It steps a shared index, carNo, through parallel arrays of car
 * objects, prices, stat holders and names. Unlock flags live in PlayerPrefs under the keys
 * unLockCar1 onward, offset by one from the index, and the coin balance is stored under XP. Buying
 * deducts XP and sets the car's flag. Selecting stores carNo in GameConstant and then loads
 * gameplay, either directly or after the character screen. Purchase callbacks unlock every car at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class VehicleSelection : MonoBehaviour, IGSSInAppPurchases
{
    /// <summary>
    /// Only the first Awake sets this; later instances leave it pointing at the first one.
    /// </summary>
    public static VehicleSelection instance;

    public GameObject left, right;
    public GameObject[] cars;

    public GameObject main_menu_screen;
    public GameObject levelselection, truckselection;
    public GameObject characterSelectScreen;
    public GameObject garage; // whole garage
    private int counter;
    public Text XPText;
    public GameObject Lockeddialoge;
    public GameObject selectButton;
    public int carNo;
    public int SelectButtonIndex;

    /// <summary>
    /// Price per car, indexed like cars and states; the buy logic compares the stored XP against
    /// it.
    /// </summary>
    public int[] xps;
    /// <summary>
    /// Each entry carries a StatesHandler whose four values are the fill targets for the stat bars.
    /// </summary>
    public GameObject[] states;
    public Text buyText;
    int backcountercar;

    public Menus_Script_Handler Menus_Script;
    public GameObject Loading;

    public GameObject notEnoughCash;  //to show player that does he have enough cash or not

    public GameObject unlockButton_cars;
    public Button unlockButton_cars_Inapp;

    public string[] busNames;
    public Text currentBus_name;

	public string achievment;

    [Header("######### Other Important Variables Stuff #########")]
    public bool stop;

    // progress bar
    public Image Strength;
    public Image Speed;
    public Image Handling;
    public Image Acceleration;

    /// <summary>
    /// Refreshes the balance each time the screen is enabled; "n0" adds group separators, so 12500
    /// shows as 12,500 in an English culture.
    /// </summary>
    void OnEnable()
    {
        int coinsCollect = PlayerPrefs.GetInt("XP", 0);
        XPText.text = "   " + coinsCollect.ToString("n0");
    }



    void OnDisable()
    {
    }

    /// <summary>
    /// Adds 500 to the stored XP and shows the new total without digit grouping.
    /// </summary>
    public void RewardedVideoComplete()
    {
        int coinsReward = PlayerPrefs.GetInt ("XP", 0);
        coinsReward += 500;
        XPText.text = "   " +coinsReward.ToString();
        PlayerPrefs.SetInt ("XP", coinsReward);
    }
    /// <summary>
    /// Sets the coinReward flag before requesting the video and passes this object to the ads
    /// helper.
    /// </summary>
    public void showRewardedAd()
    {
        PlayerPrefs.SetInt("coinReward", 1);
        AdsUtility.showRewardedVideo (this);
    }

    /// <summary>
    /// Starts on index 0 and forces the first car's flag on, so car 0 always shows as unlocked. It
    /// then updates the unlock-all buttons before drawing car 0.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        carNo = 0;
        PlayerPrefs.SetInt("unLockCar1", 1);
        backcountercar = cars.Length;
        InAppButtons_Check();
        CheckCar(carNo);
    }

    /// <summary>
    /// Moves fillAmount a tenth of the gap per frame and stops within 0.025 of the target. For
    /// example, 0.2 to 0.8 steps by 0.06 and ends after about ten frames. If the target equals the
    /// start, the step is 0 and the coroutine ends after one pass.
    /// </summary>
    IEnumerator FillToAmount(Image img, float desiredVal)
    {
        float startingVal = img.fillAmount;
        float currentFill = img.fillAmount;
        float stepAmount = ( desiredVal > currentFill) ? (desiredVal - currentFill ) / 10.0f : (currentFill - desiredVal ) / 10.0f;
        while(true)
        {
            if(desiredVal > startingVal)
            {
                currentFill += stepAmount;
            }
            else
            {
                currentFill -= stepAmount;
            }
            img.fillAmount = currentFill;
            if(desiredVal < startingVal)
            {
                if((img.fillAmount - desiredVal) < 0.025f)
                {
                    yield break;
                }
            }
            else
            {
                if((desiredVal - img.fillAmount) < 0.025f)
                {
                    yield break;
                }
            }
            yield return null;
        }
        
    }

    /// <summary>
    /// Index 0 reads unLockCar1. The states, xps and busNames arrays must be at least as long as
    /// cars, or indexing throws.
    /// </summary>
    public void CheckCar(int carNo)
    {
        if (PlayerPrefs.GetInt("unLockCar" + (carNo + 1), 0) == 1)
        {
            Lockeddialoge.SetActive(false);
            selectButton.SetActive(true);

            // Unlocked cars below index 5 show the price of the first car; index 5 and above keep
            // the previous buy text.
            if(carNo < 5)
            {
                buyText.text = xps[0].ToString();
            }

        }
        else
        {

            buyText.text = xps[carNo].ToString("n0");
            Lockeddialoge.SetActive(true);
            selectButton.SetActive(false);
        }
        // Each bar gets its own coroutine, so all four animate at once.
        StartCoroutine(FillToAmount(Acceleration, states[carNo].GetComponent<StatesHandler>().accelaration));
        StartCoroutine(FillToAmount(Speed, states[carNo].GetComponent<StatesHandler>().speed));
        StartCoroutine(FillToAmount(Strength, states[carNo].GetComponent<StatesHandler>().sterngth));
        StartCoroutine(FillToAmount(Handling, states[carNo].GetComponent<StatesHandler>().handling));
        currentBus_name.text = busNames[carNo];
    }

    public void OnNextButton()
    {
        

        // Stops at the last car, even when tapped again before the right arrow hides.
        if (carNo < cars.Length - 1)
        {
            // CheckCar below updates the labels at once, while the model swap waits in wait().
            carNo++;
        }

        CheckCar(carNo);
        if (counter == cars.Length - 1)
        {
            counter = -1;
        }
        // Each tap starts another wait; every one redraws from the carNo current when it resumes.
        StartCoroutine("wait");


    }


    public void OnBackButton()
    {
      
        // The index stays at 0 or above, mirroring the upper clamp in OnNextButton.
        if (carNo > 0)
        {
            carNo--;
        }
        CheckCar(carNo);
        if (counter == 0)
        {
            counter = cars.Length;
        }
        if (counter > 3)
        {
            counter--;
        }
        StartCoroutine("wait");

    }

    /// <summary>
    /// Plays the slide sound, waits 0.1 s, hides every car and shows only the current one, turned
    /// to -140 degrees on the Y axis.
    /// </summary>
    IEnumerator wait()
    {
        if(SoundManager_Script._instance != null)
            {
            SoundManager_Script._instance.slidingClickSound();

            }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);

        }
        cars[carNo].transform.localEulerAngles = new Vector3(0f, -140f, 0f);
        cars[carNo].SetActive(true);

        // The right arrow hides only at index 5, which is the last car when cars has six entries.
        if (carNo == 5)
        {
            right.SetActive(false);
        }
        else
        {
            right.SetActive(true);
        }
        if (carNo == 0)
        {
            left.SetActive(false);
        }
        else
        {
            left.SetActive(true);
        }
   
    }
    #region ButtonStuff
    public void SelectButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }

        // GameConstant.vehicle_no is set before either path loads gameplay, so the next scene
        // reads this choice.
        GameConstant.vehicle_no = carNo;

        // A stored mode of 0 loads gameplay straight away; any other value goes through the
        // character screen first.
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            gameObject.GetComponent<Menus_Script_Handler>().GamePlaySceneLoad();
        }
        else
        {
            StartCoroutine(SelectCharacter_Delay());
        }
            
    }

    /// <summary>
    /// Shows the character screen and hides vehicle selection and the garage. It plays the select
    /// sound for 3 s, stops it, waits 1 s more and then loads gameplay, about 4 s in all.
    /// </summary>
    IEnumerator SelectCharacter_Delay()
    {
        characterSelectScreen.SetActive(true);

        this.gameObject.GetComponent<Menus_Script_Handler>().vehicleSelection.SetActive(false);
        this.gameObject.GetComponent<Menus_Script_Handler>().garage.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.CharacterSelectSound();
        }

        yield return new WaitForSeconds(3f);

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.CharacterSelectSoundStop();
        }

        yield return new WaitForSeconds(1.0f);
        this.gameObject.GetComponent<Menus_Script_Handler>().GamePlaySceneLoad();
    }

    public void BackButton()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        main_menu_screen.SetActive(true);

        truckselection.SetActive(false);

        garage.SetActive(false);

        // BackButton returns to the main menu and calls the ads helper with false.
        AdsUtility.showAd (false);
    }
    #endregion
    public void BuyButtonClicked()
    {
        if (SoundManager_Script._instance != null)
        {

            SoundManager_Script._instance.buttonClickSound();
        }

        // With 3000 coins and a price of 2500, 500 is stored and the car's flag is set. With fewer
        // coins than the price, only the three-second message shows.
        int coins = PlayerPrefs.GetInt("XP", 0);
        if (coins >= xps[carNo])
        {
            coins -= xps[carNo];
            Lockeddialoge.SetActive(false);
            selectButton.SetActive(true);
            PlayerPrefs.SetInt("unLockCar" + (carNo + 1), 1);
            PlayerPrefs.SetInt("XP", coins);
            // The label is read back from PlayerPrefs, so it shows the value just saved.
            XPText.text = " " + PlayerPrefs.GetInt("XP", 0).ToString("n0");

        }

        else
        {
            StartCoroutine(NotEnoughCash());

        }

    }
    IEnumerator NotEnoughCash()
    {
        notEnoughCash.SetActive(true);
        yield return new WaitForSeconds(3f);
        notEnoughCash.SetActive(false);
    }

    public void onRewardedVideoAdShownEvent()
    {
        // Adds 200 coins, less than the 500 added by RewardedVideoComplete.
        int coins = PlayerPrefs.GetInt("XP", 0) + 200;
        PlayerPrefs.SetInt("XP", coins);
        XPText.text = "   " + coins.ToString("n0");
    }
    public void car_Rewawd()
    {
        // Sets the flags for the first three cars, then also the current car's flag.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);

        }
        Lockeddialoge.SetActive(false);
        selectButton.SetActive(true);
        PlayerPrefs.SetInt("unLockCar" + (carNo + 1), 1);
    }

    // ################### IN-APP PURCHASE ##########################################

    public void PurchaseFailed(string Id)
    {
        // Failure only logs, matching the id against SKU slots 0 to 3; no unlock state changes.
        if(PELDERIXInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if(PELDERIXInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if(PELDERIXInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(challange Levels) InApp Canceled ###########################");
        }
        if(PELDERIXInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Everything) InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        // Only SKU slot 2 is handled: it unlocks all cars and sets the handler's dialogue key to
        // 1. Any other id is ignored.
        if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
        {
            this.UnlockAllCarMech();
            PlayerPrefs.SetInt(gameObject.GetComponent<Menus_Script_Handler>().INAPP_busDialogue, 1); 
       
            return;

        }

    }

    public void handlerIAPItem(string id){
        // Passes this object as the purchase listener; PurchaseSuccessful and PurchaseFailed are
        // its callbacks.
        PELDERIXInAppPurchases.PurchaseItem(id, this);

    }

    public void UnlockAllCars()
    {
        if(SoundManager_Script._instance != null)
         SoundManager_Script._instance.buttonClickSound();
        // Requests SKU slot 2, the same id PurchaseSuccessful reacts to.
        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[2].ID);

    }

    /// <summary>
    /// Sets unLockCar1 through unLockCar6 and hides the lock dialog and the unlock button;
    /// selectButton is left as it was.
    /// </summary>
    public void UnlockAllCarMech()
    {
        Lockeddialoge.SetActive(false);
        unlockButton_cars.SetActive(false);

        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);
        }

    }

    // ################### END IN-APP PURCHASE ##########################################

    // ############### GOOGLE+ game Achievments/Leaderboards ################################
    public void OnSignInEventSuccess()
    {
        
    }

    public void OnSignInEventFail()
    {
        Debug.Log("Unable to SignIn Google Game Center:");
    }

    /// <summary>
    /// Checks only unLockCar1 through unLockCar5. When all five are set, it hides the unlock button
    /// and disables the in-app button. In the code shown, only Awake calls this.
    /// </summary>
    public void InAppButtons_Check()
    {
        if (PlayerPrefs.GetInt("unLockCar1", 0) == 1 && PlayerPrefs.GetInt("unLockCar2", 0) == 1 && PlayerPrefs.GetInt("unLockCar3", 0) == 1 && PlayerPrefs.GetInt("unLockCar4", 0) == 1 && PlayerPrefs.GetInt("unLockCar5", 0) == 1)
        {
            unlockButton_cars.SetActive(false);
            unlockButton_cars_Inapp.interactable = false;
            
        }
    }
}
