/*
 * Base class for stage systems, each owning a mediator list. AddMediator wires a mediator with
 * this system's app, stage and data, initialises it, and starts it if the system already started;
 * RemoveBean stops it. No returned promise is awaited.
 */
using System.Collections.Generic;
using RSG;
using UnityEngine;

public class BaseSystem
{
    public GameApp app;
    public Stage stage;
    public IData stageData;
    public IData systemData;
    public List<BaseMediator> mediators = new List<BaseMediator>();

    /// <summary>
    /// Set by DoStart and never cleared; a subclass override that skips base.DoStart leaves it
    /// false.
    /// </summary>
    private bool started;

    public virtual IPromise DoInit()
    {
        return Resolved();
    }

    public virtual IPromise DoStart()
    {
        started = true;
        // Iterates a copy; a mediator added by a DoStart call is started by AddMediator, since
        // started is already true.
        foreach (var mediator in mediators.ToArray())
        {
            mediator.DoStart();
        }
        return Resolved();
    }

    public virtual IPromise DoStop()
    {
        return Resolved();
    }

    public void AddMediator(BaseMediator mediator)
    {
        mediator.app = app;
        mediator.stage = stage;
        mediator.system = this;
        mediator.stageData = stageData;
        mediator.systemData = systemData;
        mediators.Add(mediator);
        mediator.DoInit();
        if (started)
        {
            mediator.DoStart();
        }
    }

    // Adds the guide steps (UIStepBase) of a view. Walks every child, inactive ones too: guide
    // steps are hidden until shown.
    protected void AddSteps(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            UIStepBase step = child.GetComponent<UIStepBase>();
            if (step != null) AddMediator(step);
            AddSteps(child);
        }
    }

    public void RemoveBean(BaseMediator mediator)
    {
        // A mediator that is not listed is ignored, so removing it twice stops it only once.
        if (!mediators.Remove(mediator))
        {
            return;
        }
        mediator.DoStop();
    }

    private static IPromise Resolved()
    {
        var promise = new Promise();
        promise.Resolve();
        return promise;
    }
}
