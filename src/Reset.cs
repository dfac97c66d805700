using UnityEngine;

/// <summary>
/// Pressing "r" at any time reloads the CatLady scene.
/// </summary>
public class Reset : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown ("r")){
			Application.LoadLevel ("CatLady");
		}
	}
}
