/*
 * Drives the real game scripts through the stub engine, one frame at a time, and checks the
 * results against the scene that Program lays out. Most facts begin with Play, which rebuilds the
 * levels and enters CatLady. They then press keys or move objects, run frames, and read positions,
 * velocities, Score, the HUD line or the loaded level index. Engine.objects, Input and Application
 * are static and carry over from one fact to the next, so each fact starts by loading a level,
 * which clears the objects.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: one class, so xunit runs these one at a time.
public class GameTests {
	/// <summary>
	/// Layout queues Title, but the LoadLevel call replaces Application.next before any frame runs.
	/// The single Frame therefore loads CatLady directly and runs Start on its scripts.
	/// </summary>
	static GameObject Play () {
		Program.Layout ();
		Application.LoadLevel ("CatLady");
		Engine.Frame ();
		return GameObject.FindGameObjectWithTag ("Playa");
	}

	static void Run (int frames) { for (var i = 0; i < frames; i++) Engine.Frame (); }

	/// <summary>
	/// Physics runs before Update within a frame. So just after this one frame, a velocity set by
	/// the key press is still exactly what Update set.
	/// </summary>
	static void Press (string key) { Input.Press (key); Run (1); }

	/// <summary>
	/// Find gives null for an unknown name, so this throws rather than returning null.
	/// </summary>
	static Transform Find (string name) { return Engine.objects.Find (o => o.name == name).transform; }

	[Fact]
	public void SpaceStartsAndROnGameOverRestarts () {
		Program.Layout ();
		Run (1);
		Press ("space");
		Run (1);
		// Index 1 is CatLady in the order Layout registers levels.
		Assert.Equal (1, Application.loadedLevel);
		Application.LoadLevel ("GameOver");
		Run (1);
		Press ("r");
		Run (1);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void SheRunsRightAndJumpsTwiceBeforeLanding () {
		var lady = Play ();
		var player = lady.GetComponent<Player2> ();
		var body = lady.GetComponent<Rigidbody> ();
		Run (10);
		// With movementSpeed 10 from Program, ten frames of 0.02 s each move her 10 × 0.02 × 10 =
		// 2 units from x 0.
		Assert.Equal (10 * 0.02f * player.movementSpeed, lady.transform.position.x, 3);
		Assert.Equal (lady.transform.position + new Vector3 (0, 0, -10), Camera.main.transform.position);
		Assert.Equal (lady.transform.position.x + player.spawnLead, player.Spawn.position.x);
		// The first two presses each set jumpVel. The third, still in the air, must not.
		foreach (var jumps in new[] { true, true, false }) {
			Press ("space");
			Assert.Equal (jumps, body.velocity.y == player.jumpVel);
			Run (5);
		}
		// 150 frames is 3 s, enough to fall back to the floor, whose top is at y 0.
		Run (150);
		Press ("space");
		Assert.Equal (player.jumpVel, body.velocity.y);
		// one jump, then a landing, still leaves her double jump
		Run (150);
		Press ("space");
		Run (5);
		Press ("space");
		Assert.Equal (player.jumpVel, body.velocity.y);
	}

	[Fact]
	public void ACatThatTouchesHerIsHeld () {
		var lady = Play ();
		// The cat is expected to appear 2 units ahead of her. Instantiate appends to
		// Engine.objects, so the new cat is the last object.
		CatSpawner.Instance.spawnLocation.position = lady.transform.position + new Vector3 (2, 0, 0);
		CatSpawner.Instance.spawnCat ();
		var cat = Engine.objects[Engine.objects.Count - 1];
		Run (20);
		Assert.Equal (10, Score.instance.score);
		Assert.Equal (2, Score.instance.numberOfCats);
		Assert.Same (lady.transform, cat.transform.parent);
		Assert.False (cat.GetComponent<Cat> ().enabled);
		Assert.True (cat.GetComponent<AudioSource> ().isPlaying);
		// An unchanged offset over five frames shows the caught cat moves with her as a child.
		var offset = cat.transform.position.x - lady.transform.position.x;
		Run (5);
		Assert.Equal (offset, cat.transform.position.x - lady.transform.position.x, 3);
	}

	[Fact]
	public void CatsFleeWhiteBelowThreeAndChaseRedFromThree () {
		Play ();
		CatSpawner.Instance.spawnCat ();
		var cat = Engine.objects[Engine.objects.Count - 1];
		var speed = cat.GetComponent<Cat> ().movementSpeed;
		Score.instance.numberOfCats = 2;
		Run (2);
		// The cat spawns at x 30, ahead of her, so a positive x velocity takes it away from her
		// and a negative one toward her.
		Assert.Equal (speed, cat.GetComponent<Rigidbody> ().velocity.x);
		Assert.Equal (Color.white, cat.GetComponent<SpriteRenderer> ().color);
		Score.instance.numberOfCats = 3;
		Run (1);
		Assert.Equal (-speed, cat.GetComponent<Rigidbody> ().velocity.x);
		Assert.Equal (Color.red, cat.GetComponent<SpriteRenderer> ().color);
	}

	/// <summary>
	/// Counts the frames until Engine.objects grows. It stops at 200, so a spawner that never
	/// spawns gives 200.
	/// </summary>
	static int FramesToSpawn () {
		var frames = 0;
		for (var count = Engine.objects.Count; Engine.objects.Count == count && frames < 200; frames++) Engine.Frame ();
		return frames;
	}

	[Fact]
	public void TheSpawnerPutsACatAtTheSpawnPointEachInterval () {
		Play ();
		var spawner = CatSpawner.Instance;
		// 100 frames is 2 s at 0.02 s per frame. With score 80, the check at 411 expects about 0.5
		// s.
		Assert.InRange (FramesToSpawn (), 100, 102);
		var cat = Engine.objects[Engine.objects.Count - 1];
		Assert.Contains (spawner.catTypes, type => type.name == cat.name);
		Assert.Equal (spawner.spawnLocation.position, cat.transform.position);
		Score.instance.score = 80;
		Assert.InRange (FramesToSpawn (), 25, 27);
		spawner.Die ();
		Assert.Equal (200, FramesToSpawn ());
	}

	[Fact]
	public void TheObstacleDropsOneHeldCat () {
		var lady = Play ();
		var held = lady.transform.GetComponentsInChildren<Cat> ()[0].transform;
		Score.instance.numberOfCats = 2;
		// At 0.2 units per frame, 20 frames carry her past x 2.
		GameObject.FindGameObjectWithTag ("Finish").transform.position = new Vector3 (2, 0, 0);
		Run (20);
		Assert.Null (held.parent);
		Assert.Equal (1, Score.instance.numberOfCats);
		Assert.True (lady.GetComponent<AudioSource> ().isPlaying);
		var y = held.position.y;
		Run (1);
		Assert.True (held.position.y < y);
		// with none held it drops none, and throws nothing into the engine's log
		var log = new System.IO.StringWriter ();
		System.Console.SetOut (log);
		GameObject.FindGameObjectWithTag ("Finish").transform.position = lady.transform.position + new Vector3 (2, 0, 0);
		Run (20);
		Assert.Equal (1, Score.instance.numberOfCats);
		Assert.DoesNotContain ("Exception", log.ToString ());
	}

	[Fact]
	public void PlatformsLetHerThroughFromBelowAndBounceHer () {
		var lady = Play ();
		var body = lady.GetComponent<Rigidbody> ();
		var platform = GameObject.FindGameObjectWithTag ("platform");
		platform.transform.position = new Vector3 (0, 10, 0);
		Run (1);
		Assert.False (platform.GetComponent<Collider> ().enabled);
		lady.transform.position = new Vector3 (0, 20, 0);
		Run (1);
		Assert.True (platform.GetComponent<Collider> ().enabled);
		lady.transform.position = new Vector3 (0, 1, 0);
		platform.transform.position = new Vector3 (5, 1, 0);
		// Runs until her vertical velocity turns upward, giving up after 50 frames. It expects a
		// bounce of half jumpVel.
		for (var i = 0; i < 50 && body.velocity.y <= 0; i++) Engine.Frame ();
		Assert.Equal (lady.GetComponent<Player2> ().jumpVel / 2, body.velocity.y);
	}

	[Fact]
	public void EndLevelPutsHerBackAtTheStart () {
		var lady = Play ();
		lady.transform.position = new Vector3 (200, 1, 0);
		Find ("EndLevel").position = new Vector3 (202, 1, 0);
		Run (10);
		// LevelStart is at x 0, so she must end between 0 and 2.
		Assert.InRange (lady.transform.position.x, Find ("LevelStart").position.x, 2);
	}

	[Fact]
	public void TheHudShowsMoodByCountAndTheCountEndsTheGame () {
		Play ();
		Score.instance.numberOfCats = 2;
		Run (1);
		// The HUD line is each TextField text from this frame's OnGUI calls, joined with " | ".
		Assert.Equal ("0 | Lonely | Cat Count:   | 2", Engine.hud);
		Score.instance.numberOfCats = 3;
		Run (1);
		Assert.Equal ("0 | Just Right | Cat Count:  | 3", Engine.hud);
		Score.instance.numberOfCats = 5;
		Run (1);
		Assert.Equal ("0 | Overstimulated | Cat Count:  | 5", Engine.hud);
		var score = Score.instance;
		Press ("r");
		Run (1);
		Assert.NotSame (score, Score.instance);
		// A count of 6 and a count of 0 must each bring in level 2, GameOver, within two frames.
		foreach (var count in new[] { 6, 0 }) {
			Play ();
			Score.instance.numberOfCats = count;
			Run (2);
			Assert.Equal (2, Application.loadedLevel);
		}
	}

	[Fact]
	public void SpritesAdvanceEveryFourFramesForACatAndElevenForHer () {
		var lady = Play ();
		var cat = lady.transform.GetComponentsInChildren<CatSpriteManager> ()[0];
		var her = lady.GetComponent<PlayerSpriteManager> ();
		var catSprite = cat.GetComponent<SpriteRenderer> ();
		var herSprite = lady.GetComponent<SpriteRenderer> ();
		// Counting Play's frame as the first, the cat's sprite first appears on frame 4 and
		// changes again on frame 8. Hers also appears on frame 4, then moves through frames[2] on
		// frame 15 to frames[0] on frame 26.
		Run (2);
		Assert.Null (catSprite.sprite);
		Run (1);
		Assert.Same (cat.frames[1], catSprite.sprite);
		Run (4);
		Assert.Same (cat.frames[0], catSprite.sprite);
		Run (2);
		Assert.Null (herSprite.sprite);
		Run (1);
		Assert.Same (her.frames[1], herSprite.sprite);
		Run (22);
		Assert.Same (her.frames[0], herSprite.sprite);
	}
}
