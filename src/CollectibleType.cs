/// <summary>
/// Numbers each pickup kind explicitly, from None at 0 through HalloweenCandy at 8.
/// </summary>
public enum CollectibleType
{
    None = 0,

    // Weapon collectibles
    IdleMeleeWeapon = 1,
    IdleRangeWeapon = 2,

    // Box collectibles
    HealthBox = 3,
    AmmoBox = 4,
    PowerUpBox = 5,

    EasterEgg = 6,
    GoldenEgg = 7,
    HalloweenCandy = 8
}
