/*
 * Buys engine, brake and fuel-consumption upgrades for the selected truck, each stored as a level
 * count. After a purchase, focus moves to the next purchase button in that row. A fully bought row
 * falls through to brakes, then fuel, then Close, chained through ICallable fail callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuTrucksUpgrade : MenuTrucksPage
{
    [SerializeField] private Button closeButton;
    public WidgetTruckUpgrade[] engineUpgrades;
    public WidgetTruckUpgrade[] brakeUpgrades;
    public WidgetTruckUpgrade[] fuelUpgrades;

    /// <summary>
    /// Wraps a plain delegate so it can be passed where SelectNext expects an ICallable.
    /// </summary>
    private sealed class CallableAction : Boo.Lang.ICallable
    {
        private readonly System.Action action;

        public CallableAction(System.Action action)
        {
            this.action = action;
        }

        public object Call(object[] args)
        {
            action();
            return null;
        }
    }

    public void OnUpgradeEngine()
    {
        truckData.motor_upgrade++;
        SelectNextEngine();
        // Refresh then sets every widget in all three rows from the stored levels.
        Refresh();
    }

    public void OnUpgradeBrakes()
    {
        truckData.bremsen_upgrade++;
        SelectNextBrakes();
        Refresh();
    }

    public void OnUpgradeConsumption()
    {
        truckData.verbrauch_upgrade++;
        SelectNextFuel();
        Refresh();
    }

    public void SelectNext(WidgetTruckUpgrade[] widgets, int widgetIndex, Boo.Lang.ICallable onFail)
    {
        // A level at or past the row length means the row is fully bought; for example, level 3
        // with three widgets runs onFail.
        if (widgetIndex < widgets.Length)
        {
            var target = widgets[widgetIndex];
            target.SetLevelPurchased(widgetIndex);
            SelectionManager.instance.Select(target.purchaseButton);
        }
        else if (null != onFail)
            onFail.Call(new object[0]);
    }

    public void SelectNextEngine()
    {
        SelectNext(engineUpgrades, truckData.motor_upgrade, new CallableAction(SelectNextBrakes));
    }

    public void SelectNextBrakes()
    {
        SelectNext(brakeUpgrades, truckData.bremsen_upgrade, new CallableAction(SelectNextFuel));
    }

    public void SelectNextFuel()
    {
        SelectNext(fuelUpgrades, truckData.verbrauch_upgrade, new CallableAction(SelectClose));
    }

    public void SelectClose()
    {
        SelectionManager.instance.Select(closeButton);
    }

    protected override void OnRefresh()
    {
        for (int i = 0; i < engineUpgrades.Length; i++)
        {
            engineUpgrades[i].SetLevelPurchased(truckData.motor_upgrade);
        }
        for (int j = 0; j < brakeUpgrades.Length; j++)
        {
            brakeUpgrades[j].SetLevelPurchased(truckData.bremsen_upgrade);
        }
        for (int k = 0; k < fuelUpgrades.Length; k++)
        {
           fuelUpgrades[k].SetLevelPurchased(truckData.verbrauch_upgrade);
        }
    }
}
