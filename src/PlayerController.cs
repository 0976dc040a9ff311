/*
 * Base behaviour for a player. It loads its prefabs and sounds, tints the sprite from r, g and b,
 * and runs a per-frame loop whose steps subclasses fill in through the virtual Movement,
 * SetBowAngle, Shoot, Spawn, Shield and DropFlag. While the game runs and the player is alive, it
 * refreshes four wall-contact flags, moves, aims, shields and leaves tracks whose shade rises and
 * falls over time. After game over it only waits for button 7 to be pressed and released before
 * loading Credits. Die parks the player off the board, schedules Spawn by name and drops a carried
 * flag.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public GameObject bow;
	public GUIText score;

	public float r;
	public float g;
	public float b;

	/// <summary>
	/// Set every frame by CheckColliders: true when a wall collider is found at either of the two
	/// probe points on that side.
	/// </summary>
	public bool rightCheck;
	public bool leftCheck;
	public bool upCheck;
	public bool downCheck;

	protected float speed = 3.0f;
	protected float arrowSpeed = 15.0f;
	protected float arrowDistanceMult = 0.5f;
	
	protected float shootingCooldown = 1.0f;
	protected float controllerAxisThreshold = 0.1f;
	/// <summary>
	/// RenderImmunity divides the colour by this when immunity starts and multiplies it when
	/// immunity ends. With 2, a channel at 0.8 goes to 0.4 and back to 0.8, so calls must come in
	/// pairs.
	/// </summary>
	protected float immunityColorMult = 2;
	protected float respawnTime = 2.0f;
	protected float shieldCooldown = 3.0f;
	protected float shieldTimer = 0.2f;

	/// <summary>
	/// LowerSpeed divides speed by this, so 3.0 becomes 2.0.
	/// </summary>
	protected float speedMultiplier = 1.5f;

	/// <summary>
	/// With 0.1, the probe points sit 0.3 out along the checked axis and 0.23 to either side across
	/// it.
	/// </summary>
	protected float raycastOffset = 0.1f;
	protected float distanceCheck = 0.1f;

	protected Object arrow;
	protected Object circle;
	protected Object tracks;
	protected Object bubbleDeath;

	protected GameObject clone;

	protected Object shootFX;
	protected Object flagPickUpFX;
	protected Object flagReturnFX;
	protected Object powerUpFX;
	protected Object deathFX;
	
	protected bool canShoot = true;
	protected bool canShield = true;
	protected float bowAngle;
	protected float tripleShot;
	protected bool hasFlag;
	/// <summary>
	/// There are three separate immunity flags, and Die does nothing while any of them is set. Each
	/// one is cleared by its own Remove method.
	/// </summary>
	protected bool isImmune;
	protected bool spawnImmunity;
	protected bool isDead;
	protected bool powerUpImmunity;
	/// <summary>
	/// tracksColor swings between minGradient and 1; LeaveTracks multiplies each new track's colour
	/// by it.
	/// </summary>
	private bool goingDown = true;
	private float minGradient = 0.6f;
	private float tracksColor = 1;
	
	/// <summary>
	/// Set by a button 7 press after game over, so Credits loads only on a later release.
	/// </summary>
	private bool goingToCredit; 

	protected virtual void Start () {
		arrow = Resources.Load ("Prefabs/Arrow");
		circle = Resources.Load ("Prefabs/Circle");
		tracks = Resources.Load ("Prefabs/Tracks");
		bubbleDeath = Resources.Load ("Prefabs/DeathParticle");

		shootFX = Resources.Load ("Prefabs/Sounds/ShootFX");
		flagPickUpFX = Resources.Load ("Prefabs/Sounds/FlagPickUpFX");
		flagReturnFX = Resources.Load ("Prefabs/Sounds/FlagReturnFX");
		powerUpFX = Resources.Load ("Prefabs/Sounds/PowerUpFX");
		deathFX = Resources.Load ("Prefabs/Sounds/DeathFX");

		GetComponent<SpriteRenderer> ().color = new Color (r, g, b);
		score.text = "0";
		// Spawn is virtual and empty here, so a subclass decides where the player first appears.
		Spawn ();
	}

	protected virtual void Update () {
		if (!GameConstants.GameOver) {
			if (!isDead) {
				CheckColliders ();
				Movement ();
				SetBowAngle ();
				Shield ();
				LeaveTracks ();
			}
			// Shoot and the gradient run whether or not the player is dead.
			Shoot ();
			CalculateTracksGradient ();
		} else {
			GoingToCredits();
			GoToCredits();
		}
		
		// Runs in every state, including after game over.
		ResetGame ();
	}

	protected virtual void Movement() {}

	protected virtual void SetBowAngle() {}

	protected virtual void Shoot() {}

	protected virtual void Spawn() {}

	protected virtual void Shield() {}

	protected virtual void DropFlag() {}

	// Timer for shooting
	protected void AllowShooting ()
	{
		canShoot = true;
	}

	protected void CheckColliders() {
		// A hit on either of a side's two points sets that side's flag. The points are (+0.3,
		// ±0.23) for right, (-0.3, ±0.23) for left, (±0.23, +0.3) for up and (±0.23, -0.3) for
		// down.
		RaycastHit2D collider = Physics2D.Raycast (transform.position + 
			new Vector3 (3 * raycastOffset, 2.3f * raycastOffset, 0),
			new Vector2 (0, 0), distanceCheck,
			GameConstants.WallLayerMask);
		RaycastHit2D collider2 = Physics2D.Raycast (transform.position + 
			new Vector3 (3 * raycastOffset, -2.3f * raycastOffset, 0),
			new Vector2 (0, 0), distanceCheck,
			GameConstants.WallLayerMask);
		if (collider.collider != null || collider2.collider != null) {
			rightCheck = true;
		}
		else {
			rightCheck = false;
		}

		collider = Physics2D.Raycast (transform.position + 
		                             new Vector3 (-3 * raycastOffset, 2.3f * raycastOffset, 0),
		                             new Vector2 (0, 0), distanceCheck,
		                             GameConstants.WallLayerMask);
		collider2 = Physics2D.Raycast (transform.position + 
		                              new Vector3 (-3 * raycastOffset, -2.3f * raycastOffset, 0),
		                              new Vector2 (0, 0), distanceCheck,
		                              GameConstants.WallLayerMask);
		if (collider.collider != null || collider2.collider != null) {
			leftCheck = true;
		}
		else {
			leftCheck = false;
		}

		collider = Physics2D.Raycast (transform.position + 
		                              new Vector3 (-2.3f * raycastOffset, 3 * raycastOffset, 0),
		                              new Vector2 (0, 0), distanceCheck,
		                              GameConstants.WallLayerMask);
		collider2 = Physics2D.Raycast (transform.position + 
		                               new Vector3 (2.3f * raycastOffset, 3 * raycastOffset, 0),
		                               new Vector2 (0, 0), distanceCheck,
		                               GameConstants.WallLayerMask);
		if (collider.collider != null || collider2.collider != null) {
			upCheck = true;
		}
		else {
			upCheck = false;
		}

	
		collider = Physics2D.Raycast (transform.position + 
		                              new Vector3 (-2.3f * raycastOffset, -3 * raycastOffset, 0),
		                              new Vector2 (0, 0), distanceCheck,
		                              GameConstants.WallLayerMask);
		collider2 = Physics2D.Raycast (transform.position + 
		                               new Vector3 (2.3f * raycastOffset, -3 * raycastOffset, 0),
		                               new Vector2 (0, 0), distanceCheck,
		                               GameConstants.WallLayerMask);
		if (collider.collider != null || collider2.collider != null) {
			downCheck = true;
		}
		else {
			downCheck = false;
		}
	}

	protected void RemoveSpawnImmunity() {
		spawnImmunity = false;
		RenderImmunity (false);
	}

	protected void RemoveImmunity() {
		isImmune = false;
		RenderImmunity (false);
	}

	protected void RemovePowerUpImmunity() {
		powerUpImmunity = false;
		RenderImmunity (false);
	}

	/// <summary>
	/// true darkens the current colour and false brightens it. The base colour is not stored, so
	/// the result depends on the calls being paired.
	/// </summary>
	protected void RenderImmunity(bool immune) {
		Color color = GetComponent<SpriteRenderer> ().color;

		if (immune) {
			color.r = color.r / immunityColorMult;
			color.g = color.g / immunityColorMult;
			color.b = color.b / immunityColorMult;
		} else {
			color.r = color.r * immunityColorMult;
			color.g = color.g * immunityColorMult;
			color.b = color.b * immunityColorMult;
		}

		GetComponent<SpriteRenderer> ().color = color;
	}

	protected void AllowShield() {
		canShield = true;
	}

	/// <summary>
	/// Falls by deltaTime down to 0.6, then rises back to 1, clamped at 0 and 1. Starting from 1 it
	/// reaches 0.6 after about 0.4 seconds. The exact == 1 test works only because of the clamp
	/// just above it.
	/// </summary>
	private void CalculateTracksGradient() {
		if (goingDown) {
			tracksColor -= Time.deltaTime;
			if (tracksColor < 0)
				tracksColor = 0;
			if (tracksColor <= minGradient)
				goingDown = !goingDown;
		} else {
			tracksColor += Time.deltaTime;
			if (tracksColor > 1)
				tracksColor = 1;
			if (tracksColor == 1)
				goingDown = !goingDown;
		}
	}

	private void GoingToCredits() {
		if (Input.GetKeyDown (KeyCode.Joystick1Button7) || Input.GetKeyDown (KeyCode.Joystick2Button7))
			goingToCredit = true;
	}

	private void GoToCredits() {
		if (goingToCredit) {
			if (Input.GetKeyUp (KeyCode.Joystick1Button7) || Input.GetKeyUp (KeyCode.Joystick2Button7)) 
				Application.LoadLevel ("Credits");
		}
	}

	private void ResetGame() {
		// && binds tighter than ||, so each line is one pad's full combination. Buttons 5, 6 and 7
		// load Credits; buttons 4, 6 and 7 load MainMenu.
		if (Input.GetKey (KeyCode.Joystick1Button6) && Input.GetKey (KeyCode.Joystick1Button7) && Input.GetKey (KeyCode.Joystick1Button5) ||
		    Input.GetKey (KeyCode.Joystick2Button6) && Input.GetKey (KeyCode.Joystick2Button7) && Input.GetKey (KeyCode.Joystick2Button5))
			Application.LoadLevel ("Credits");
		
		if (Input.GetKey (KeyCode.Joystick1Button4) && Input.GetKey (KeyCode.Joystick1Button6) && Input.GetKey (KeyCode.Joystick1Button7) ||
		    Input.GetKey (KeyCode.Joystick2Button6) && Input.GetKey (KeyCode.Joystick2Button7) && Input.GetKey (KeyCode.Joystick2Button4))
			Application.LoadLevel ("MainMenu");
	}

	protected void LeaveTracks() {
		// One track is spawned every living frame at the player's position, with its prefab colour
		// scaled by tracksColor.
		clone = Instantiate (tracks, transform.position, Quaternion.identity) as GameObject;
		Color color = clone.GetComponent<SpriteRenderer> ().color;
		color = new Color (color.r * tracksColor, color.g * tracksColor, color.b * tracksColor);
		clone.GetComponent<SpriteRenderer> ().color = color;
	}

	protected void LowerSpeed() {
		speed /= speedMultiplier;
	}

	public void Die() {
		// Does nothing if the player is already dead or has any immunity.
		if (!isDead && !isImmune && !spawnImmunity && !powerUpImmunity) {
			isDead = true;
			Instantiate(bubbleDeath, transform.position, Quaternion.identity);
			Instantiate (deathFX, BoardController.CamPos, Quaternion.identity);
			// The player is moved far away rather than destroyed. Nothing here clears isDead, so
			// the Spawn called after respawnTime has to do it.
			transform.position = new Vector3 (100, 100, 0);
			Invoke ("Spawn", respawnTime);
			
			if (hasFlag) {
				DropFlag();
			}
		}
	}
}
