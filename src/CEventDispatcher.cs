/*
 * One shared dispatcher, created on first request, keeps one multicast delegate per event type.
 * DispatchEvent runs a type's listeners synchronously, in the order they were added.
 */
using System.Collections.Generic;

/// <summary>
/// 事件类型
/// </summary>
public enum CEventType
{
    OnPlayerBeHit
}

public delegate void CEventListenerDelegate(CBaseEvent evt);

/// <summary>
/// 事件分发：按事件类型把事件交给添加的监听者
/// </summary>
public class CEventDispatcher
{
    private static CEventDispatcher _instance;

    public static CEventDispatcher GetInstance()
    {
        return _instance ?? (_instance = new CEventDispatcher());
    }

    private readonly Dictionary<CEventType, CEventListenerDelegate> _listeners =
        new Dictionary<CEventType, CEventListenerDelegate>();

    public void AddEventListener(CEventType type, CEventListenerDelegate listener)
    {
        _listeners.TryGetValue(type, out var listeners);
        // A missing key gives null, and null + listener is just listener. Adding the same listener
        // twice makes it run twice.
        _listeners[type] = listeners + listener;
    }

    public void RemoveEventListener(CEventType type, CEventListenerDelegate listener)
    {
        if (_listeners.TryGetValue(type, out var listeners))
        {
            // Removing the last listener leaves null in the map, which the ?. in DispatchEvent
            // skips.
            _listeners[type] = listeners - listener;
        }
    }

    public void DispatchEvent(CBaseEvent evt)
    {
        if (_listeners.TryGetValue(evt.Type, out var listeners))
        {
            listeners?.Invoke(evt);
        }
    }
}
