/// <summary>
/// Level tables, indexed by the zero-based level; both modes share them.
/// </summary>
public class GameStats
{
	public static int[] levelReward = { 100, 120, 140, 160, 180, 200, 220, 240, 270, 300 };
	public static int[] customerCount = { 2, 3, 3, 4, 4, 5, 5, 6, 7, 8 };
	// One more entry than there are levels: LevelComplete writes at the index after the level played.
	public static int[] levelStars = new int[11];
}
