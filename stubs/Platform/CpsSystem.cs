// Stands in for the analytics server: each event is printed.
using System;

public class CpsSystem
{
    public void EventRequest(string id, string value)
    {
        Console.WriteLine("cps " + id + " " + value);
    }

    public void ExtraRequest(string id, string value)
    {
        Console.WriteLine("cps " + id + " " + value);
    }
}
