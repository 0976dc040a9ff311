using UnityEngine;

/// <summary>
/// Spinning hazard that drifts, bounces off walls and kills players it touches.
/// </summary>
public class EnemyController : MonoBehaviour {
	
	// Spin Direction and Speed
	public float spinSpeed;
	
	// Use this for initialization
	void Start () {
	
		// Create Spin Speed between 200 and 400
		spinSpeed = Random.Range(200, 400);
		
		// Randomize Direction
		if(Random.Range(0,2) == 1)
			spinSpeed *= -1;
		
		// Give Velocity
		rigidbody2D.velocity = new Vector3(Random.Range(1f,2f), Random.Range(1f,2f));		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spin around its own axis
		transform.Rotate(new Vector3(0, 0, spinSpeed*Time.deltaTime));
		
	}

	/// <summary>
	/// Stay rather than Enter keeps re-checking while overlapping a wall, and the sign guards keep
	/// it from flipping back and forth.
	/// </summary>
	void OnTriggerStay2D(Collider2D coll){
		// Right Wall
		if(coll.tag == "RightWall"){
			Vector3 temp;
			temp = rigidbody2D.velocity;
			
			// break clip point
			// Increase Accuracy
			if(temp.x > 0){
				temp.x *= -1;
				rigidbody2D.velocity = temp;
			}
		}
			
		// Left Wall
		else if(coll.tag == "LeftWall"){
			Vector3 temp;
			temp = rigidbody2D.velocity;
			
			if(temp.x < 0){
				temp.x *= -1;
				rigidbody2D.velocity = temp;
			}
		}
			
		// Up Wall
		else if(coll.tag == "UpWall"){
			Vector3 temp;
			temp = rigidbody2D.velocity;
			
			if(temp.y > 0){
				temp.y *= -1;
				rigidbody2D.velocity = temp;
			}
		}
			
		// Down Wall
		else if(coll.tag == "DownWall"){
			Vector3 temp;
			temp = rigidbody2D.velocity;
			
			if(temp.y < 0){
				temp.y *= -1;
				rigidbody2D.velocity = temp;
			}
		}
		
		// Player
		if (coll.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController>().Die();
			// The enemy is spent on the kill, like an arrow.
			Destroy(gameObject);
		}
		
	}
	
	
}
