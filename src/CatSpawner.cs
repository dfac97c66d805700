/*
 * Spawns a random cat prefab at spawnLocation every spawnInterval seconds until Die is called,
 * after which pressing R reloads the current level. Instance is set in Start for other scripts.
 * Once the score reaches 80 the interval drops to 0.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CatSpawner : MonoBehaviour {

	public List<GameObject> catTypes;
	float lastSpawnedTime = 5f;
	public float spawnInterval = 2f;
	public Transform spawnLocation;
	public float xOffest = -1f;
	private bool spawning = true;
	public static CatSpawner Instance;
	private float startingY;


	private bool readytolistenforreset;

	// Use this for initialization
	void Start () {
	Instance = GetComponent<CatSpawner>();
	lastSpawnedTime = Time.time;
	startingY = transform.position.y;
	}

	public void Die(){
		spawning = false;
		readytolistenforreset = true;
	}
	// Update is called once per frame
	void Update () {

		// -1 marks an unset offset, so on the first frame it is filled with this spawner's x
		// distance from the player.
		if (xOffest == -1) {
			xOffest = transform.position.x - Player2.Instance.transform.position.x;
		}

		if (readytolistenforreset && Input.GetKeyUp ("r")) {
			Application.LoadLevel(Application.loadedLevel);		


		}
		if (Time.time - lastSpawnedTime > spawnInterval && spawning) {

			spawnCat();

			lastSpawnedTime = Time.time;
		}
		if (Score.instance.score >= 80) {
			spawnInterval = .5f;
			}
	}

	public void spawnCat(){
		GameObject catType = catTypes[Random.Range (0, catTypes.Count)];
		Instantiate (catType, spawnLocation.position, Quaternion.identity);
	}


}
