/// <summary>
/// Values handed from scene to scene, and the data of each level. Levels are hauled in the order
/// the house is built: 0 sand, 1 gravel, 2 cement, 3 bricks, 4 more bricks, 5 more cement, 6 iron,
/// 7 carrier, 8 timbers.
/// </summary>
public static class GameConstants {

	public static int levelToLoad;								//Level picked on the level select screen
	public static int truckToActive;							//Truck picked in the garage
	public static int luggageToActive;							//Load of the picked level

	// Seconds to finish each level.
	public static int[] Timer = { 120, 150, 180, 180, 210, 210, 240, 270, 300 };

	public static string[] LevelObj = {
		"Transport The Sand\nTo The Construction Site.",
		"Transport The Gravel\nTo The Construction Site.",
		"Transport The Cement\nTo The Construction Site.",
		"Transport The Bricks\nTo The Construction Site.",
		"Transport More Bricks\nTo The Construction Site.",
		"Transport More Cement\nTo The Construction Site.",
		"Transport The Iron\nTo The Construction Site.",
		"Transport The Carrier\nTo The Construction Site.",
		"Transport The Timbers\nTo The Construction Site."
	};

	// Cash earned for completing each level.
	public static int[] rewards = { 500, 600, 700, 800, 900, 1000, 1200, 1400, 1600 };
}
