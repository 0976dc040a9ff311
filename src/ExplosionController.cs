using UnityEngine;

public class ExplosionController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
		// Set the sorting order of explosions
		particleSystem.renderer.sortingOrder = 5;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
