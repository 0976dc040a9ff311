using UnityEngine;

/// <summary>
/// Same resume scheme as the menu music, with its own static time.
/// </summary>
public class InfiniteMusic : MonoBehaviour {
	
	
	private static float musicTime;
	public AudioSource audio;
	
	public int restart;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();

		// Restart the song
		// Old time
		if(restart != 1){
			// Resumes unless restart is 1.
			audio.time = musicTime;
		}
		
		// New time (0 seconds in)
		else{
			audio.time = 0;
		}		
		audio.Play();	
	}
	
	// Update is called once per frame
	void Update () {
		// Saved every frame for the next instance.
		musicTime = audio.time;
	}
}
