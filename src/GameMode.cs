/// <summary>
/// Two match modes; with no explicit values, FixedBorder is 0 and ClosingBorder is 1.
/// </summary>
public enum GameMode
{
    FixedBorder,
    ClosingBorder
}
