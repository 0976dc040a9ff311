using UnityEngine;

/// <summary>
/// Menu with three entries; the cursor shoots an arrow, then the chosen scene loads.
/// </summary>
public class MainMenuController : MonoBehaviour {
	
	// Cursor
	public GameObject cursor;
	
	// Our state (play, options, quit)
	private int state = 0;
	private int finalState;
	
	// Sound FX
	private Object menuSwitchFX;
	private Object flagReturnFX;
	
	// Shooting a flag
	private bool canShoot;
	private bool canMove = true;
	
	// Use this for initialization
	void Start () {
		
		menuSwitchFX = Resources.Load("Prefabs/Sounds/MenuSwitchFX");
		flagReturnFX = Resources.Load("Prefabs/Sounds/FlagReturnFX");
		
		// Change Cursor to random color
		cursor.GetComponent<SpriteRenderer>().color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
		
		// Delay stops a button held from the last scene from picking an entry at once.
		Invoke("AllowShooting", 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Use left or right joystick to move down
		if(state != 2 && canMove){
			// state stays within 0..2: down is blocked at 2, up at 0.
			if(Input.GetAxis("Vertical") < -0.5f || Input.GetAxis("Vertical2") < -0.5f){
				state++;
				// Entries sit at y = -2, -3, -4 for states 0, 1, 2.
				cursor.transform.position = new Vector3(-3f, -1*(state+2), 0);
				cursor.GetComponent<Bouncing>().initialHeight = -1*(state+2);
				// One step per stick push; movement is re-enabled only once both sticks return
				// near center.
				canMove = false;
				Instantiate(menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		
		// Use left or right joystick to move up
		if(state != 0 && canMove){
			if(Input.GetAxis("Vertical") > 0.5f || Input.GetAxis("Vertical2") > 0.5f){
				state--;
				cursor.transform.position = new Vector3(-3f, -1*(state+2), 0);
				cursor.GetComponent<Bouncing>().initialHeight = -1*(state+2);
				canMove = false;
				Instantiate(menuSwitchFX, BoardController.CamPos, Quaternion.identity);
			}
		}
		
		// Both axes must be inside ±0.5 before another move is allowed.
		if(Mathf.Abs(Input.GetAxis("Vertical")) < 0.5f && Mathf.Abs(Input.GetAxis("Vertical2")) < 0.5f){
			canMove = true;
		}
		
		// Shoot (either joystick)
		if(canShoot){
			if(Input.GetKeyDown(KeyCode.Joystick1Button5) 
				|| Input.GetKeyDown(KeyCode.Joystick2Button5)
				|| Input.GetKeyDown(KeyCode.Joystick1Button0)
			   	|| Input.GetKeyDown(KeyCode.Joystick2Button0)){
							
				// Build the arrow
				float rotation = 270f;
				// At 270 degrees the spawn offset is (-0.5, 0) and the velocity (15, 0), so the
				// arrow flies right from the cursor.
				float distance = 0.5f;
				float speed = 15f;
				
				// Clone of the arrow
				GameObject arrowClone;
				
				// Where the arrow will spawn
				Vector3 arrowPosition = cursor.transform.position - new Vector3(Mathf.Cos((rotation-90)*Mathf.Deg2Rad)*distance, Mathf.Sin((rotation-90)*Mathf.Deg2Rad)*distance, 0);
				
				// Load Prefab
				Object arrow = Resources.Load("Prefabs/Arrow");
				
				// Spawn Current Arrow
				arrowClone = Instantiate(arrow, arrowPosition, Quaternion.identity) as GameObject;
				
				// Rotate it around the correct axis
				arrowClone.transform.eulerAngles = new Vector3(0, 0, rotation);
				
				// Give it speed and direction
				arrowClone.rigidbody2D.velocity = new Vector3( speed*Mathf.Cos((rotation+90)*Mathf.Deg2Rad), speed*Mathf.Sin((rotation+90)*Mathf.Deg2Rad), 0);
				
				// Handle delaying shooting and transferring scenes
				finalState = state;
				
				// The half-second delay lets the arrow and sound play before the scene changes.
				Invoke("SwitchPages", 0.5f);
				
				// Play SFX
				Instantiate(flagReturnFX, BoardController.CamPos, Quaternion.identity);
				
				// Set can shoot to false
				canShoot = false;
				
			}
		}
	}
	
	// Can I shoot yet?
	void AllowShooting(){
		canShoot = true;
	}
	
	// Switches Pages
	void SwitchPages(){
		
		// Handle Battle Royale
		if(finalState == 0)
			Application.LoadLevel("HowToPlay");	
		
		if(finalState == 1)
			Application.LoadLevel("Options");
		
		if(finalState == 2)
			Application.Quit();
		
		
	}
}
