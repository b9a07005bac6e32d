/*
 * Entity base that keeps at most one component per type. AddComponent replaces any earlier
 * component of the same T. GetComponent returns default (null for classes) when there is none.
 * Lookup uses the exact T given to AddComponent, not a base type or an interface.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Observable entity holding one component per type.
/// </summary>
public class BaseEntity : IData
{
    public const string DIE = "die";

    private Dictionary<Type, object> components = new Dictionary<Type, object>();

    public bool isAlive = true;

    public float lifeTime;

    public T GetComponent<T>()
    {
        object component;
        return components.TryGetValue(typeof(T), out component) ? (T)component : default(T);
    }

    public void AddComponent<T>(T component)
    {
        components[typeof(T)] = component;
    }

    public virtual void CleanAction()
    {
    }

    public virtual void die()
    {
    }
}
