using UnityEngine;

/// <summary>
/// Arrow that leaves a bubble trail, bounces or dies on walls, kills players and destroys enemies,
/// sometimes dropping a power-up.
/// </summary>
public class ArrowController : MonoBehaviour {
	
	// Bubble Object
	private Object bubble;
	
	// Powerup objects
	private Object powerUp_Shield;
	private Object powerUp_Speed;
	private Object powerUp_Attack;
	
	// Clone of Bubble prefab
	private GameObject clone;
	
	// Time of Bouncy Arrow
	private float bouncyArrowTimer = 1.5f;
	
	// Use this for initialization
	void Start () {
		
		// Load in Bubble
		bubble = Resources.Load("Prefabs/Bubble");
		
		// Load powerup objects
		powerUp_Shield = Resources.Load("Prefabs/PowerUp_Shield");
		powerUp_Speed = Resources.Load("Prefabs/PowerUp_Speed");
		powerUp_Attack = Resources.Load("Prefabs/PowerUp_Attack");
		
		// Will spawn a bubble behind the sprite every 0.001s
		InvokeRepeating("SpawnBubble",0, 0.001f);
		
		// Check if arrows are bouncy
		// Destroy arrow after a while if bouncy
		if (GameConstants.BouncyArrows){
			// Only bouncy arrows expire on a timer, since they never hit a wall that ends them.
			GetComponent<Destroy>().timer = bouncyArrowTimer;
		}
		
		// Don't destroy
		else{
			// Zero timer is used here to mean the arrow lives until it hits something.
			GetComponent<Destroy>().timer = 0f;
		}		
	}
		
	// Update is called once per frame
	void Update () {
	}
	
	// Create a bubble behind the arrow
	void SpawnBubble(){
		// Create clone of bubble object
		clone = Instantiate(bubble, transform.position, Quaternion.identity) as GameObject;
		
		// Set clone scale
		float randomScale = Random.Range(0.3f, 1.0f);
		// Z stays at 1 so only the 2D size varies, between 0.3 and 1.0.
		clone.transform.localScale = new Vector3(randomScale, randomScale, 1f);	
	}
	
	// Detects walls, players and enemies
	void OnTriggerEnter2D(Collider2D coll){
		
		// Without bouncing, any wall tag ends the arrow; the bounce checks below also need
		// BouncyArrows, so they are skipped.
		if(!GameConstants.BouncyArrows){
			// Right Wall, then destroy arrow
			if (coll.tag == "RightWall") {
				Destroy (gameObject);
			} 
	
			// Left Wall, then destroy arrow
			if(coll.tag == "LeftWall"){	
				Destroy (gameObject);
			}
	
			// Up Wall, then destroy arrow
			if (coll.tag == "UpWall") {
				Destroy (gameObject);
			} 
	
			// Down Wall, then destroy arrow
			if(coll.tag == "DownWall"){	
				Destroy (gameObject);	
			}			
		}
		
		Vector3 newVelocityRight;
		Vector3 newVelocityLeft;
		Vector3 newVelocityUp;
		Vector3 newVelocityDown;
		
		
		// Right Wall, then change horizontal direction
		if (GameConstants.BouncyArrows && coll.tag == "RightWall") {
			newVelocityRight = rigidbody2D.velocity;
			
			// Beating Clip Point
			// Increase Accuracy
			if(rigidbody2D.velocity.x > 0){
				// Flipping only when still moving into the wall keeps a second trigger on the same
				// wall from sending the arrow back into it.
				newVelocityRight.x = newVelocityRight.x*-1;
			}
			
			rigidbody2D.velocity = newVelocityRight;
		} 
	
		// Left Wall, then change horizontal direction
		if(GameConstants.BouncyArrows && coll.tag == "LeftWall"){
			newVelocityLeft = rigidbody2D.velocity;
			
			// Same guard as the right wall, mirrored for negative x.
			if(rigidbody2D.velocity.x < 0){
			  	newVelocityLeft.x = newVelocityLeft.x*-1;
			}
			
			rigidbody2D.velocity = newVelocityLeft;
		}
	
		// Up Wall, then change vertical direction
		if (GameConstants.BouncyArrows && coll.tag == "UpWall") {
			newVelocityUp = rigidbody2D.velocity;
			
			// Same guard on the vertical axis for the top wall.
			if(rigidbody2D.velocity.y > 0){
				newVelocityUp.y = newVelocityUp.y*-1;
			} 
			
			rigidbody2D.velocity = newVelocityUp;
		} 
	
		// Down Wall, then change vertical direction
		if(GameConstants.BouncyArrows && coll.tag == "DownWall"){
			newVelocityDown = rigidbody2D.velocity;
			
				// Same guard for the bottom wall, mirrored for negative y.
				if (rigidbody2D.velocity.y < 0){
					newVelocityDown.y = newVelocityDown.y*-1;
				} 
			
			rigidbody2D.velocity = newVelocityDown;
		}
			
		// Player, kill him
		if (coll.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController>().Die();
			// The arrow is used up on the first player it hits.
			Destroy (gameObject);
		}
		
		// Enemy, kill it (chance to spawn powerup depends on rarity)
		if (coll.tag == "Enemy") {
		
			// Easy
			if(GameConstants.ItemsRarity == 1){
				// Random.Range with ints excludes the top value, so this is 1 in 5 (20%).
				if (Random.Range(0,5) == 0)
					SpawnPowerUp();
			}
			
			// Normal
			else if(GameConstants.ItemsRarity == 2){
				// 1 in 2 (50%); any other rarity value drops nothing but still kills the enemy.
				if (Random.Range(0,2) == 0)
					SpawnPowerUp();
			}
			
			// Any arrow destroys the enemy; with Items off (rarity None) nothing drops.
			Destroy (coll.gameObject);
		}	
	}
	
	// Spawn Power Up
	void SpawnPowerUp(){
		// Int range 0..2, so each power-up has an equal 1 in 3 chance.
		int powerup = Random.Range(0,3);
		
		// Powerup Shield
		if(powerup == 0){
			Instantiate(powerUp_Shield, transform.position, Quaternion.identity);
		}
		
		// Powerup Speed
		if(powerup == 1){
			Instantiate(powerUp_Speed, transform.position, Quaternion.identity);
		}
		
		// Powerup Arrow Attack
		if(powerup == 2){
			Instantiate(powerUp_Attack, transform.position, Quaternion.identity);
		}
	}
}
