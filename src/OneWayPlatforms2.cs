using UnityEngine;

/// <summary>
/// Turns the collider on once the player is above the platform's band and off once below it, so the
/// player can jump up through it and land on top.
/// </summary>
public class OneWayPlatforms2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The margin scales with the player's height, 0.7 of its y scale.
		if (Player2.Instance.transform.position.y >
		    transform.position.y + 0.7f * Player2.Instance.transform.localScale.y) {
			collider.enabled = true;
		} else if (Player2.Instance.transform.position.y <
		           transform.position.y - 0.7f * Player2.Instance.transform.localScale.y) {
			collider.enabled = false;
		}
	}
}
