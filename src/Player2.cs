using UnityEngine;

/// <summary>
/// Runs forward at constant speed, jumps, follows with the camera and moves the cat spawn point
/// ahead.
/// </summary>
public class Player2 : MonoBehaviour {
	public float movementSpeed = 20f;
	public float jumpVel = 50f;
	public int numJumps = 1;
	public bool canJump;
	public int jumpsTaken;
	public Transform Spawn;
	public float spawnLead = 30f;
	public Transform spawnLocation;
	public static Player2 Instance;
	public  int numberOfCats = 1;
	public float spawnInterval = 2f;
	public Transform startLevel;
	public GameObject sound2;
	public AudioClip angryMeow;
	AudioSource myAudio2;

	// Use this for initialization
	void Start () {
		Instance = this;

	}
		
	void OnCollisionEnter (Collision col) {
		if (col.collider.tag == "floor" || col.collider.tag == "platform") {
			canJump = true;
			jumpsTaken = 0;

			if (col.collider.tag == "platform") {
				// Hitting a platform whose left edge is ahead of the player gives a half-strength
				// bounce to clear it.
				if (col.collider.transform.position.x - col.collider.transform.localScale.x / 2 > transform.position.x) {
					rigidbody.velocity = new Vector3 (rigidbody.velocity.x, jumpVel / 2, rigidbody.velocity.z);

				}
			}
		}

		// An obstacle drops one random held cat and lowers the count; with no cat children it
		// drops none.
		if (col.collider.tag == "Finish") {	
			audio.Play ();
			var catScripts = transform.GetComponentsInChildren<Cat> ();
			if (catScripts.Length > 0) {
				var index = Random.Range (0, catScripts.Length);
				var catTransform = catScripts[index].transform;
				// Unparented with gravity on, the cat falls away without colliding.
				catTransform.parent = null;
				catTransform.rigidbody.detectCollisions = false;
				catTransform.rigidbody.isKinematic = false;
				catTransform.rigidbody.useGravity = true;
				Score.instance.numberOfCats--;
			}
		}	

		if (col.collider.name == "EndLevel") {	
			gameObject.transform.position = startLevel.position;
		}
	}
	// Update is called once per frame
	void Update () {
		//constantly moving forward
		rigidbody.velocity = new Vector3 (movementSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
		//jumping
		if (Input.GetKeyDown (KeyCode.Space) && canJump) {
			// Jumping is allowed numJumps + 1 times before landing; with numJumps 1, the second
			// jump clears canJump and resets the counter.
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, jumpVel , rigidbody.velocity.z);
			//double jump
			if (jumpsTaken < numJumps) {
				jumpsTaken++;
				canJump = true;
			//not a double jump
			} else if (jumpsTaken >= numJumps) {
				canJump = false;
				jumpsTaken = 0;
			}
		}

		//camera to move with the player
		Camera.main.transform.position = transform.position + new Vector3 (0, 0, -10);

		//where the next cat is spawned
		Spawn.position = new Vector3 (transform.position.x+spawnLead, Spawn.position.y, 0);
		
	}
}
