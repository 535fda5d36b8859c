/*
 * A plain singleton, not a component, that maps each panel name to that panel's widgets by name.
 * Registering an existing widget name replaces the older object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI控件管理：按面板名和控件名保存UIBehaviour注册的控件
/// </summary>
public class UIManager
{
    private static UIManager _instance;

    public static UIManager Instance
    {
        get { return _instance ?? (_instance = new UIManager()); }
    }

    private readonly Dictionary<string, Dictionary<string, GameObject>> _panels =
        new Dictionary<string, Dictionary<string, GameObject>>();

    public void AddGameObject(string panelName, string widgetName, GameObject widget)
    {
        if (!_panels.TryGetValue(panelName, out var widgets))
        {
            widgets = new Dictionary<string, GameObject>();
            _panels[panelName] = widgets;
        }
        widgets[widgetName] = widget;
    }

    /// <summary>
    /// 没有注册的控件返回null
    /// </summary>
    public GameObject GetWidget(string panelName, string widgetName)
    {
        if (_panels.TryGetValue(panelName, out var widgets) && widgets.TryGetValue(widgetName, out var widget))
        {
            return widget;
        }
        return null;
    }

    public void RemovePanel(string panelName)
    {
        // Removing an unknown panel does nothing. The widget objects are not destroyed, only
        // dropped from the map.
        _panels.Remove(panelName);
    }
}
