/*
 * Drives the registered UpdateAble items and iterates copies, so items may unregister during
 * callbacks.
 */
using System.Collections.Generic;

public class UpdateSystem
{
    private List<UpdateAble> items = new List<UpdateAble>();
    private double elapsed;

    public void regist(UpdateAble item)
    {
        items.Add(item);
    }

    public void unregist(UpdateAble item)
    {
        items.Remove(item);
    }

    public void Update(float delta)
    {
        foreach (var item in items.ToArray())
        {
            item.frameUpdate(delta);
        }
        elapsed += delta;
        // Catches up on whole seconds: a delta of 2.5 fires secondUpdate twice and leaves 0.5 for
        // the next frame.
        while (elapsed >= 1)
        {
            elapsed -= 1;
            foreach (var item in items.ToArray())
            {
                item.secondUpdate();
            }
        }
    }
}
