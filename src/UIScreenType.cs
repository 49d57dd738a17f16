/// <summary>
/// Screen identifiers for CurrentScreenType; Menu, value 0, is the default.
/// </summary>
public enum UIScreenType
{
    Menu,
    Game,
    Loading,
    Result,
    Tutorial,
    Achievement,
    Skins
}
