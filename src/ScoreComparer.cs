using System.Collections;

/// <summary>
/// Orders PlayerScoreData entries by score, highest first.
/// </summary>
public class ScoreComparer : IComparer
{
	public int Compare(object _x, object _y)
	{
		return ((PlayerScoreData)_y).score.CompareTo(((PlayerScoreData)_x).score);
	}
}
