/*
 * Holds the latest progress values written by DistanceCalculate triggers.
 */
using UnityEngine;

public class DistanceCovered : MonoBehaviour {
	public float Player_distance;
	public float Enemy_distance;
}
