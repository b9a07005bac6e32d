// The game's tips system in a headless form: prints the tip where the game shows a popup.
using System;

public class TipsSystem
{
    public void Show(string text)
    {
        Console.WriteLine("tip: " + text);
    }
}
