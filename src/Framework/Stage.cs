/*
 * A stage owns its systems. AddSystem wires a system with the app, this stage and data, then calls
 * DoInit and DoStart without awaiting them. RemoveBean stops every mediator before the system, and
 * DoStop removes all systems.
 */
using System.Collections.Generic;

public class Stage
{
    public IData stageData;
    public GameApp app;
    public List<BaseSystem> systems = new List<BaseSystem>();

    public virtual void DoStart()
    {
    }

    public virtual void DoStop()
    {
        // Copies the list, since RemoveBean removes from it during the loop.
        foreach (var system in systems.ToArray())
        {
            RemoveBean(system);
        }
    }

    public void AddSystem(BaseSystem system)
    {
        AddSystem(system, null);
    }

    public void AddSystem(BaseSystem system, IData data)
    {
        system.app = app;
        system.stage = this;
        system.stageData = stageData;
        system.systemData = data;
        systems.Add(system);
        system.DoInit();
        system.DoStart();
    }

    public void RemoveBean(BaseSystem system)
    {
        if (!systems.Remove(system))
        {
            return;
        }
        foreach (var mediator in system.mediators.ToArray())
        {
            system.RemoveBean(mediator);
        }
        system.DoStop();
    }

    public T GetBean<T>() where T : BaseSystem
    {
        foreach (var system in systems)
        {
            // Returns the first system assignable to T, subclasses included, or null when none
            // matches.
            if (system is T found)
            {
                return found;
            }
        }
        return null;
    }
}
