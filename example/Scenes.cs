using UnityEngine;

/// <summary>
/// The engine's part: the prefabs and blank sprites that the scripts load, and each scene laid out
/// with just the objects that the scripts use.
/// </summary>
public static class Scenes {

	public static void Register () {
		RegisterPrefabs ();

		// Blank placeholders, named by their path
		string[] sprites = { "Numbers/02", "Numbers/03", "Numbers/04", "Numbers/05", "Numbers/06", "Numbers/07", "Numbers/08",
			"Numbers/09", "Numbers/10", "Numbers/Inf", "Menu/Menu_SquareChecked", "Menu/Menu_SquareEmpty", "Menu/Menu_None",
			"Menu/Menu_Low", "Menu/Menu_High" };
		foreach (string sprite in sprites)
			Host.AddResource ("Sprites/" + sprite, new Sprite { name = "Sprites/" + sprite });

		Host.AddScene ("MainMenu", MainMenu);
		Host.AddScene ("HowToPlay", HowToPlay);
		Host.AddScene ("Options", Options);
		Host.AddScene ("Credits", Credits);
		Host.AddScene ("Level1", () => Level (1));
		Host.AddScene ("Level2", () => Level (2));
		Host.AddScene ("Level3", () => Level (3));
	}

	static void RegisterPrefabs () {
		GameObject arrow = Prefab ("Arrow", "Arrow");
		arrow.AddComponent<SpriteRenderer> ();
		arrow.AddComponent<Rigidbody2D> ();
		arrow.AddComponent<Collider2D> ().size = new Vector2 (0.2f, 0.2f);
		arrow.AddComponent<ArrowController> ();
		arrow.AddComponent<Destroy> ();

		// The smallest bubble, 0.3, is gone before it shrinks to 0
		GameObject bubble = Prefab ("Bubble", "Untagged");
		bubble.AddComponent<SpriteRenderer> ();
		bubble.AddComponent<Shrink> ().shrinkMultiplier = 1;
		bubble.AddComponent<Destroy> ().timer = 0.25f;

		GameObject tracks = Prefab ("Tracks", "Untagged");
		tracks.AddComponent<SpriteRenderer> ();
		tracks.AddComponent<Destroy> ().timer = 0.5f;

		GameObject enemy = Prefab ("Enemy", "Enemy");
		enemy.AddComponent<SpriteRenderer> ();
		enemy.AddComponent<Rigidbody2D> ();
		enemy.AddComponent<Collider2D> ().size = new Vector2 (0.5f, 0.5f);
		enemy.AddComponent<EnemyController> ();
		enemy.AddComponent<Destroy> ();

		// The marker lasts the 2 s until its enemy comes
		GameObject marker = Prefab ("EnemySpawnMarker", "Untagged");
		marker.AddComponent<SpriteRenderer> ();
		marker.AddComponent<EnemyMarkerGradient> ();
		marker.AddComponent<Destroy> ().timer = 2;

		foreach (string name in new[] { "PowerUp_Shield", "PowerUp_Speed", "PowerUp_Attack" }) {
			GameObject powerUp = Prefab (name, name);
			powerUp.AddComponent<SpriteRenderer> ();
			powerUp.AddComponent<Collider2D> ().size = new Vector2 (0.5f, 0.5f);
		}

		Prefab ("Circle", "Circle").AddComponent<SpriteRenderer> ();

		GameObject death = Prefab ("DeathParticle", "Untagged");
		death.AddComponent<ParticleSystem> ();
		death.AddComponent<Renderer> ();
		death.AddComponent<ExplosionController> ();
		death.AddComponent<Destroy> ().timer = 1;

		foreach (string name in new[] { "Wall1", "Wall2", "Tile1" })
			Prefab (name, "Untagged").AddComponent<SpriteRenderer> ();

		foreach (string name in new[] { "ShootFX", "FlagPickUpFX", "FlagReturnFX", "PowerUpFX", "DeathFX", "MenuSwitchFX" }) {
			GameObject sound = Prefab ("Sounds/" + name, "Untagged");
			sound.AddComponent<AudioSource> ();
			sound.AddComponent<Destroy> ().timer = 1;
		}
	}

	static GameObject Prefab (string name, string tag) {
		GameObject prefab = new GameObject (name.Substring (name.LastIndexOf ('/') + 1));
		prefab.tag = tag;
		Host.AddResource ("Prefabs/" + name, prefab);
		return prefab;
	}

	static GameObject Thing (string name, string tag, float x, float y) {
		GameObject thing = new GameObject (name);
		thing.tag = tag;
		thing.transform.position = new Vector3 (x, y, 0);
		return thing;
	}

