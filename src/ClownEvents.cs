/*
 * Keeps the dated events. When CheckEvent runs, it sets CurrentEvent to the first event whose
 * window holds the local date, or else to a whole-year Classic event, and raises onSpecialEvent
 * with it. List order decides which event wins where windows overlap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the seasonal event whose window holds today and tells the listeners.
/// </summary>
public class ClownEvents : MonoBehaviour
{
    private static ClownEvents instance;
    public static ClownEvents Instance => instance;

    public delegate void SpecialEventAction(SpecialEvent specialEvent);
    public static event SpecialEventAction onSpecialEvent;

    public List<SpecialEvent> Events = new List<SpecialEvent>
    {
        new SpecialEvent("EasterEvent", 3, 20, 4, 30),
        new SpecialEvent("HalloweenEvent", 10, 15, 11, 7),
        new SpecialEvent("WinterEvent", 12, 1, 1, 31)
    };

    public SpecialEvent CurrentEvent = new SpecialEvent(MapType.Classic.ToString(), 1, 1, 12, 31);

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void CheckEvent()
    {
        // DateTime.Now is local time, so the chosen event follows the device's clock and time
        // zone.
        CurrentEvent = Events.Find(e => e.IsActive(DateTime.Now)) ?? new SpecialEvent(MapType.Classic.ToString(), 1, 1, 12, 31);
        if (onSpecialEvent != null)
        {
            onSpecialEvent(CurrentEvent);
        }
    }
}
