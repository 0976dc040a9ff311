/*
 * Helpers drive a scene for the tests: Load resets all key and axis input and the GameConstants
 * settings before loading, Run, Until and Tap advance frames at 60 per second, and the rest read
 * or change named scene objects. Tests must run one at a time, because Host and GameConstants are
 * static and shared.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Loads a scene through example/'s scene table and drives it as a player would
static class Play {

	public static void Load (string scene) {
		// Releasing every key keeps a press from an earlier test from carrying into the new scene.
		foreach (KeyCode key in Enum.GetValues<KeyCode> ())
			Host.Release (key);
		foreach (string axis in new[] { "Horizontal", "Vertical", "Horizontal2", "Vertical2", "BowHorizontal", "BowVertical", "BowHorizontal2", "BowVertical2" })
			Host.SetAxis (axis, 0);
		// The defaults each test expects: 3 lives, every toggle off and rarity 0.
		GameConstants.NumLives = 3;
		GameConstants.EnemySpawning = GameConstants.BouncyArrows = GameConstants.Items = GameConstants.GameOver = false;
		GameConstants.ItemsRarity = 0;
		Scenes.Register ();
		Host.Load (scene);
	}

	public static void Run (float seconds) {
		// Seconds are rounded to whole frames: 1.9f gives 114 frames and 0.5f gives 30.
		for (int frame = 0; frame < Math.Round (seconds * 60); frame++)
			Host.Frame ();
	}

	// Runs frames until the condition holds, failing past the bound
	public static void Until (Func<bool> condition, float seconds) {
		// The condition is checked before each frame, so no frame runs if it already holds. With
		// seconds at 1, the assertion fails on the check after 60 frames.
		for (int frame = 0; !condition (); frame++) {
			Assert.True (frame < seconds * 60, "not within " + seconds + " s");
			Host.Frame ();
		}
	}

	public static void Tap (KeyCode key) {
		// A tap lasts two frames, one pressed and one released.
		Host.Press (key);
		Host.Frame ();
		Host.Release (key);
		Host.Frame ();
	}

	public static GameObject Find (string name) {
		// Returns null when no object has the name, so At, Put, Colour, SpriteName and Text then
		// throw.
		return Host.Objects.FirstOrDefault (o => o.name == name);
	}

	public static GameObject[] All (string name) {
		return Host.Objects.Where (o => o.name == name).ToArray ();
	}

	public static Vector3 At (string name) {
		return Find (name).transform.position;
	}

	public static void Put (string name, float x, float y) {
		Find (name).transform.position = new Vector3 (x, y, 0);
	}

	public static Color Colour (string name) {
		return Find (name).GetComponent<SpriteRenderer> ().color;
	}

	public static string SpriteName (string name) {
		return Find (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	public static string Text (string name) {
		return Find (name).GetComponent<GUIText> ().text;
	}

	public static GameObject Make (string prefab, float x, float y) {
		return (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/" + prefab), new Vector3 (x, y, 0), Quaternion.identity);
	}
}
