/// <summary>
/// Four map variants, numbered 0 to 3 in order from Classic to WinterEvent.
/// </summary>
public enum MapType
{
    Classic,
    EasterEvent,
    HalloweenEvent,
    WinterEvent,
}
