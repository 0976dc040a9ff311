using UnityEngine;

/// <summary>
/// Pulses the marker brightness between 60% and 100% of its starting color.
/// </summary>
public class EnemyMarkerGradient : MonoBehaviour {
	
	// Original Enemy Marker Color
	private Color c;

	// Helpers
	private bool goingDown = true;
	private float minGradient = 0.6f;
	
	// Percentage of Original Color
	private float color = 1.0f;
	
	// Use this for initialization
	void Start () {
		
		// Get original enemy marker color
		c = GetComponent<SpriteRenderer>().color;
	}
	
	// Update is called once per frame
	void Update () {
		// Build gradient
		CalculateColorGradient();
		
		// Update enemy marker color percentage
		GetComponent<SpriteRenderer>().color = new Color(c.r*color, c.g*color, c.b*color);
	}
	
	// Change Enemy Marker Color
	void CalculateColorGradient(){
		if(goingDown){
			// One unit per second, so a full 1.0 to 0.6 to 1.0 cycle takes about 0.8 s.
			color -= Time.deltaTime;
			
			if(color < 0){
				color = 0;
			}
			
			if(color <= minGradient){
				goingDown = !goingDown;	
			}
		}
		
		else{
			color += Time.deltaTime;
			
			// Clamping to exactly 1 makes the equality check below reliable.
			if(color > 1){
				color = 1;
			}
			
			if(color == 1){
				goingDown = !goingDown;	
			}

		}	
	}
}
