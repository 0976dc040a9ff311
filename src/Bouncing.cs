/*
 * Moves the object up at speed units per second until it passes height above its starting y, then
 * down until it drops below that start, and repeats. The direction flips only after a bound is
 * crossed, so each turn overshoots by up to one frame's step.
 */
using UnityEngine;

public class Bouncing : MonoBehaviour {

    private bool goingUp = true;
    public float height;
    public float speed;
    public float initialHeight;

    // Use this for initialization
    void Start () {
        initialHeight = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
        if (goingUp)
        {
            transform.position += new Vector3(0, Time.deltaTime * speed, 0);
            if (transform.position.y > initialHeight + height)
            {
                goingUp = !goingUp;
            }
        }
        else
        {
            transform.position -= new Vector3(0, Time.deltaTime * speed, 0);
            if (transform.position.y < initialHeight)
            {
                goingUp = !goingUp;
            }
        }
        
    }

    /// <summary>
    /// Moves only the lower bound of the bounce; the current position and direction stay as they
    /// are.
    /// </summary>
    public void setInitialHeight(float y)
    {
        initialHeight = y;
    }
}