	static GameObject Music () {
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		return music;
	}

	static void MainMenu () {
		GameObject cursor = Thing ("Cursor", "Untagged", -3, -2);
		cursor.AddComponent<SpriteRenderer> ();
		Bouncing bouncing = cursor.AddComponent<Bouncing> ();
		bouncing.height = 0.2f;
		bouncing.speed = 0.5f;
		new GameObject ("MainMenu").AddComponent<MainMenuController> ().cursor = cursor;
		Music ().AddComponent<InfiniteMenuMusic> ();
	}

	static void HowToPlay () {
		HowToPlayController controller = new GameObject ("HowToPlay").AddComponent<HowToPlayController> ();
		controller.howToPlay = new GameObject ("HowToPlayText").AddComponent<GUIText> ();
		controller.itemsText = new GameObject ("ItemsText").AddComponent<GUIText> ();
		Music ().AddComponent<InfiniteMenuMusic> ();
	}

	static void Options () {
		OptionsController options = new GameObject ("Options").AddComponent<OptionsController> ();
		options.lives = Thing ("Lives", "Untagged", 2, 1);
		options.bouncy = Thing ("Bouncy", "Untagged", 2, -0.5f);
		options.enemies = Thing ("Enemies", "Untagged", 2, -2);
		options.rarity = Thing ("Rarity", "Untagged", 2, -3.5f);
		foreach (GameObject row in new[] { options.lives, options.bouncy, options.enemies, options.rarity })
			row.AddComponent<SpriteRenderer> ();
		options.arrowRight = Thing ("ArrowRight", "Untagged", 3.5f, 1);
		options.arrowLeft = Thing ("ArrowLeft", "Untagged", 0.5f, 1);
		foreach (GameObject arrow in new[] { options.arrowRight, options.arrowLeft }) {
			arrow.AddComponent<SpriteRenderer> ();
			Wiggle wiggle = arrow.AddComponent<Wiggle> ();
			wiggle.distance = 0.1f;
			wiggle.speed = 0.5f;
			wiggle.goingRight = arrow == options.arrowRight;
		}
		Music ().AddComponent<InfiniteMenuMusic> ();
	}

	static void Credits () {
		new GameObject ("Credits").AddComponent<CreditsController> ();
		Music ().AddComponent<InfiniteMenuMusic> ().restart = 1;
	}

	static void Level (int level) {
		new GameObject ("Board").AddComponent<BoardController> ().level = level;
		Player (Thing ("PlayerOne", "Player", -7, 0).AddComponent<PlayerOneController> (), 0.2f, 0.6f, 1);
		Player (Thing ("PlayerTwo", "Player", 7, 0).AddComponent<PlayerTwoController> (), 1, 0.4f, 0.2f);
		Thing ("Flag1", "Flag1", -6.5f, 0);
		Thing ("Flag2", "Flag2", 6.5f, 0);
		Thing ("Zone1", "Zone1", -6.5f, 0).AddComponent<Collider2D> ();
		Thing ("Zone2", "Zone2", 6.5f, 0).AddComponent<Collider2D> ();

		// The wall edges that the arrows, enemies and the players' probes meet
		Wall ("RightWall", 8, 0, 1, 11);
		Wall ("LeftWall", -8, 0, 1, 11);
		Wall ("UpWall", 0, 5, 17, 1);
		Wall ("DownWall", 0, -5, 17, 1);

		// The HUD waits out of view
		GameObject hud = Thing ("HUD", "HUD", 0, 20);
		GameObject text = Thing ("EndGameText", "EndGameText", 0, 20);
		text.AddComponent<GUIText> ();
		text.transform.parent = hud.transform;
		Music ().AddComponent<InfiniteMusic> ();
	}

	static void Player (PlayerController player, float r, float g, float b) {
		player.gameObject.AddComponent<SpriteRenderer> ();
		player.gameObject.AddComponent<Collider2D> ().size = new Vector2 (0.4f, 0.4f);
		player.r = r;
		player.g = g;
		player.b = b;
		player.bow = Thing (player.gameObject.name + "Bow", "Untagged", player.transform.position.x, 0);
		player.bow.AddComponent<SpriteRenderer> ();
		player.bow.transform.parent = player.transform;
		player.score = Thing (player.gameObject.name + "Score", "Untagged", player.transform.position.x, 4.5f).AddComponent<GUIText> ();
	}

	static void Wall (string tag, float x, float y, float width, float height) {
		GameObject wall = Thing (tag, tag, x, y);
		wall.layer = 8;
		wall.AddComponent<Collider2D> ().size = new Vector2 (width, height);
	}
}
