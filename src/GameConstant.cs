/*
 * Holds process-wide static state and the key strings used with PlayerPrefs. Static fields belong
 * to the type, so no instance of this component is needed, and their values persist across scene
 * loads but reset when the app restarts.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {
    public static int screenNo = 0;
    public static bool isModeScreen = false;
    public static bool isHomeScreen = false;
    public static int area = 0;
    public static int vehicle_no = 0;
    public static int bike_no = 0;
    public static int plane_no = 0;
    public static int truck_no = 0;

    /// <summary>
    /// Texture numbers are kept per vehicle type, apart from the vehicle numbers above.
    /// </summary>
    public static int Red_carTexture_no = 0;
    public static int Grey_carTexture_no = 0;
    public static int Bike_Texture_no = 0;
    public static int Plane_Texture_no = 0;
    public static int Truck_Texture_no = 0;

    public static bool isFreeMod = false;

    public static string currentLevelpref = "Selected Level";
    public static string unlockLevelsPref = "Levels Unlocked";

    public static string challenge_currentLevelPref = "Selected Challenge";
    public static string unlockLevel_challengPrefs = "Challenges Unlocked";

    /// <summary>
    /// FinishLineScript reads this key with PlayerPrefs.GetInt to choose the completion dialog.
    /// </summary>
    public static string ModePref = "Mode";
    public static string Deficulti = "Deficulti_Level";
    public static string Season = "Season_Level";

    public static string challengeModePref = "show_challange_mode";
    public static string VehicleModePref = "VehicleMode";
    public static string Going_MainMenuPrefs = "Coming_From_GP";
    public static string removeAdsPrefs = "Ads Unlocked";
    public static string hashCodeKey = "HashCodeKey";
    

}
