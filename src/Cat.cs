/*
 * A cat that moves sideways relative to the player and joins the player on contact. Each frame it
 * reads the shared cat count from Score: below three it flees and is tinted white, and at three or
 * more it chases and is tinted red. Touching the object tagged Playa adds 10 points and one cat to
 * that count, parents the cat to the player and switches off its collider, physics and this
 * script.
 */
using UnityEngine;

public class Cat : MonoBehaviour {
	Transform player;
	public GameObject sound;
	public AudioClip kittyMeow;
	public GameObject myCube;
	AudioSource myAudio;
	public float movementSpeed = 1f;
	public Vector3 spawnSpot = new Vector3(0f, 2f, 0f);
	SpriteRenderer spriteRenderer;
	/// <summary>
	/// Static, so all cats share one direction, and each cat's Update sets it again from the same
	/// cat count.
	/// </summary>
	public static bool runningTowards = true; //false = running away from player

	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update () {
		if(player == null){
			player = Player2.Instance.transform; 
		}
			if (Score.instance.numberOfCats < 3){
			runningTowards = false;
			spriteRenderer.color = Color.white;

			}
			else if (Score.instance.numberOfCats >= 3){
			runningTowards = true;
			spriteRenderer.color = Color.red;

			}

			// Only x velocity is replaced, keeping y and z so gravity still acts; when both x
			// positions are equal neither branch runs and the last velocity stays.
			if (runningTowards == true) {
			if (this.transform.position.x > player.position.x) {
				
				rigidbody.velocity = new Vector3 (-movementSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
			}
			else if (this.transform.position.x < player.position.x){
				rigidbody.velocity = new Vector3 (movementSpeed, rigidbody.velocity.y, rigidbody.velocity.z);

			}
		}
		if (runningTowards == false) {
			if (this.transform.position.x > player.position.x) {
				rigidbody.velocity = new Vector3 (movementSpeed, rigidbody.velocity.y, rigidbody.velocity.z);

			}
			else if (this.transform.position.x < player.position.x){
				rigidbody.velocity = new Vector3 (-movementSpeed, rigidbody.velocity.y, rigidbody.velocity.z);

			}
		}
	}

	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "Playa"){
			audio.Play ();
			if (col.collider.tag == "Finish"){
				audio.Stop();
			}

			Score.instance.score = Score.instance.score + 10f;
			Score.instance.numberOfCats++;
			transform.parent = col.transform;
			collider.enabled = false;
			rigidbody.detectCollisions = false;
			rigidbody.isKinematic = true;

			enabled = false;	


		}
	}
}
