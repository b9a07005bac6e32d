/*
 * Base command bound to the GameApp: GetMain and GetSub return empty strings, Receive does
 * nothing, and Send returns a promise already resolved with null.
 */
using RSG;

public class MsgCmd
{
    protected GameApp app;

    public MsgCmd(GameApp _app)
    {
        app = _app;
    }

    public virtual string GetMain()
    {
        return "";
    }

    public virtual string GetSub()
    {
        return "";
    }

    public virtual IPromise<object> Send(params object[] args)
    {
        var promise = new Promise<object>();
        promise.Resolve(null);
        return promise;
    }

    public virtual void Receive(params object[] args)
    {
    }
}
