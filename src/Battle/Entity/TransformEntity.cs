using System.Collections.Generic;

/// <summary>
/// Positioned entity running its actions one after another.
/// </summary>
public class TransformEntity : BaseEntity
{
    public InterruptSequenceQueue actionQueue = new InterruptSequenceQueue();

    /// <summary>
    /// One reusable action of each kind the entity can run.
    /// </summary>
    public List<BaseAction> actionPools = new List<BaseAction>();

    public MoveComponent moveComponent;

    public TransformEntity()
    {
        moveComponent = new MoveComponent();
        AddComponent<MoveComponent>(moveComponent);
    }

    public T GetAction<T>() where T : BaseAction
    {
        return actionPools.Find(a => a is T) as T;
    }

    public void AddAction(BaseAction action)
    {
        actionQueue.addAction(action);
    }

    public override void CleanAction()
    {
        actionQueue.interrupt();
    }

    public virtual void frameUpdate(float delta)
    {
        actionQueue.frameUpdate(delta);
    }

    public virtual void secondUpdate()
    {
    }
}
