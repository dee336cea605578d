/// <summary>
/// A player's name and score; ScoreComparer sorts these highest first.
/// </summary>
public class PlayerScoreData
{
	public string player_name;
	public int score;
}
