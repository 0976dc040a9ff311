using UnityEngine;

/// <summary>
/// Music that keeps its position across scenes through a static time.
/// </summary>
public class InfiniteMenuMusic : MonoBehaviour {
	
	private static float musicTime;
	private AudioSource audio;
	
	public int restart;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();

		// Restart the song
		// Old time
		if(restart != 1){
			// Any restart other than 1 resumes where the last instance left off.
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
		// Saved every frame so the next scene's instance can resume from here.
		musicTime = audio.time;
	}
}
