/*
 * Grows a RectTransform's height by value and shifts it by half that amount, so with a middle
 * pivot one edge stays put.
 */
using UnityEngine;

public static class ScreenAdapter
{
    public static void BottomAdapter(RectTransform rt, float value)
    {
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y + value);
        // For example, value 100 adds 100 to the height and lowers y by 50, so only the bottom
        // edge moves.
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - value / 2);
    }

    public static void TopAddAdapter(RectTransform rt, float value)
    {
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y + value);
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + value / 2);
    }
}
