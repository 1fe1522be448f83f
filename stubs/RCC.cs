// Stand-in for the Realistic Car Controller package (not the real one): no physics; it keeps
// what the scripts set.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, CINEMATIC }

    public CameraMode cameraMode;
    public GameObject playerCar;

    public void ChangeCamera(CameraMode mode) { cameraMode = mode; }
    public void SetPlayerCar(GameObject player) { playerCar = player; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float maxspeed = 220f;
    public float engineTorque = 2000f;
}
