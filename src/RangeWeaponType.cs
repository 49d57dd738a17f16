/// <summary>
/// Ranged weapon kinds with explicit integer values from 0 to 3.
/// </summary>
public enum RangeWeaponType
{
    Pistol = 0,
    Shotgun = 1,
    Rifle = 2,
    Sniper = 3
}
