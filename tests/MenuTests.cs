/*
 * Tests the menu scenes by driving them through Play and Host, one frame at a time, with axis and
 * button input, then checking cursor and arrow positions, spawned effect objects, sprite names,
 * GameConstants values and which scene is loaded. Each test starts with Play.Load, which resets
 * input and settings, so tests share no state. Button and axis names cover both controllers, and
 * the tests show either one can work the menus. Times are counted in frames at 60 per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Holds the axis for one frame and then zeroes it for one frame, so each call is one separate
	/// push; the menus act only once per push, so holding the axis would not repeat the move.
	/// </summary>
	static void Push (string axis, float value) {
		Host.SetAxis (axis, value);
		Host.Frame ();
		Host.SetAxis (axis, 0);
		Host.Frame ();
	}

	[Fact]
	public void MainMenuMovesTheCursorAndShootsIntoTheChosenScene () {
		Play.Load ("MainMenu");
		Push ("Vertical2", -1);
		// The 0.25 tolerance covers the cursor's bob, which rises up to 0.2 above its row. From
		// the top row at -2, one push down reaches -3.
		Assert.Equal (-3, Play.At ("Cursor").y, 0.25);
		Assert.Single (Play.All ("MenuSwitchFX(Clone)"));
		// Input to shoot is ignored during the first second after the menu loads.
		Play.Run (1);
		Play.Tap (KeyCode.Joystick2Button5);
		GameObject arrow = Play.Find ("Arrow(Clone)");
		Assert.Equal (15, arrow.rigidbody2D.velocity.x, 0.001);
		Assert.True (arrow.transform.position.x > -3);
		// Row -3 shoots toward Options; the scene changes half a second after the shot.
		Assert.Single (Play.All ("FlagReturnFX(Clone)"));
		Play.Run (0.5f);
		Assert.Equal ("Options", Host.Scene);
	}

	[Fact]
	public void MainMenuStopsAtItsEndsActsOncePerPushAndWaitsOneSecond () {
		Play.Load ("MainMenu");
		Push ("Vertical", 1);
		Assert.Equal (-2, Play.At ("Cursor").y, 0.25);
		// Only two frames have run, well inside the first second, so this press shoots nothing.
		Play.Tap (KeyCode.Joystick1Button0);
		Assert.Null (Play.Find ("Arrow(Clone)"));
		// Held down for 30 frames, the cursor still moves only one row.
		Host.SetAxis ("Vertical", -1);
		Play.Run (0.5f);
		Assert.Equal (-3, Play.At ("Cursor").y, 0.25);
		Host.SetAxis ("Vertical", 0);
		Host.Frame ();
		Push ("Vertical", -1);
		Push ("Vertical", -1);
		// The second push is at the bottom row, -4, so the cursor stays put.
		Assert.Equal (-4, Play.At ("Cursor").y, 0.25);
		// One effect for the held move and one for the move to -4; the blocked push spawns none.
		Assert.Equal (2, Play.All ("MenuSwitchFX(Clone)").Length);
		Play.Run (0.5f);
		Play.Tap (KeyCode.Joystick1Button0);
		// At the bottom row, the press quits half a second later, not at once.
		Assert.False (Host.Quit);
		Play.Run (0.5f);
		Assert.True (Host.Quit);
	}

	[Fact]
	public void HowToPlayShowsTheControlsAndStartsALevelAfterTwoSeconds () {
		Play.Load ("HowToPlay");
		Play.Run (1.9f);
		// At 114 frames, still short of two seconds, the press is ignored.
		Play.Tap (KeyCode.Joystick1Button0);
		Assert.Contains ("Right Bumper: Shoot", Play.Text ("HowToPlayText"));
		Assert.EndsWith ("Items:", Play.Text ("ItemsText"));
		Play.Run (0.1f);
		Assert.Equal ("HowToPlay", Host.Scene);
		// Holding the start button does nothing. Only after it is released does one of the three
		// levels load.
		Host.Press (KeyCode.Joystick2Button7);
		Play.Run (0.5f);
		Assert.Equal ("HowToPlay", Host.Scene);
		Host.Release (KeyCode.Joystick2Button7);
		Host.Frame ();
		Assert.Contains (Host.Scene, new[] { "Level1", "Level2", "Level3" });
	}

	[Fact]
	public void OptionsChangeEachRowAndStoreIt () {
		Play.Load ("Options");
		Host.Frame ();
		Push ("Horizontal", 1);
		// Lives start at 3 from Play.Load, so one push right gives 4.
		Assert.Equal (4, GameConstants.NumLives);
		Assert.Equal ("Sprites/Numbers/04", Play.SpriteName ("Lives"));
		Push ("Vertical", -1);
		Assert.Equal (-0.5f, Play.At ("ArrowLeft").y);
		Push ("Horizontal2", -1);
		// Pushing left on a toggle row still flips it.
		Assert.True (GameConstants.BouncyArrows);
		Push ("Vertical2", -1);
		Play.Tap (KeyCode.Joystick1Button0);
		Assert.True (GameConstants.EnemySpawning);
		Assert.Equal ("Sprites/Menu/Menu_SquareChecked", Play.SpriteName ("Enemies"));
		Push ("Vertical", -1);
		Push ("Horizontal", 1);
		Assert.Equal (-3.5f, Play.At ("ArrowRight").y);
		Assert.Equal (1, GameConstants.ItemsRarity);
		// Raising rarity from 0 to 1 also turns items on.
		Assert.True (GameConstants.Items);
		Play.Tap (KeyCode.Joystick1Button2);
		Assert.Equal ("MainMenu", Host.Scene);

		// Host.Load is used instead of Play.Load, which would reset GameConstants. The reloaded
		// sprites must show the stored values.
		Host.Load ("Options");
		Host.Frame ();
		Assert.Equal ("Sprites/Numbers/04", Play.SpriteName ("Lives"));
		Assert.Equal ("Sprites/Menu/Menu_SquareChecked", Play.SpriteName ("Bouncy"));
		Assert.Equal ("Sprites/Menu/Menu_Low", Play.SpriteName ("Rarity"));
	}

	[Fact]
	public void OptionsHoldLivesAndRarityWithinTheirBoundsOnceAPush () {
		Play.Load ("Options");
		Host.Frame ();
		// Held left for half a second, lives drop only once, from 3 to 2.
		Host.SetAxis ("Horizontal", -1);
		Play.Run (0.5f);
		// 2 is the lowest value, so this push changes nothing.
		Push ("Horizontal", -1);
		Assert.Equal (2, GameConstants.NumLives);
		for (int i = 0; i < 10; i++)
			Push ("Horizontal", 1);
		// 2 plus ten pushes would be 12, but the value stops at 11, which is shown as infinite.
		Assert.Equal (11, GameConstants.NumLives);
		Assert.Equal ("Sprites/Numbers/Inf", Play.SpriteName ("Lives"));
		Push ("Horizontal", -1);
		Assert.Equal ("Sprites/Numbers/10", Play.SpriteName ("Lives"));
		for (int i = 0; i < 5; i++)
			Push ("Vertical", -1);
		Assert.Equal (-3.5f, Play.At ("ArrowLeft").y);
		Push ("Horizontal", -1);
		// Rarity stays at its lowest value, 0.
		Assert.Equal (0, GameConstants.ItemsRarity);
		for (int i = 0; i < 3; i++)
			Push ("Horizontal", 1);
		// Three pushes from 0 stop at the highest value, 2.
		Assert.Equal (2, GameConstants.ItemsRarity);
		Assert.Equal ("Sprites/Menu/Menu_High", Play.SpriteName ("Rarity"));
		Push ("Horizontal", -1);
		Push ("Horizontal", -1);
		// Lowering rarity back to 0 turns items off.
		Assert.False (GameConstants.Items);
	}

	[Fact]
	public void CreditsGoToTheMainMenuAfterTwoSeconds () {
		Play.Load ("Credits");
		Play.Run (1.9f);
		// Before two seconds, a press on the second controller is ignored.
		Play.Tap (KeyCode.Joystick2Button0);
		Assert.Equal ("Credits", Host.Scene);
		Play.Run (0.1f);
		Play.Tap (KeyCode.Joystick1Button7);
		Assert.Equal ("MainMenu", Host.Scene);
	}

	[Fact]
	public void MusicResumesAcrossScenesUnlessItRestarts () {
		Play.Load ("MainMenu");
		Play.Run (1);
		float time = Play.Find ("Music").GetComponent<AudioSource> ().time;
		Play.Load ("HowToPlay");
		Play.Run (0.5f);
		// HowToPlay keeps the menu music playing from where it was. The 0.05 tolerance is about
		// three frames.
		Assert.Equal (time + 0.5f, Play.Find ("Music").GetComponent<AudioSource> ().time, 0.05);
		Play.Load ("Credits");
		Play.Run (0.5f);
		// Credits start their music again from zero.
		Assert.Equal (0.5f, Play.Find ("Music").GetComponent<AudioSource> ().time, 0.05);
		Play.Load ("Level1");
		Play.Run (1);
		time = Play.Find ("Music").GetComponent<AudioSource> ().time;
		// Moving between levels keeps the track playing.
		Play.Load ("Level3");
		Play.Run (0.5f);
		Assert.Equal (time + 0.5f, Play.Find ("Music").GetComponent<AudioSource> ().time, 0.05);
	}

	[Fact]
	public void CursorBobsAndOptionArrowsSway () {
		Play.Load ("Options");
		float[] xs = new float[120];
		// 120 frames is two seconds, enough for a full cycle of the sway or the bob.
		for (int i = 0; i < xs.Length; i++) {
			Host.Frame ();
			xs[i] = Play.At ("ArrowRight").x;
		}
		Assert.Equal (3.4f, xs.Min (), 0.05);
		Assert.Equal (3.6f, xs.Max (), 0.05);

		Play.Load ("MainMenu");
		float[] ys = new float[120];
		for (int i = 0; i < ys.Length; i++) {
			Host.Frame ();
			ys[i] = Play.At ("Cursor").y;
		}
		Assert.Equal (-2, ys.Min (), 0.05);
		// The cursor bobs upward from its row at -2, by at most 0.2.
		Assert.Equal (-1.8f, ys.Max (), 0.05);
	}
}
