using System;

public class TransitionSystem
{
    public void Show(float seconds, string text, bool showLoading)
    {
        Console.WriteLine("transition: " + text);
    }
}
