/*
 * Carries one custom event: a CEventType, a UnityEngine.Object sender and a Hashtable of named
 * parameters. Both constructors make sure the parameter table is never null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// 自定义事件
/// </summary>
public class CBaseEvent
{
    #region Member Variables

    protected Hashtable arguments;
    protected CEventType type;
    protected Object sender;

    #endregion

    #region Accessor

    public CEventType Type
    {
        get { return type; }
        set { type = value; }
    }

    public IDictionary Params
    {
        get { return arguments; }
        // The value is cast with `as`, so assigning any IDictionary that is not a Hashtable stores
        // null.
        set { arguments = value as Hashtable; }
    }

    public Object Sender
    {
        get { return sender; }
        set { sender = value; }
    }

    #endregion

    #region Public Functions

    public override string ToString()
    {
        // Prints the type followed by the sender in brackets, for example "X[null]" when there is
        // no sender.
        return type + "[" + (sender == null ? "null" : sender.ToString()) + "]";
    }

    public CBaseEvent Clone()
    {
        // The clone gets the same Hashtable reference, so parameter changes on either event show
        // up in both.
        return new CBaseEvent(type, arguments, Sender);
    }

    #endregion

    #region Instantiation

    public CBaseEvent(CEventType type, Object sender)
    {
        Type = type;
        Sender = sender;
        if (arguments == null)
        {
            arguments = new Hashtable();
        }
    }

    public CBaseEvent(CEventType type, Hashtable args, Object sender)
    {
        Type = type;
        arguments = args;
        Sender = sender;
        if (arguments == null)
        {
            arguments = new Hashtable();
        }
    }

    #endregion
}
