using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Builds the map of a MapType over a frame; GroundSprites holds one ground per MapType, in the
/// enum's order.
/// </summary>
public class MapGenerator : MonoBehaviour
{
    private static MapGenerator instance;
    public static MapGenerator Instance => instance;

    public Sprite[] GroundSprites;

    public bool IsCreating { get; private set; }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void CreateMap(MapType mapType, Action onCreated)
    {
        IsCreating = true;
        StartCoroutine(CreateMapRoutine(mapType, onCreated));
    }

    private IEnumerator CreateMapRoutine(MapType mapType, Action onCreated)
    {
        GameManager.Instance.MapSprite.sprite = GroundSprites[(int) mapType];
        yield return null;
        Debug.Log("Map built: " + mapType);
        onCreated();
        IsCreating = false;
    }

    /// <summary>
    /// An event name that is no MapType gives the classic map.
    /// </summary>
    public MapType GetMapType(string eventName)
    {
        return Enum.IsDefined(typeof(MapType), eventName) ? (MapType) Enum.Parse(typeof(MapType), eventName) : MapType.Classic;
    }
}
