/*
 * Moves the object along x at speed units per second and reverses once it is more than distance
 * from its starting x. It swings between about initialX - distance and initialX + distance, and
 * goingRight sets the first direction.
 */
using UnityEngine;

public class Wiggle : MonoBehaviour {

    public bool goingRight;
    public float distance;
    public float speed;
    private float initialX;

    // Use this for initialization
    void Start () {
        initialX = transform.position.x;
    }
	
	// Update is called once per frame
	void Update () {
        if (goingRight)
        {
            Vector3 right = transform.position;
            right.x += Time.deltaTime * speed;
            transform.position = right;
            if (transform.position.x - initialX > distance)
            {
                goingRight = !goingRight;
            }
        }
        else
        {
            Vector3 left = transform.position;
            left.x -= Time.deltaTime * speed;
            transform.position = left;
            if(initialX - transform.position.x > distance)
            {
                goingRight = !goingRight;
            }
        }

	}
}
