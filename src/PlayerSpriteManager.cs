/*
 * Animates the sprite of the object tagged Playa by stepping through frames every eleventh Update
 * call and wrapping back to index 0 after the last, so its speed depends on frame rate.
 */
using UnityEngine;

public class PlayerSpriteManager : MonoBehaviour {

	public Sprite currentTexture;
	public Sprite[] frames;
	int arrayIndex;
	int frameCount;
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer = GameObject.FindGameObjectWithTag ("Playa").GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		frameCount++;
		if (frameCount >= 11) {
			arrayIndex++;
			if (arrayIndex >= frames.Length) {
				arrayIndex = 0;
			}
			currentTexture = frames [arrayIndex];
			frameCount = 0;
		}
		spriteRenderer.sprite = currentTexture;
	}
	
}
