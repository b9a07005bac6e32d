// Stands in for the behaviour-tree library: work data, preconditions and an action node.
public class BTWorkData
{
    public T As<T>() where T : BTWorkData
    {
        return (T)this;
    }
}

public abstract class BTPrecondition
{
    public abstract bool IsTrue(BTWorkData wData);
}

public class BTAction
{
    public BTPrecondition precondition;

    public BTAction(BTPrecondition precondition)
    {
        this.precondition = precondition;
    }

    public bool Evaluate(BTWorkData wData)
    {
        return precondition.IsTrue(wData);
    }

    public virtual void Update(BTWorkData wData)
    {
    }

    public virtual void Transition(BTWorkData wData)
    {
    }
}
