/*
 * Runs an options menu with four rows: lives, bouncy arrows, enemy spawning and item rarity. Start
 * reads the current values from GameConstants and draws each one through its Modify method. Update
 * then reads the axes and buttons of two pads. Vertical input moves the selected row and its arrow
 * pair, while horizontal input (or button 0 on the two toggle rows) changes that row's value. Each
 * Modify method swaps the row's sprite and writes the value back to GameConstants straight away.
 * canMove and canChange act as latches, so each step needs the stick to come back near centre
 * before the next one.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour {

	public GameObject lives;
	public GameObject bouncy;
	public GameObject enemies;
	public GameObject rarity;

	public GameObject arrowRight;
	public GameObject arrowLeft;

	/// <summary>
	/// Played at BoardController.CamPos: menuSwitchFX when the selected row changes and
	/// flagReturnFX when a value changes.
	/// </summary>
	private Object menuSwitchFX;
	private Object flagReturnFX;

	/// <summary>
	/// Selected row: 1 lives, 2 bouncy arrows, 3 enemy spawning, 4 item rarity. ModifyArrows turns
	/// it into an arrow height.
	/// </summary>
	private int state;
	private int numLives;
	private bool enemySpawning;
	private int itemRarity;
	private bool bouncyArrows;
	/// <summary>
	/// Both latches start false, so no stick input acts until the end of some Update finds both
	/// pads near centre.
	/// </summary>
	private bool canMove;
	private bool canChange;
	/// <summary>
	/// Set when a back button is pressed; the scene only changes once a back button is released.
	/// </summary>
	private bool goBack;

	void Start () {
		menuSwitchFX = Resources.Load ("Prefabs/Sounds/MenuSwitchFX");
		flagReturnFX = Resources.Load ("Prefabs/Sounds/FlagReturnFX");
		state = 1;
		numLives = GameConstants.NumLives;
		enemySpawning = GameConstants.EnemySpawning;
		itemRarity = GameConstants.ItemsRarity;
		bouncyArrows = GameConstants.BouncyArrows;
		// The Modify calls draw the values just read and write the same values back to
		// GameConstants. ModifyArrows puts the arrows on row 1.
		ModifyLives ();
		ModifyBouncyArrows ();
		ModifyEnemySpawning ();
		ModifyItemsRarity ();
		ModifyArrows ();
	}
	
	void Update () {

		// Go back
		if (canMove && canChange) {
			// Buttons 2 and 7 on either pad count as back only while both latches are set, that
			// is, while no stick was held at the end of the last frame.
			if (Input.GetKeyDown (KeyCode.Joystick1Button2) || Input.GetKeyDown (KeyCode.Joystick1Button7) || Input.GetKeyDown (KeyCode.Joystick2Button2) || Input.GetKeyDown (KeyCode.Joystick2Button7)) 
				goBack = true;	
		}
		if (goBack) {
			// Any of the four buttons being released loads MainMenu, even if it is not the one
			// that was pressed.
			if (Input.GetKeyUp (KeyCode.Joystick1Button2) || Input.GetKeyUp (KeyCode.Joystick1Button7) || Input.GetKeyUp (KeyCode.Joystick2Button2) || Input.GetKeyUp (KeyCode.Joystick2Button7)) 
				Application.LoadLevel ("MainMenu");
		}

		// Move arrows
		if (canMove && state == 1) {
			// Pushing either vertical axis below -0.5 moves one row down. Clearing canMove here
			// stops the state 2 block below from also firing in this same frame, so one push moves
			// exactly one row.
			if (Input.GetAxis ("Vertical") < -0.5f || Input.GetAxis ("Vertical2") < -0.5f) {
				state = 2;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canMove && state == 2) {
			if (Input.GetAxis ("Vertical") < -0.5f || Input.GetAxis ("Vertical2") < -0.5f) {
				state = 3;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canMove && state == 3) {
			if (Input.GetAxis ("Vertical") < -0.5f || Input.GetAxis ("Vertical2") < -0.5f) {
				state = 4;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}

		// Upward moves mirror the downward ones. Row 1 has no up step and row 4 has no down step,
		// so state stays within 1 to 4.
		if (canMove && state == 2) {
			if (Input.GetAxis ("Vertical") > 0.5f || Input.GetAxis ("Vertical2") > 0.5f) {
				state = 1;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canMove && state == 3) {
			if (Input.GetAxis ("Vertical") > 0.5f || Input.GetAxis ("Vertical2") > 0.5f) {
				state = 2;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canMove && state == 4) {
			if (Input.GetAxis ("Vertical") > 0.5f || Input.GetAxis ("Vertical2") > 0.5f) {
				state = 3;
				canMove = false;
				ModifyArrows ();
				Instantiate (menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}

		// Change options
		if (canChange && state == 1) {
			if (Input.GetAxis ("Horizontal") < -0.5f || Input.GetAxis ("Horizontal2") < -0.5f) {
				// Lives cannot go below 2. At the limit canChange stays set and no sound plays.
				if (numLives > 2) {
					numLives--;
					canChange = false;
					ModifyLives ();
					Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
				}
			}
			else if (Input.GetAxis ("Horizontal") > 0.5f || Input.GetAxis ("Horizontal2") > 0.5f) {
				// The top value, 11, is shown by ModifyLives as the Inf sprite.
				if (numLives < 11) {
					numLives++;
					canChange = false;
					ModifyLives ();
					Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
				}
			}
		}
		if (canChange && state == 2) {
			// Either horizontal direction, or button 0 on either pad, flips the flag. Because the
			// latch is cleared, a held stick flips it only once.
			if (Input.GetAxis ("Horizontal") < -0.5f || Input.GetAxis ("Horizontal2") < -0.5f ||
				Input.GetAxis ("Horizontal") > 0.5f || Input.GetAxis ("Horizontal2") > 0.5f ||
				Input.GetKeyDown (KeyCode.Joystick1Button0) || Input.GetKeyDown (KeyCode.Joystick2Button0)) {
				bouncyArrows = !bouncyArrows;
				canChange = false;
				ModifyBouncyArrows ();
				Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canChange && state == 3) {
			if (Input.GetAxis ("Horizontal") < -0.5f || Input.GetAxis ("Horizontal2") < -0.5f ||
				Input.GetAxis ("Horizontal") > 0.5f || Input.GetAxis ("Horizontal2") > 0.5f ||
				Input.GetKeyDown (KeyCode.Joystick1Button0) || Input.GetKeyDown (KeyCode.Joystick2Button0)) {
				enemySpawning = !enemySpawning;
				canChange = false;
				ModifyEnemySpawning ();
				Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		if (canChange && state == 4) {
			if (Input.GetAxis ("Horizontal") < -0.5f || Input.GetAxis ("Horizontal2") < -0.5f) {
				// Rarity moves within 0 to 2 and stops at either end without a sound.
				if (itemRarity > 0) {
					itemRarity--;
					canChange = false;
					ModifyItemsRarity ();
					Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
				}
			}
			else if (Input.GetAxis ("Horizontal") > 0.5f || Input.GetAxis ("Horizontal2") > 0.5f) {
				if (itemRarity < 2) {
					itemRarity++;
					canChange = false;
					ModifyItemsRarity ();
					Instantiate (flagReturnFX, BoardController.CamPos, Quaternion.identity);
				}
			}
		}

		// Release buttons
		if (Mathf.Abs (Input.GetAxis ("Vertical")) < 0.5f && 
			Mathf.Abs (Input.GetAxis ("Vertical2")) < 0.5f)
			canMove = true;
		
		// This runs last, so a latch cleared earlier in this frame only reopens once both pads'
		// axes are inside ±0.5.
		if (Mathf.Abs (Input.GetAxis ("Horizontal")) < 0.5f &&
			Mathf.Abs (Input.GetAxis ("Horizontal2")) < 0.5f)
			canChange = true;

	}

	/// <summary>
	/// Values below 10 load a zero-padded name; for example, 3 gives Sprites/Numbers/03. A value of
	/// 10 loads "10", and anything above 10 loads "Inf".
	/// </summary>
	void ModifyLives() {
		if (numLives < 10)
			lives.GetComponent<SpriteRenderer> ().sprite = 
				Resources.Load<Sprite> ("Sprites/Numbers/0" + numLives.ToString ());
		else if (numLives == 10) 
			lives.GetComponent<SpriteRenderer> ().sprite = 
				Resources.Load<Sprite> ("Sprites/Numbers/10");
		else
			lives.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Numbers/Inf");

		// There is no separate save step: the value is stored in GameConstants as soon as it
		// changes.
		GameConstants.NumLives = numLives;

	}

	void ModifyBouncyArrows() {
		if (bouncyArrows)
			bouncy.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Menu/Menu_SquareChecked");
		else
			bouncy.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Menu/Menu_SquareEmpty");

		GameConstants.BouncyArrows = bouncyArrows;

	}

	void ModifyEnemySpawning() {
		if (enemySpawning)
			enemies.GetComponent<SpriteRenderer> ().sprite = 
				Resources.Load<Sprite> ("Sprites/Menu/Menu_SquareChecked");
		else
			enemies.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Menu/Menu_SquareEmpty");

		GameConstants.EnemySpawning = enemySpawning;
		
	}

	/// <summary>
	/// 0, 1 and 2 show None, Low and High. Any other value leaves the sprite as it was.
	/// </summary>
	void ModifyItemsRarity() {
		if (itemRarity == 0)
			rarity.GetComponent<SpriteRenderer> ().sprite = 
				Resources.Load<Sprite> ("Sprites/Menu/Menu_None");
		else if (itemRarity == 1)
			rarity.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Menu/Menu_Low");
		else if (itemRarity == 2)
			rarity.GetComponent<SpriteRenderer> ().sprite =
				Resources.Load<Sprite> ("Sprites/Menu/Menu_High");

		// Rarity 0 also turns Items off in GameConstants, and 1 or 2 turn it on.
		if (itemRarity == 0)
			GameConstants.Items = false;
		else
			GameConstants.Items = true;
		GameConstants.ItemsRarity = itemRarity;

	}

	/// <summary>
	/// Sets both arrows to the selected row's y (1, -0.5, -2 or -3.5, each row 1.5 below the last)
	/// and keeps their x and z.
	/// </summary>
	void ModifyArrows() {
		Vector3 pos;

		if (state == 1) {
			pos = arrowRight.transform.position;
			pos.y = 1;
			arrowRight.transform.position = pos;
			pos = arrowLeft.transform.position;
			pos.y = 1;
			arrowLeft.transform.position = pos;
		}

		if (state == 2) {
			pos = arrowRight.transform.position;
			pos.y = -0.5f;
			arrowRight.transform.position = pos;
			pos = arrowLeft.transform.position;
			pos.y = -0.5f;
			arrowLeft.transform.position = pos;
		}

		if (state == 3) {
			pos = arrowRight.transform.position;
			pos.y = -2;
			arrowRight.transform.position = pos;
			pos = arrowLeft.transform.position;
			pos.y = -2;
			arrowLeft.transform.position = pos;
		}

		if (state == 4) {
			pos = arrowRight.transform.position;
			pos.y = -3.5f;
			arrowRight.transform.position = pos;
			pos = arrowLeft.transform.position;
			pos.y = -3.5f;
			arrowLeft.transform.position = pos;
		}

	}

}
