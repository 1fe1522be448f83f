/*
 * Runs a five-star rating dialog using the first five children of Stars. Enabling it resets the
 * rating, and starCliked records a chosen count. RateUsSubmit then sets the RatedByUser flag and
 * shows ThanksBox in place of RateUsBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class handleRateUs : MonoBehaviour
{
    public Sprite ClickedStar;
    public Sprite UnclickedStar;

    public int StarsRatted;

    public GameObject Stars;

    public GameObject RateUsBox;
    public GameObject ThanksBox;

    public GameObject RateUsButton;
    public GameObject NotNowButton;
    public GameObject SubmitButton;

    public void OnEnable()
    {
        StarsRatted = 0;

        for (int i = 0; i < 5; ++i)
        {
            Stars.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = UnclickedStar;
        }
    }

    /// <summary>
    /// The loops share i, so index 3 sets children 0–2 to ClickedStar and children 3–4 to
    /// UnclickedStar.
    /// </summary>
    public void starCliked(int index)
    {
        SubmitButton.SetActive(true);
        StarsRatted = index;

        int i = 0;
        for (; i < index; ++i)
        {
            Stars.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = ClickedStar;
        }
        for (; i < 5; ++i)
        {
            Stars.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = UnclickedStar;
        }


        Debug.Log("SRRR:"+StarsRatted);
    }


    public void RateUsSubmit()
    {
         
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}

        // This runs before the branch, so RateUsButton stops being interactable whatever the
        // rating.
        RateUsButton.GetComponent<Button>().interactable = false;

        // Ratings of 0 to 3 only record and log; ratings of 4 or 5 also call
        // AdsUtility.openRateApp.
        if (StarsRatted < 4)
        {
            PlayerPrefs.SetInt("RatedByUser", 1);
            
            RateUsBox.SetActive(false);
            ThanksBox.SetActive(true);
            CustomAnalytics.logDesignEvent("RateUs 3 star given");
        }

        else
        {
            RateUsBox.SetActive(false);
            ThanksBox.SetActive(true);


            PlayerPrefs.SetInt("RatedByUser", 1);


            AdsUtility.openRateApp();

            CustomAnalytics.logDesignEvent("RateUs 5 star given");
        }

    }
	
}
