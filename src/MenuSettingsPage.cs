/*
 * Base for settings pages: Refresh runs the subclass's OnRefresh behind a flag that drops nested
 * calls, so UI callbacks fired while widgets update can check IsRefreshInProgress.
 */
using UnityEngine;

[System.Serializable]
public class MenuSettingsPage : Menu
{
    private bool refreshInProgress;

    [SerializeField] protected SetupScript setupScript;

    public void Refresh()
    {
        if (refreshInProgress)
            return;
        refreshInProgress = true;
        OnRefresh();
        refreshInProgress = false;
    }

    public override void OnMenuVisible()
    {
        Refresh();
    }

    protected virtual void OnRefresh()
    {
    }

    protected bool IsRefreshInProgress()
    {
        return refreshInProgress;
    }
}
