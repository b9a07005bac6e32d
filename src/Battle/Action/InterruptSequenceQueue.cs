/*
 * Runs queued actions first-in first-out, one at a time. frameUpdate starts the head when nothing
 * is current, advances it, and on completion finishes it and starts the next in the same frame.
 * interrupt clears current and the queue before calling Interrupt on the action that was running.
 */
using System.Collections.Generic;

/// <summary>
/// Runs actions one after another; interrupt stops the current one and drops the rest.
/// </summary>
public class InterruptSequenceQueue
{
    private List<BaseAction> actions = new List<BaseAction>();

    public BaseAction current;

    public void addAction(BaseAction action)
    {
        actions.Add(action);
    }

    public void frameUpdate(float delta)
    {
        if (current == null)
        {
            Next();
        }

        if (current == null)
        {
            return;
        }

        current.frameUpdate(delta);

        // current may have been cleared during the action's own frameUpdate, for example by
        // interrupt or clean.
        if (current != null && current.isComplete)
        {
            BaseAction done = current;
            // Cleared before Finish, so Finish sees no running action.
            current = null;
            done.Finish();
            // The next action starts at once but gets its first frameUpdate only on the following
            // frame.
            Next();
        }
    }

    private void Next()
    {
        if (actions.Count > 0)
        {
            current = actions[0];
            actions.RemoveAt(0);
            current.Start();
        }
    }

    public void interrupt()
    {
        BaseAction running = current;
        clean();
        if (running != null)
        {
            running.Interrupt();
        }
    }

    public void clean()
    {
        current = null;
        actions.Clear();
    }
}
