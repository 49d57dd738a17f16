/// <summary>
/// Power-up kinds; GetAllPowerUps counts once per value.
/// </summary>
public enum PowerUpType
{
    Speed,
    Shield,
    Damage,
    Magnet
}
