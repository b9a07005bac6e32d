/*
 * Base class for view mediators: BaseSystem.AddMediator fills the public fields, then calls
 * DoInit, and DoStart if the system has started. Each default hook returns an already-resolved
 * promise.
 */
using System;
using RSG;
using UnityEngine;

public class BaseMediator : MonoBehaviour
{
    [NonSerialized] public GameApp app;
    [NonSerialized] public Stage stage;
    [NonSerialized] public BaseSystem system;
    [NonSerialized] public IData stageData;
    [NonSerialized] public IData systemData;

    public virtual IPromise DoInit()
    {
        return Resolved();
    }

    public virtual IPromise DoStart()
    {
        return Resolved();
    }

    public virtual IPromise DoStop()
    {
        return Resolved();
    }

    private static IPromise Resolved()
    {
        var promise = new Promise();
        promise.Resolve();
        return promise;
    }
}
