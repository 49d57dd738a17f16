using System;

/// <summary>
/// A seasonal event: EventName is a MapType name, and the window runs from the start day to the
/// end day, both included, across the new year when it ends before it starts.
/// </summary>
[Serializable]
public class SpecialEvent
{
    public string EventName;
    public int StartMonth;
    public int StartDay;
    public int EndMonth;
    public int EndDay;

    public SpecialEvent()
    {
    }

    public SpecialEvent(string eventName, int startMonth, int startDay, int endMonth, int endDay)
    {
        EventName = eventName;
        StartMonth = startMonth;
        StartDay = startDay;
        EndMonth = endMonth;
        EndDay = endDay;
    }

    public bool IsActive(DateTime date)
    {
        int day = date.Month * 100 + date.Day, start = StartMonth * 100 + StartDay, end = EndMonth * 100 + EndDay;
        return start <= end ? day >= start && day <= end : day >= start || day <= end;
    }

    public override string ToString()
    {
        return EventName;
    }
}
