using UnityEngine;

/// <summary>
/// Scrolls the material texture vertically at speed units per second.
/// </summary>
public class WaterFall_Texture : MonoBehaviour {

	private Material mat;
	public float speed;
	// Use this for initialization
	void Start () {
		// Reading .material gives this renderer its own material instance, so other objects using
		// the shared material don't scroll.
		mat = GetComponent<MeshRenderer> ().material;
	}
	
	// Update is called once per frame
	void Update () {

		mat.mainTextureOffset = new Vector2 (0, mat.mainTextureOffset.y + speed * Time.deltaTime);

	}
}
