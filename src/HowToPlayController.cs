using UnityEngine;

public class HowToPlayController : MonoBehaviour {
	
	// Text
	public GUIText howToPlay;
	public GUIText itemsText;
	
	// Switch Pages
	private bool canSwitchPage;
	private bool goForward;
	
	// Use this for initialization
	void Start () {
		
		// Change pages after 2 secs
		Invoke("CanSwitchPage", 2.0f);
		
		// Leading newline moves the text down one line.
		howToPlay.text = "\nLeft Joystick: Move\n" + "Right Joystick: Aim\n" + "Right Bumper: Shoot\n" + "Left Bumper: Shield";
		
		// Six newlines place this label below the controls text.
		itemsText.text = "\n\n\n\n\n\n" + "Items:";
		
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
		
		if(goForward){
			// Release a button
			
			// Player One
			if(Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetKeyUp(KeyCode.Joystick1Button7)){
				// Int range 1..3, so one of Level1, Level2, Level3 at random.
				Application.LoadLevel("Level" + Random.Range(1,4));
			}	
			
			// Player Two
			if(Input.GetKeyUp(KeyCode.Joystick2Button0) || Input.GetKeyUp(KeyCode.Joystick2Button7)){
				Application.LoadLevel("Level" + Random.Range(1,4));
			}
		}
	}
	
	void CanSwitchPage(){
		canSwitchPage = true;
	}
}
