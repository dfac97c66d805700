/*
 * Tints the cat's sprite red at start, then flip-books it through frames, moving to the next frame
 * every fourth Update call and wrapping back to index 0 after the last.
 */
using UnityEngine;

public class CatSpriteManager : MonoBehaviour {

	public Sprite currentTexture;
	public Sprite[] frames;
	int arrayIndex;
	int frameCount;
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		spriteRenderer.color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
		frameCount++;
		if (frameCount >= 4) {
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
