// The host's part, in place of the Unity editor and its scene files: lays out the scenes in code with
// the real scripts, then runs a frame every 20 ms and presses one key for each line of standard input.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class Program {
	public static void Main () {
		Layout ();
		var open = true;
		new Thread (() => {
			for (string line; (line = Console.ReadLine ()) != null;) Input.Press (line == "" ? "space" : line);
			open = false;
		}).Start ();
		while (open) {
			Engine.Frame ();
			Thread.Sleep (20);
		}
	}

	// Registers the levels in build order and loads the first.
	public static void Layout () {
		Engine.levels.Clear ();
		Engine.levels.Add (("Title", () => new GameObject ("Title").AddComponent<SceneTransition> ()));
		Engine.levels.Add (("CatLady", CatLady));
		Engine.levels.Add (("GameOver", () => new GameObject ("GameOver").AddComponent<Reset> ()));
		Application.LoadLevel ("Title");
	}

	static void CatLady () {
		new GameObject ("Main Camera").AddComponent<Camera> ();
		new GameObject ("Score").AddComponent<Score> ();
		Box ("Floor", "floor", 500, -0.5f, 1000, 1);
		Box ("Platform", "platform", 60, 4, 6, 0.5f).AddComponent<OneWayPlatforms2> ();
		// Low enough to run over: she meets it first in a frame that takes her further in than its height.
		Box ("Obstacle", "Finish", 100, 0, 1, 0.2f);
		Box ("EndLevel", "Untagged", 400, 1, 1, 2);
		var start = new GameObject ("LevelStart").transform;
		start.position = new Vector3 (0, 1, 0);
		var spawn = new GameObject ("SpawnPoint").transform;
		spawn.position = new Vector3 (30, 3, 0);

		var lady = Body ("CatLady", "Playa", 0, 1, 1, 2, "angry");
		var player = lady.AddComponent<Player2> ();
		player.Spawn = spawn;
		player.startLevel = start;
		player.movementSpeed = 10;
		player.jumpVel = 8;
		lady.AddComponent<PlayerSpriteManager> ().frames = Frames ("lady", 3);

		// Score and Player2 begin with one cat, held as Cat.OnCollisionEnter leaves a caught one.
		var held = Kitty ("Tabby", 0.5f, 2.5f);
		held.transform.parent = lady.transform;
		held.GetComponent<Cat> ().enabled = false;
		held.GetComponent<Collider> ().enabled = false;
		held.GetComponent<Rigidbody> ().isKinematic = true;
		held.GetComponent<Rigidbody> ().detectCollisions = false;

		var spawner = new GameObject ("CatSpawner").AddComponent<CatSpawner> ();
		spawner.catTypes = new List<GameObject> { Kitty ("Tabby", 0, 0), Kitty ("Black", 0, 0) };
		spawner.catTypes.ForEach (prefab => Engine.objects.Remove (prefab));
		spawner.spawnLocation = spawn;
	}

	static GameObject Kitty (string name, float x, float y) {
		var cat = Body (name, "Untagged", x, y, 1, 1, "meow");
		cat.AddComponent<Cat> ();
		cat.AddComponent<CatSpriteManager> ().frames = Frames (name, 2);
		return cat;
	}

	static GameObject Body (string name, string tag, float x, float y, float width, float height, string clip) {
		var body = Box (name, tag, x, y, width, height);
		body.AddComponent<Rigidbody> ();
		body.AddComponent<AudioSource> ().clip = new AudioClip { name = clip };
		body.AddComponent<SpriteRenderer> ();
		return body;
	}

	static GameObject Box (string name, string tag, float x, float y, float width, float height) {
		var box = new GameObject (name) { tag = tag };
		box.transform.position = new Vector3 (x, y, 0);
		box.transform.localScale = new Vector3 (width, height, 1);
		box.AddComponent<Collider> ();
		return box;
	}

	// Blank placeholders in place of the art.
	static Sprite[] Frames (string name, int count) {
		var frames = new Sprite[count];
		for (var i = 0; i < count; i++) frames[i] = new Sprite { name = name + i };
		return frames;
	}
}
