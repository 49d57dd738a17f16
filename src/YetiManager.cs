/// <summary>
/// Empty subclass; all its behavior comes from BasePool, closed over itself.
/// </summary>
public class YetiManager : BasePool<YetiManager>
{
}
