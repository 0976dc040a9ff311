using UnityEngine;

// Create Game Settings
public class GameConstants : MonoBehaviour {

	// Number of Lives
	public static int NumLives = 3;
	
	// Options
	public static bool EnemySpawning;
	public static bool BouncyArrows;
	public static bool Items;
	public static int ItemsRarity;

	// Layer Mask for good of ray casting
	// Ignore every layer but walls
	public static int WallLayerMask = 1 << 8;
	
	// Game Over
	public static bool GameOver;
	
}
