/*
 * Shows the level-fail dialog when an object tagged Player enters this trigger collider.
 */
using UnityEngine;

public class LevelfailTriger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
    }
}
