// The game's transition system in a headless form: prints the transition text where the game shows a popup.
using System;

public class TransitionSystem
{
    public void Show(float seconds, string text, bool showLoading)
    {
        Console.WriteLine("transition: " + text);
    }
}
