/*
 * Holds the score and the held-cat count that other scripts reach through the static instance set
 * in Start, and draws both on every GUI pass. The count picks a mood label: under 3, 3 to 4, or 5
 * and up. Reaching 6 cats or dropping below 1 loads GameOver, and pressing R reloads CatLady.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public float score;
	public static Score instance;
	/// <summary>
	/// Starts at 1; any value below 1 loads GameOver on the next GUI pass.
	/// </summary>
	public int numberOfCats = 1;
	
	// Use this for initialization
	void Start () {
		instance = GetComponent<Score>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		GUI.TextField (new Rect(10,10,50,20), instance.score.ToString(), 25);

		if (numberOfCats < 3) {
			GUI.TextField (new Rect(Screen.width - 100, 20, 100, 30), "Lonely", 25);
			GUI.TextField (new Rect(Screen.width - 120, 50, 80, 30), "Cat Count:  ", 25);
			GUI.TextField (new Rect(Screen.width - 40, 50, 50, 30), numberOfCats.ToString(), 25);

			} 
		if (numberOfCats >= 3 && numberOfCats < 5) {
			GUI.TextField (new Rect(Screen.width - 100, 20, 100, 30), "Just Right", 25);
			GUI.TextField (new Rect(Screen.width - 120, 50, 80, 30), "Cat Count: ", 25);
			GUI.TextField (new Rect(Screen.width - 40, 50, 50, 30), numberOfCats.ToString(), 25);


				}
		if (numberOfCats >= 5) {
			GUI.TextField (new Rect(Screen.width - 100, 20, 100, 30), "Overstimulated", 25);
			GUI.TextField (new Rect(Screen.width - 120, 50, 80, 30), "Cat Count: ", 25);
			GUI.TextField (new Rect(Screen.width - 40, 50, 50, 30), numberOfCats.ToString(), 25);


		}

		if (numberOfCats >= 6) {
			Application.LoadLevel ("GameOver");
		}

		if (numberOfCats < 1) {
			Application.LoadLevel ("GameOver");
		}

		if (Input.GetKeyDown ("r")) {
			Application.LoadLevel ("CatLady");
		}
	}
}
