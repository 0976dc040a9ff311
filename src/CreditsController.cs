using UnityEngine;

/// <summary>
/// Returns to the main menu on button A or Start from either pad.
/// </summary>
public class CreditsController : MonoBehaviour {
	
	// Switch Pages
	private bool canSwitchPage;
	private bool goForward;
	
	// Use this for initialization
	void Start () {
		
		// Change pages after 2 secs
		Invoke("CanSwitchPage", 2.0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Press a button
		if(canSwitchPage){	
			
			// Player One
			if(Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick1Button7)){
				goForward = true;
			}
			
			// Player two
			if(Input.GetKeyDown(KeyCode.Joystick2Button0) || Input.GetKeyDown(KeyCode.Joystick2Button7)){
				goForward = true;
			}			
		}
		
		// Loading on release, not press, keeps the same press from reaching the next scene.
		if(goForward){
			// Release a button
			
			// Player One
			if(Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetKeyUp(KeyCode.Joystick1Button7)){
				Application.LoadLevel("MainMenu");
			}	
			
			// Player Two
			if(Input.GetKeyUp(KeyCode.Joystick2Button0) || Input.GetKeyUp(KeyCode.Joystick2Button7)){
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	void CanSwitchPage(){
		canSwitchPage = true;
	}
}
