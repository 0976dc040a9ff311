using UnityEngine;

/// <summary>
/// Its Start and Update are empty, so this component doesn't change anything.
/// </summary>
public class VerticalTileController : MonoBehaviour {



    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
