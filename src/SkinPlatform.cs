/// <summary>
/// Four social platforms whose values run from 0 to 3 in declared order.
/// </summary>
public enum SkinPlatform
{
    Facebook,
    Twitter,
    Youtube,
    Instagram
}
