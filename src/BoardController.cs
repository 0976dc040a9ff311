using UnityEngine;

/// <summary>
/// Builds the walled arena, holds both scores and spawns enemies on a timer.
/// </summary>
public class BoardController : MonoBehaviour {
   
	// Camera Position
	public static Vector3 CamPos = new Vector3(0, 0, -10); 
		
	// Height and Width of Arena
	private int maxHeight = 5;
	/// <summary>
	/// Walls sit at x = ±8 and y = ±5; playable tiles fill -7..7 by -4..4.
	/// </summary>
	private int maxWidth = 8;
	
	// Level Number
	public int level;
	
	// Wall Prefab
	private Object wall1;
	private Object wall2;
	
	// Tileset Map
	private Object tile1;
	
	// Enemy Prefab
	private Object enemy;
	
	// Enemy Spawn Location
	private Object enemySpawnMarker;
	private Vector3 enemySpawnLocation;	
	
	// Clone of Enemy
	private GameObject clone;
		
	// Scores
	public static int PlayerOneScore;
	public static int PlayerTwoScore;
	
	
	// Use this for initialization
	void Start () {
		
		// Load up walls
		wall1 = Resources.Load("Prefabs/Wall1");
		wall2 = Resources.Load("Prefabs/Wall2");
		
		// Load up tileset map
		tile1 = Resources.Load("Prefabs/Tile1");
		
		// Load up enemy
		enemy = Resources.Load("Prefabs/Enemy");
		
		// Load up marker
		enemySpawnMarker = Resources.Load("Prefabs/EnemySpawnMarker");
		
		// Reset Player Scores
		PlayerOneScore = 0;
		// Scores are static, so they must be reset here or they carry over from the previous
		// round.
		PlayerTwoScore = 0;
		
		// Create Board
		GenerateBoard();
		
		// Cleared after the board is built so a new round starts in play.
		GameConstants.GameOver = false;
		
		// Enemy Spawning
		if(GameConstants.EnemySpawning)	
			InvokeRepeating("SpawnEnemy", 0f, 5f);
	}
	
	// Update is called once per frame
	void Update () {	}
	
	// Generate a new board
	void GenerateBoard(){
		
		// Generate the corners
		Instantiate(wall2, new Vector3((-1)*maxWidth, maxHeight, 0), Quaternion.identity);
		clone = Instantiate(wall2, new Vector3(maxWidth, maxHeight, 0), Quaternion.identity) as GameObject;
		// Each corner piece is turned by 90 degrees more than the last, going clockwise from
		// top-left.
		clone.transform.Rotate(new Vector3(0, 0, -90)); 
		clone = Instantiate(wall2, new Vector3(maxWidth, (-1)*maxHeight, 0), Quaternion.identity) as GameObject;
		clone.transform.Rotate(new Vector3(0, 0, 180)); 
		clone = Instantiate(wall2, new Vector3((-1)*maxWidth, (-1)*maxHeight, 0), Quaternion.identity) as GameObject;
		clone.transform.Rotate(new Vector3(0, 0, 90)); 
		
		// Generate Top and Bottom Walls
		for(int i = -maxWidth+1; i < maxWidth; i++){
			// Loop skips ±maxWidth because the corners already fill those cells: 15 pieces per
			// side.
			Instantiate(wall1, new Vector3(i,maxHeight,0), Quaternion.identity);
			clone = Instantiate(wall1, new Vector3(i,(-1)*maxHeight,0), Quaternion.identity) as GameObject; 
			clone.transform.Rotate(new Vector3(0, 0, 180));
		}
		
		// Generate Left and Right Walls
		for(int j = -maxHeight+1; j < maxHeight; j++){
			clone = Instantiate(wall1, new Vector3((-1)*maxWidth, j, 0), Quaternion.identity) as GameObject;
			clone.transform.Rotate(new Vector3(0, 0, 90)); 
			// Double negation gives +maxWidth, the right wall.
			clone = Instantiate(wall1, new Vector3((-1)*(-1)*maxWidth, j, 0), Quaternion.identity) as GameObject; 
			clone.transform.Rotate(new Vector3(0, 0, -90)); 
		}
		
		// Generate the faux grass
		for(int j = -maxHeight+1; j < maxHeight; j++){
			for(int i = -maxWidth+1; i < maxWidth; i++){
				// 15 by 9 = 135 grass tiles inside the walls.
				Instantiate(tile1, new Vector3(i,j,0), Quaternion.identity);
			}
		}
	}

	// Add score
	public static void AddScore(int player){
		// Any player number other than 1 or 2 adds no score but still runs the win check.
		if(player == 1){
			PlayerOneScore++;
		}
		
		else if(player == 2){
			PlayerTwoScore++;
		}
		
		// Equality, not >=, so the win triggers once on reaching the target; Player One is checked
		// first.
		if(PlayerOneScore == GameConstants.NumLives){
			Debug.Log("Player One wins!!");
			GameConstants.GameOver = true;
			GameObject hud = GameObject.FindGameObjectWithTag("HUD");
			// The HUD is moved to the origin to bring it into view.
			hud.transform.position = new Vector3(0, 0, 0);
			
			GameObject text = GameObject.FindGameObjectWithTag("EndGameText");
			text.GetComponent<GUIText>().text = "Player 1 wins this round!!";
		}
		
		else if(PlayerTwoScore == GameConstants.NumLives){
			Debug.Log("PlayerTwo wins!!");
			GameConstants.GameOver = true;
			GameObject hud = GameObject.FindGameObjectWithTag("HUD");
			hud.transform.position = new Vector3(0, 0, 0);
			
			GameObject text = GameObject.FindGameObjectWithTag("EndGameText");
			text.GetComponent<GUIText>().text = "Player 2 wins this round!!";
		}
	}	
	
	// Spawns the enemy
	void SpawnEnemy(){
		// Random Spawn Location
		// Enemy will spawn in a corner of the arena
		enemySpawnLocation = new Vector3(maxWidth-1, maxHeight-1, 0);
		
		// X Sign
		if(Random.Range(0,2) == 0)
			enemySpawnLocation.x *= -1;	
		
		// Y Sign
		if(Random.Range(0,2) == 0)
			enemySpawnLocation.y *= -1;	
		
		// Spawn Spawn Marker
		Instantiate(enemySpawnMarker, enemySpawnLocation, Quaternion.identity);
		
		// Spawn Enemy after 2 seconds
		Invoke("Spawn", 2.0f);
		

	}
	
	// Spawn Enemy
	void Spawn(){
		// Spawn Enemy
		clone = Instantiate(enemy, enemySpawnLocation, Quaternion.identity) as GameObject;
		
		// Easy
		if(level == 1){
			// Enemy lifetime shrinks with difficulty: 100, 75 and 50 seconds; other levels leave
			// the prefab value.
			clone.GetComponent<Destroy>().timer = 100f;
		}
		
		// Medium
		else if(level == 2){
			clone.GetComponent<Destroy>().timer = 75f;
		}
		
		// Hard
		else if(level == 3){
			clone.GetComponent<Destroy>().timer = 50f;
		}	
	}
}
