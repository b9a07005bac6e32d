using System.Collections.Generic;

/// <summary>
/// A handler of a data event; args is the array given to changeProperty, passed on unchanged.
/// </summary>
public delegate void DataHandler(params object[] args);

/// <summary>
/// Observable data: setters record changes with changeProperty, commit dispatches them to the
/// handlers registered under each event name. The handler store is private, so Newtonsoft leaves it out.
/// </summary>
public class IData
{
    private Dictionary<string, List<DataHandler>> handlers = new Dictionary<string, List<DataHandler>>();
    private List<KeyValuePair<string, object[]>> changes = new List<KeyValuePair<string, object[]>>();

    public void regist(string evt, DataHandler handler)
    {
        if (!handlers.TryGetValue(evt, out var list))
        {
            list = new List<DataHandler>();
            handlers[evt] = list;
        }
        list.Add(handler);
    }

    public void unregist(string evt, DataHandler handler)
    {
        if (handlers.TryGetValue(evt, out var list))
        {
            list.Remove(handler);
        }
    }

    public void changeProperty(string evt, params object[] args)
    {
        changes.Add(new KeyValuePair<string, object[]>(evt, args));
    }

    public void commit()
    {
        var pending = changes;
        changes = new List<KeyValuePair<string, object[]>>();
        foreach (var change in pending)
        {
            if (handlers.TryGetValue(change.Key, out var list))
            {
                foreach (var handler in list.ToArray())
                {
                    handler(change.Value);
                }
            }
        }
    }
}
