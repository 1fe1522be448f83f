/*
 * Each trigger marks a point on the track: when a tagged racer enters it, percentage_complete sets
 * that racer's stored progress, its progress bar fill and its icon position.
 */
using UnityEngine;

public class DistanceCalculate : MonoBehaviour {
	public float percentage_complete;
	public Transform playericon,enemyicon;
	float Player_startingX=-138;
	float Player_startingY=11;
	float Enemy_startingX=-138;
	float Enemy_startingY=-11;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player")) {
			// The tagged collider must sit two levels below the object carrying DistanceCovered.
			other.transform.parent.parent.GetComponent<DistanceCovered> ().Player_distance=percentage_complete;
			Gameplay_Script_Handler.gsh.player_DistanceFiller.fillAmount = percentage_complete;
			// The icon moves 260 units per unit of progress; for example, 0.5 gives x = -138 + 130
			// = -8.
			playericon.localPosition = new Vector3 (Player_startingX + percentage_complete*260, Player_startingY, 0);
		}
		if (other.gameObject.CompareTag("Enemy")) {
			other.transform.parent.parent.GetComponent<DistanceCovered> ().Enemy_distance=percentage_complete;
			Gameplay_Script_Handler.gsh.enemy_DistanceFiller.fillAmount = percentage_complete;
			enemyicon.localPosition = new Vector3 (Enemy_startingX + percentage_complete*260, Enemy_startingY, 0);
		}
	}
}
