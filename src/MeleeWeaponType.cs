/// <summary>
/// Melee weapon kinds, numbered explicitly from Fist at 0 through Sickle at 5.
/// </summary>
public enum MeleeWeaponType
{
    Fist = 0,
    Knife = 1,
    Sword = 2,
    Katana = 3,
    Axe = 4,
    Sickle = 5
}
