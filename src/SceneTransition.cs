using UnityEngine;

/// <summary>
/// Space starts the game by loading the CatLady scene.
/// </summary>
public class SceneTransition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown("space")){
			Application.LoadLevel("CatLady");
			}
	}
}
