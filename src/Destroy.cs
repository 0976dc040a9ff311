/*
 * Removes its own object timer seconds after Start; a timer of zero schedules no removal.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    public float timer;

	// Use this for initialization
	void Start () {
	    if(timer != 0)
        {
            Invoke("DestroyObject", timer);
        }
	}

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
	
}
