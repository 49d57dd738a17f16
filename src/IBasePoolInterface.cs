/// <summary>
/// Pool contract over T: make a new item, take one out, give one back.
/// </summary>
public interface IBasePoolInterface<T>
{
    T CreateItem();
    T GetItem();
    void ReturnItem(T item);
}
