using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the gameplay scene: the level and the bus chosen in the menu, the objectives, the
/// progress bars and the level's complete and fail dialogs.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
    public static Gameplay_Script_Handler gsh;

    public int selectedLevel_Prefs;
    public GameObject[] levels;
    public GameObject[] buses;
    public GameObject Player;
    public LevelViewModel_Handler currentLevel;

    public Image player_DistanceFiller;
    public Image enemy_DistanceFiller;
    public bool rank_first;

    public GameObject objectivesPanel;
    public Text objectiveText;
    public GameObject levelCompleteDialog;
    public GameObject levelFailDialog;

    void Awake()
    {
        gsh = this;
        // With no saved value the first level is played.
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1);
        Player = buses[GameConstant.vehicle_no];
        // The levels sit inactive in the scene; activating the chosen one runs its Awake, which
        // reads gsh, so gsh is set first.
        currentLevel = levels[selectedLevel_Prefs - 1].GetComponent<LevelViewModel_Handler>();
        levels[selectedLevel_Prefs - 1].SetActive(true);
    }

    void Start()
    {
        if (currentLevel.containsCutScene)
        {
            currentLevel.StartCoroutine(currentLevel.cutSceneInitilized());
        }
        else
        {
            showPrimaryObjectives();
        }
    }

    public void showPrimaryObjectives()
    {
        objectiveText.text = currentLevel.objectiveText;
        objectivesPanel.SetActive(true);
    }

    public void RccControlsDeActive()
    {
        Player.GetComponent<RCC_CarControllerV3>().canControl = false;
    }

    public void level_complete_dailoug()
    {
        RccControlsDeActive();
        levelCompleteDialog.SetActive(true);
        // Unlocks the next level; the menu's levelCheck reads this count.
        if (PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1) < selectedLevel_Prefs + 1)
        {
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, selectedLevel_Prefs + 1);
        }
    }

    // The versus result: a win when the player crossed the finish line first.
    public void level_complete_dailoug_Multiple()
    {
        if (rank_first)
        {
            level_complete_dailoug();
        }
        else
        {
            level_fail_dailoug();
        }
    }

    public void level_fail_dailoug()
    {
        RccControlsDeActive();
        levelFailDialog.SetActive(true);
    }
}
