/// <summary>
/// Adds nothing to BasePool; being its own type gives it an Instance and item list separate from
/// every other pool's.
/// </summary>
public class CandyBagManager : BasePool<CandyBagManager>
{
}
