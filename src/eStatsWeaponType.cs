/// <summary>
/// Weapon held in globals.s_weapon_type, which starts at SWT_NONE.
/// </summary>
public enum eStatsWeaponType
{
	SWT_NONE,
	SWT_FLAME
}
