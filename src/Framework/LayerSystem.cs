/*
 * Parents views under one UILayer GameObject, which is created on the first call and reused
 * afterwards.
 */
using UnityEngine;

public class LayerSystem
{
    private GameObject uiLayer;

    public void addToUILayer(RectTransform view)
    {
        if (uiLayer == null)
        {
            uiLayer = new GameObject("UILayer");
        }
        view.SetParent(uiLayer.transform);
    }
}
