using UnityEngine;

[System.Serializable]
public class MenuSettingsPage : Menu
{
    private bool refreshInProgress;

    [SerializeField] protected SetupScript setupScript;

    /// <summary>
    /// The flag stops re-entry. Callbacks fired while OnRefresh writes control values may call
    /// Refresh again without recursing.
    /// </summary>
    public override void Refresh()
    {
        if (refreshInProgress)
            return;
        refreshInProgress = true;
        OnRefresh();
        refreshInProgress = false;
    }

    protected override void OnMenuVisible()
    {
        Refresh();
    }

    protected override void OnRefresh()
    {
    }

    protected override bool IsRefreshInProgress()
    {
        return refreshInProgress;
    }
}
