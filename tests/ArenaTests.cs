using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests {

	// A level whose players are past their spawn immunity
	static void Level () {
		Play.Load ("Level1");
		Play.Run (1.1f);
	}

	static bool Dead (string player) {
		return Play.At (player).x == 100;
	}

	// The player goes into the other side's zone, then back to its own
	static void Capture (string player, string axis, float side) {
		Play.Put (player, 5.5f * side, 0);
		Host.SetAxis (axis, side);
		Play.Run (0.3f);
		Play.Put (player, -5.5f * side, 0);
		Host.SetAxis (axis, -side);
		Play.Run (0.3f);
		Host.SetAxis (axis, 0);
	}

	[Fact]
	public void ArenaIsBuiltScoresResetAndEnemiesSpawn () {
		BoardController.PlayerTwoScore = 2;
		Play.Load ("Level2");
		GameConstants.EnemySpawning = GameConstants.GameOver = true;
		Host.Frame ();
		Assert.Equal (48, Play.All ("Wall1(Clone)").Length);
		Assert.All (Play.All ("Wall2(Clone)"), corner => Assert.Equal (13, System.Math.Abs (corner.transform.position.x) + System.Math.Abs (corner.transform.position.y)));
		Assert.Equal (135, Play.All ("Tile1(Clone)").Length);
		Assert.Equal (0, BoardController.PlayerTwoScore);
		Assert.False (GameConstants.GameOver);
		Vector3 marker = Play.At ("EnemySpawnMarker(Clone)");
		Assert.Equal (11, System.Math.Abs (marker.x) + System.Math.Abs (marker.y));
		Play.Run (2);
		Assert.Equal (marker.x, Play.At ("Enemy(Clone)").x);
		Play.Run (3);
		Assert.Single (Play.All ("EnemySpawnMarker(Clone)"));
		Play.Run (2);
		Assert.Equal (2, Play.All ("Enemy(Clone)").Length);
	}

	[Fact]
	public void EnemyLifetimeFollowsTheLevel () {
		float[] lifetimes = { 100, 75, 50 };
		for (int level = 1; level <= 3; level++) {
			Play.Load ("Level" + level);
			GameConstants.EnemySpawning = true;
			Play.Until (() => Play.Find ("Enemy(Clone)") != null, 2.1f);
			Assert.Equal (lifetimes[level - 1], Play.Find ("Enemy(Clone)").GetComponent<Destroy> ().timer);
		}
	}

	[Fact]
	public void PlayersMoveAndAimWithTheirSticks () {
		Level ();
		Play.Put ("PlayerOne", -5, 3);
		Host.SetAxis ("Horizontal", 1);
		Play.Run (0.5f);
		Assert.Equal (-3.5f, Play.At ("PlayerOne").x, 0.05);
		Host.SetAxis ("BowHorizontal2", -1);
		Host.SetAxis ("BowVertical2", 1);
		Host.Frame ();
		Assert.Equal (135, Play.Find ("PlayerTwoBow").transform.eulerAngles.z, 0.001);
		Host.SetAxis ("BowHorizontal2", 0);
		Host.SetAxis ("BowVertical2", 0);
		Host.Frame ();
		Assert.Equal (135, Play.Find ("PlayerTwoBow").transform.eulerAngles.z, 0.001);
	}

	[Fact]
	public void WallsStopThePlayers () {
		Level ();
		Play.Put ("PlayerOne", 5, 3);
		Host.SetAxis ("Horizontal", 1);
		Host.SetAxis ("Vertical", 1);
		Play.Run (3);
		Assert.InRange (Play.At ("PlayerOne").x, 7, 7.25f);
		Assert.InRange (Play.At ("PlayerOne").y, 4, 4.25f);
		Play.Put ("PlayerTwo", -5, -3);
		Host.SetAxis ("Horizontal2", -1);
		Host.SetAxis ("Vertical2", -1);
		Play.Run (3);
		Assert.InRange (Play.At ("PlayerTwo").x, -7.25f, -7);
		Assert.InRange (Play.At ("PlayerTwo").y, -4.25f, -4);
	}

	[Fact]
	public void ShootingFiresAlongTheBowWithACooldown () {
		Level ();
		Play.Put ("PlayerOne", -5, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		GameObject arrow = Play.Find ("Arrow(Clone)");
		Assert.Equal (15, arrow.rigidbody2D.velocity.x, 0.001);
		Assert.Equal (0, arrow.rigidbody2D.velocity.y, 0.001);
		Assert.Single (Play.All ("ShootFX(Clone)"));
		Assert.Equal (1 / 60f, Play.Colour ("PlayerOneBow").a, 0.001);
		Play.Run (0.5f);
		Play.Tap (KeyCode.Joystick1Button5);
		Assert.Single (Play.All ("Arrow(Clone)"));
		Play.Run (0.5f);
		Assert.Equal (1, Play.Colour ("PlayerOneBow").a, 0.001);
		Play.Tap (KeyCode.Joystick1Button5);
		Assert.True (Play.Find ("Arrow(Clone)").transform.position.x < -4);
	}

	[Fact]
	public void ArrowsTrailBubblesEndAtWallsAndKillPlayers () {
		Level ();
		Play.Put ("PlayerOne", -5, 3);
		Play.Put ("PlayerTwo", -2, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		Play.Run (0.2f);
		Assert.True (Play.All ("Bubble(Clone)").Length > 5);
		Assert.Single (Play.All ("DeathParticle(Clone)"));
		Assert.True (Dead ("PlayerTwo"));
		Assert.Null (Play.Find ("Arrow(Clone)"));

		Play.Run (1);
		Play.Tap (KeyCode.Joystick1Button5);
		Play.Until (() => Play.Find ("Arrow(Clone)") == null, 1);
		Assert.True (Play.All ("Bubble(Clone)").Last ().transform.position.x > 7);
	}

	[Fact]
	public void BouncyArrowsReverseOnlyIntoTheWallAndEnd () {
		Level ();
		GameConstants.BouncyArrows = true;
		Play.Put ("PlayerOne", -5, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		GameObject arrow = Play.Find ("Arrow(Clone)");
		Play.Until (() => arrow.rigidbody2D.velocity.x < 0, 1);
		Play.Run (0.2f);
		Assert.True (arrow.rigidbody2D.velocity.x < 0);
		Play.Until (() => Play.Find ("Arrow(Clone)") == null, 0.8f);
		Assert.Equal (-15, arrow.rigidbody2D.velocity.x, 0.001);

		GameObject away = Play.Make ("Arrow", 7.8f, 0);
		away.rigidbody2D.velocity = new Vector2 (-15, 0);
		Play.Run (0.1f);
		Assert.Equal (-15, away.rigidbody2D.velocity.x);
	}

	[Fact]
	public void ArrowsDestroyEnemiesAndDropPowerUpsOnlyWithItems () {
		Level ();
		Play.Put ("PlayerOne", -5, 3);
		Play.Make ("Enemy", -3.5f, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		Play.Run (0.2f);
		Assert.Null (Play.Find ("Enemy(Clone)"));
		Assert.DoesNotContain (Host.Objects, o => o.name.StartsWith ("PowerUp"));

		GameConstants.Items = true;
		GameConstants.ItemsRarity = 2;
		for (int shot = 0; !Host.Objects.Any (o => o.name.StartsWith ("PowerUp")); shot++) {
			Assert.True (shot < 40);
			Play.Run (1);
			Play.Put ("PlayerOne", -5, 3);
			Play.Make ("Enemy", -3.5f, 3);
			Play.Tap (KeyCode.Joystick1Button5);
			Play.Run (0.2f);
			Assert.Null (Play.Find ("Enemy(Clone)"));
		}
	}

	[Fact]
	public void ShieldGivesAShortDimmedImmunityWithACooldown () {
		Level ();
		Color colour = Play.Colour ("PlayerOne");
		Play.Put ("PlayerOne", 0, 3);
		Play.Put ("PlayerTwo", 1.5f, 3);
		Host.Press (KeyCode.Joystick1Button4);
		Host.Press (KeyCode.Joystick2Button5);
		Play.Run (0.1f);
		Assert.False (Dead ("PlayerOne"));
		Assert.Equal (colour.b / 2, Play.Colour ("PlayerOne").b);
		Play.Run (0.2f);
		Assert.Equal (colour.b, Play.Colour ("PlayerOne").b);
		Host.Release (KeyCode.Joystick1Button4);
		Play.Run (2.5f);
		Play.Tap (KeyCode.Joystick1Button4);
		Assert.Equal (colour.b, Play.Colour ("PlayerOne").b);
		Play.Run (0.2f);
		Play.Tap (KeyCode.Joystick1Button4);
		Assert.Equal (colour.b / 2, Play.Colour ("PlayerOne").b);
	}

	[Fact]
	public void CapturingAFlagScores () {
		Level ();
		Play.Put ("PlayerOne", 5.5f, 0);
		Host.SetAxis ("Horizontal", 1);
		Play.Run (0.2f);
		Assert.Equal (100, Play.At ("Flag2").x);
		Assert.Equal (Play.At ("PlayerOne").x, Play.At ("Circle(Clone)").x);
		Assert.Single (Play.All ("FlagPickUpFX(Clone)"));
		float x = Play.At ("PlayerOne").x;
		Play.Run (0.25f);
		Assert.Equal (0.6f, Play.At ("PlayerOne").x - x, 0.005);

		Play.Put ("PlayerOne", -5.5f, 0);
		Host.SetAxis ("Horizontal", -1);
		Play.Run (0.2f);
		Assert.Equal (1, BoardController.PlayerOneScore);
		Assert.Equal ("1", Play.Text ("PlayerOneScore"));
		Assert.Equal (6.5f, Play.At ("Flag2").x);
		Assert.Null (Play.Find ("Circle(Clone)"));
		Assert.Single (Play.All ("FlagReturnFX(Clone)"));
	}

	[Fact]
	public void ACarrierThatDiesPutsTheFlagBack () {
		Level ();
		Play.Put ("PlayerTwo", -5.5f, 0);
		Host.SetAxis ("Horizontal2", -1);
		Play.Run (0.2f);
		Assert.Equal (100, Play.At ("Flag1").x);
		Host.SetAxis ("Horizontal2", 0);
		Play.Put ("PlayerOne", -7, 3);
		Play.Put ("PlayerTwo", -2, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		Play.Run (0.5f);
		Assert.True (Dead ("PlayerTwo"));
		Assert.Equal (-6.5f, Play.At ("Flag1").x);
		Assert.Null (Play.Find ("Circle(Clone)"));
	}

	[Fact]
	public void DeadPlayersRespawnOnTheirSideWithSpawnImmunity () {
		Level ();
		Color colour = Play.Colour ("PlayerTwo");
		Play.Put ("PlayerOne", -5, 3);
		Play.Put ("PlayerTwo", -2, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		Play.Run (0.2f);
		Assert.True (Dead ("PlayerTwo"));
		Assert.Single (Play.All ("DeathFX(Clone)"));
		Assert.Equal (5, Play.Find ("DeathParticle(Clone)").GetComponent<Renderer> ().sortingOrder);
		Play.Run (2);
		Assert.Equal (7, Play.At ("PlayerTwo").x);
		Assert.Contains (Play.At ("PlayerTwo").y, new[] { 2, 1.5f, 1, -1, -1.5f, -2 });
		Assert.Equal (colour.r / 2, Play.Colour ("PlayerTwo").r);

		Play.Put ("PlayerOne", 6.5f, 3);
		Play.Put ("PlayerTwo", 6.6f, 3);
		Play.Run (0.5f);
		Assert.True (Dead ("PlayerOne"));
		Assert.False (Dead ("PlayerTwo"));
		Play.Run (0.5f);
		Assert.Equal (colour.r, Play.Colour ("PlayerTwo").r);
		Play.Run (2.1f);
		Play.Put ("PlayerOne", 0, 3);
		Play.Put ("PlayerTwo", 0, 3);
		Host.Frame ();
		Assert.True (Dead ("PlayerOne") && Dead ("PlayerTwo"));
	}

	[Fact]
	public void PowerUpsShieldSpeedUpAndGiveTripleShots () {
		Level ();
		Color colour = Play.Colour ("PlayerOne");
		Play.Put ("PlayerOne", -5, 3);
		Play.Make ("PowerUp_Shield", -5, 3);
		Play.Make ("PowerUp_Speed", -5, 3);
		Host.Frame ();
		Assert.Equal (colour.g / 2, Play.Colour ("PlayerOne").g);
		Assert.Equal (2, Play.All ("PowerUpFX(Clone)").Length);
		Host.SetAxis ("Horizontal", 1);
		Play.Run (0.5f);
		Assert.Equal (-2.75f, Play.At ("PlayerOne").x, 0.05);
		Play.Put ("PlayerTwo", -1.5f, 3);
		Host.SetAxis ("Horizontal", 0);
		Play.Tap (KeyCode.Joystick2Button5);
		Play.Run (0.2f);
		Assert.False (Dead ("PlayerOne"));
		Play.Run (0.5f);
		Assert.Equal (colour.g, Play.Colour ("PlayerOne").g);
		Play.Put ("PlayerOne", -5, 3);
		Host.SetAxis ("Horizontal", 1);
		Play.Run (0.5f);
		Assert.Equal (-3.5f, Play.At ("PlayerOne").x, 0.05);
		Assert.Null (Play.Find ("PowerUp_Speed(Clone)"));

		Host.SetAxis ("Horizontal", 0);
		Play.Make ("PowerUp_Attack", Play.At ("PlayerOne").x, 3);
		Play.Run (0.5f);
		int[] volleys = new int[3];
		for (int i = 0; i < 3; i++) {
			Play.Tap (KeyCode.Joystick1Button5);
			volleys[i] = Play.All ("Arrow(Clone)").Count (a => a.transform.position.x > Play.At ("PlayerOne").x && a.transform.position.x < Play.At ("PlayerOne").x + 1);
			if (i == 0)
				Assert.Equal (new[] { 10f, 0, -10 }, Play.All ("Arrow(Clone)").Select (a => (float)System.Math.Round (a.transform.eulerAngles.z - 270)).OrderByDescending (z => z).Take (3).ToArray ());
			Play.Run (1);
		}
		Assert.Equal (new[] { 3, 3, 1 }, volleys);
	}

	[Fact]
	public void TheRoundEndsAtExactlyNumLives () {
		Level ();
		GameConstants.NumLives = 2;
		Capture ("PlayerTwo", "Horizontal2", -1);
		Assert.Equal (20, Play.At ("HUD").y);
		Capture ("PlayerTwo", "Horizontal2", -1);
		Assert.Equal (0, Play.At ("HUD").y);
		Assert.Equal ("Player 2 wins this round!!", Play.Text ("EndGameText"));
		Assert.True (GameConstants.GameOver);
		Host.SetAxis ("Horizontal", 1);
		float x = Play.At ("PlayerOne").x;
		Play.Run (0.5f);
		Assert.Equal (x, Play.At ("PlayerOne").x);
		Play.Tap (KeyCode.Joystick1Button7);
		Assert.Equal ("Credits", Host.Scene);

		Level ();
		GameConstants.NumLives = 1;
		Capture ("PlayerOne", "Horizontal", 1);
		Assert.Equal ("Player 1 wins this round!!", Play.Text ("EndGameText"));
	}

	[Fact]
	public void ButtonChordsLeaveTheRound () {
		Level ();
		Host.Press (KeyCode.Joystick2Button6);
		Host.Press (KeyCode.Joystick2Button7);
		Host.Press (KeyCode.Joystick2Button5);
		Play.Run (0.1f);
		Assert.Equal ("Credits", Host.Scene);
		Level ();
		Host.Press (KeyCode.Joystick1Button4);
		Host.Press (KeyCode.Joystick1Button6);
		Host.Press (KeyCode.Joystick1Button7);
		Play.Run (0.1f);
		Assert.Equal ("MainMenu", Host.Scene);
	}

	[Fact]
	public void EnemiesSpinDriftBounceAndKill () {
		Play.Load ("Level1");
		GameConstants.EnemySpawning = true;
		Play.Until (() => Play.Find ("Enemy(Clone)") != null, 2.1f);
		GameObject enemy = Play.Find ("Enemy(Clone)");
		Host.Frame ();
		float spin = enemy.GetComponent<EnemyController> ().spinSpeed;
		Assert.InRange (System.Math.Abs (spin), 200, 399);
		Assert.Equal (spin / 60, enemy.transform.eulerAngles.z, 0.001);
		Assert.InRange (enemy.rigidbody2D.velocity.x, 1, 2);
		Play.Put ("Enemy(Clone)", 0, 4);
		Play.Until (() => enemy.rigidbody2D.velocity.y < 0, 1);
		Play.Run (0.2f);
		Assert.True (enemy.rigidbody2D.velocity.y < 0);
		Play.Put ("Enemy(Clone)", Play.At ("PlayerOne").x, Play.At ("PlayerOne").y);
		Play.Run (0.1f);
		Assert.True (Dead ("PlayerOne"));
		Assert.Null (Play.Find ("Enemy(Clone)"));
	}

	[Fact]
	public void TracksAndSpawnMarkersPulseBetweenSixtyAndHundredPercent () {
		Play.Load ("Level1");
		GameConstants.EnemySpawning = true;
		float[] tracks = new float[90];
		float[] marker = new float[90];
		for (int i = 0; i < tracks.Length; i++) {
			Host.Frame ();
			GameObject track = Play.All ("Tracks(Clone)").Last ();
			Assert.Equal (Play.At ("PlayerTwo").y, track.transform.position.y);
			tracks[i] = track.GetComponent<SpriteRenderer> ().color.g;
			marker[i] = Play.Colour ("EnemySpawnMarker(Clone)").b;
		}
		Assert.Equal (0.6f, tracks.Min (), 0.05);
		Assert.Equal (1, tracks.Max ());
		Assert.Equal (0.6f, marker.Min (), 0.05);
		Assert.Equal (1, marker.Max ());
	}

	[Fact]
	public void BubblesShrinkAndEndWhileArrowsWithoutATimerStay () {
		Level ();
		Play.Put ("PlayerOne", -5, 3);
		Play.Tap (KeyCode.Joystick1Button5);
		GameObject bubble = Play.Find ("Bubble(Clone)");
		float scale = bubble.transform.localScale.x;
		Host.Frame ();
		Assert.Equal (scale - 1 / 60f, bubble.transform.localScale.x, 0.0001);
		Assert.Equal (scale - 1 / 60f, bubble.transform.localScale.y, 0.0001);
		Play.Run (0.25f);
		Assert.DoesNotContain (bubble, Host.Objects);
		Assert.Equal (0, Play.Find ("Arrow(Clone)").GetComponent<Destroy> ().timer);
	}
}
