/*
 * Watches the finish trigger and records whether the player beat the enemy. On the player's first
 * crossing it runs a fireworks, cinematic-camera and slow-motion sequence, then opens the
 * completion dialog that matches the stored mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishLineScript : MonoBehaviour
{
	public GameObject fireworks,slowcamera,rcccamera;
	/// <summary>
	/// The first racer of either tag to cross sets rank_first. Later crossings never change it.
	/// Only the player's first crossing completes the level.
	/// </summary>
	bool once=false;
	bool playerFinished=false;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Player") && !playerFinished) {
			playerFinished = true;
			if (!once) {
				Gameplay_Script_Handler.gsh.rank_first = true;
				once = true;
			}
			StartCoroutine (LevelCompleteDelay ());
		}
		if ((other.gameObject.CompareTag ("Enemy"))&&!once) {
			Gameplay_Script_Handler.gsh.rank_first = false;
			once = true;
		}
		}
	private IEnumerator LevelCompleteDelay()
	{
		fireworks.SetActive (true);
		Gameplay_Script_Handler.gsh.RccControlsDeActive ();
		rcccamera.GetComponent<RCC_Camera> ().ChangeCamera (RCC_Camera.CameraMode.CINEMATIC);
		yield return new WaitForSeconds (0.1f);
		Time.timeScale = 0.5f;
		// Scaling the physics step with the time scale keeps the same number of physics steps per
		// real second; from 0.02 it becomes 0.01.
		Time.fixedDeltaTime *=Time.timeScale;
		// WaitForSeconds counts scaled time, so at half speed this waits about two real seconds.
		yield return new WaitForSeconds (1f);
	    Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		yield return new WaitForSeconds (6f);
		// Mode 0 picks level_complete_dailoug and any other value picks the Multiple variant; a
		// missing key reads as 0.
		if (PlayerPrefs.GetInt (GameConstant.ModePref) == 0) {
			Gameplay_Script_Handler.gsh.level_complete_dailoug ();
		} else {
			Gameplay_Script_Handler.gsh.level_complete_dailoug_Multiple ();
		}
		fireworks.SetActive (false);
	}
}
