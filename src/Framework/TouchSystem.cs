/*
 * Adds a click listener that wraps onClick; each call adds another listener.
 */
using System;
using UnityEngine.UI;

public class TouchSystem
{
    public void Regist(Button btn, Action onClick)
    {
        btn.onClick.AddListener(() => onClick());
    }
}
