using System;

public class TipsSystem
{
    public void Show(string text)
    {
        Console.WriteLine("tip: " + text);
    }
}
