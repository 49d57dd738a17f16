using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton pool of one kind of actor; returned items are deactivated and handed out again.
/// </summary>
public class BasePool<T> : MonoBehaviour, IBasePoolInterface<GameObject> where T : BasePool<T>
{
    private static T instance;
    public static T Instance => instance;

    protected readonly List<GameObject> items = new List<GameObject>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = (T) this;
        }
    }

    public GameObject CreateItem()
    {
        GameObject item = new GameObject(name + "Item");
        item.transform.parent = transform;
        items.Add(item);
        return item;
    }

    public GameObject GetItem()
    {
        GameObject item = items.Find(i => !i.activeSelf) ?? CreateItem();
        item.SetActive(true);
        return item;
    }

    public virtual void ReturnItem(GameObject item)
    {
        item.SetActive(false);
    }

    public void ReturnAll()
    {
        foreach (GameObject item in items)
        {
            if (item.activeSelf)
            {
                ReturnItem(item);
            }
        }
    }

    /// <summary>
    /// Places count items at random points of the map.
    /// </summary>
    public virtual void Spawn(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GetItem().transform.position = GameManager.Instance.GetRandomPosition();
        }

        Debug.LogFormat("{0}: {1} spawned", name, count);
    }
}
