/*
 * Refreshes a key-binding page by refreshing every command and axis widget beneath it; both widget
 * lists are looked up on the first refresh and reused afterwards.
 */
using UnityEngine;

[System.Serializable]
public class MenuSettingsKeys : MenuSettingsPage
{
    private WidgetCommandAxis[] axisWidgets;
    private WidgetCommand[] commandWidgets;

    protected override void OnRefresh()
    {
        if (null == commandWidgets)
            commandWidgets = GetComponentsInChildren<WidgetCommand>();
        if (null == axisWidgets)
            axisWidgets = GetComponentsInChildren<WidgetCommandAxis>();

        for (var i = 0; i < commandWidgets.Length; ++i)
            commandWidgets[i].Refresh();
        for (var i = 0; i < axisWidgets.Length; ++i)
            axisWidgets[i].Refresh();
    }
}
