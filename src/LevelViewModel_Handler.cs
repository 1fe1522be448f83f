/*
 * Prepares one level's scene. Awake copies the selected level from the shared
 * Gameplay_Script_Handler.gsh instance and enables the tree set for the saved season, so gsh must
 * already be assigned. Start places and enables the player vehicle at spawnPos and gives it to the
 * camera. When the saved mode is nonzero, an opponent car is also placed and held still, then
 * released 3.5 seconds later by a delayed call to ActivateOpponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelViewModel_Handler : MonoBehaviour {

    #region
    /// <summary>
    /// Specify The Mission Objective Here You Want To Show In the Mission.
    /// </summary>
    [Header ("### Primary and Secondary Objective Text ###")]
    public string objectiveText;
    public string[] secObjective;

    /// <summary>
    /// Select The Bool if you want your Level to Contain ht Cut Scene
    /// </summary>
    [Header ("### Does it contain a Cut Scene? ###")]
    [Header ("-- Leave it unchecked if does not contain any cut scene --")]
    public bool containsCutScene;

    public int selectedLevel_Prefs;
    #endregion

    #region Cutscene_Details

    /// <summary>
    /// As a coroutine, this waits four seconds and then asks the gameplay handler to show the
    /// primary objectives.
    /// </summary>
    public IEnumerator cutSceneInitilized () {
        yield return new WaitForSeconds (4f);
        Gameplay_Script_Handler.gsh.showPrimaryObjectives ();
    }

    public GameObject[] No_of_Parkings;

    public GameObject rccCam;

    public Transform spawnPos;
    public Transform spawnPos_opponent;
    public GameObject opponentPlayer;

    public GameObject[] trees;
    #endregion

    public int parking_counter = 1;
void Awake()
{
    selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
    // Seasons 0, 1 and 2 each enable the tree set at the same index, and any other value enables
    // none. For season 2, trees needs at least three entries.
    if (PlayerPrefs.GetInt(GameConstant.Season) == 0)
    {
        trees[0].SetActive(true);
    }
    if (PlayerPrefs.GetInt(GameConstant.Season) == 1)
    {
        trees[1].SetActive(true);
    }
    if (PlayerPrefs.GetInt(GameConstant.Season) == 2)
    {
        trees[2].SetActive(true);
    }
}

    void Start () {
        BusActive();
    }


    void stopOpponent () {
    }

    void ActivateOpponent () {
        // Undoes the freeze set in BusActive, so the opponent can be driven and moved by physics.
        opponentPlayer.GetComponent<RCC_CarControllerV3> ().canControl = true;
        opponentPlayer.GetComponent<Rigidbody> ().isKinematic = false;
    }

    public void BusActive () {
        Gameplay_Script_Handler.gsh.Player.SetActive (true);
        Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos.position;
        Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos.rotation;

        // Mode 0 skips this whole block, so the opponent fields are only used in the other modes.
        if (PlayerPrefs.GetInt (GameConstant.ModePref) != 0) {
            opponentPlayer.transform.position = spawnPos_opponent.position;
            opponentPlayer.transform.rotation = spawnPos_opponent.rotation;
            opponentPlayer.GetComponent<RCC_CarControllerV3> ().canControl = false;
            opponentPlayer.GetComponent<RCC_CarControllerV3> ().maxspeed = 300f;
            opponentPlayer.GetComponent<RCC_CarControllerV3> ().engineTorque = 10000f;
            // Invoke looks up the method by its name string, so renaming ActivateOpponent would
            // stop the release without any error.
            Invoke ("ActivateOpponent", 3.5f);
        }
        rccCam.SetActive (true);
        rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (Gameplay_Script_Handler.gsh.Player);
    }

}
