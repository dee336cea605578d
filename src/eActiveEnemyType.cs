/// <summary>
/// Kind of enemy that globals.AddEnemy takes with each enemy.
/// </summary>
public enum eActiveEnemyType
{
	AET_ENEMY_OTHER
}
