/*
 * Base for truck pages: the selected truck number picks an entry of the truck script's truck_data.
 * Refresh runs the subclass's OnRefresh under a re-entry guard, then has any preview truck check
 * its mods. On hiding, the active truck is repainted and re-checked if it is the one selected, and
 * the truck data are saved.
 */
using UnityEngine;

[System.Serializable]
public class MenuTrucksPage : Menu
{
    public TruckScript truckScript;
    private bool refreshInProgress;
    protected PreviewScript truckPreview;
    private int truckNumber;

    public void SetTruck(int truckNumber)
    {
        // Selecting the same truck again skips the refresh.
        if (this.truckNumber != truckNumber)
        {
            this.truckNumber = truckNumber;
            Refresh();
        }
    }

    protected c_truck_data truckData
    {
        get
        {
            return truckScript.truck_data[truckNumber];
        }
    }

    public override void OnMenuVisible()
    {
        Refresh();
    }

    protected virtual void OnRefresh()
    {
    }

    protected void Refresh()
    {
        if (refreshInProgress)
            return;
        if (null == truckPreview)
            truckPreview = FindObjectOfType<PreviewScript>();
        refreshInProgress = true;
        OnRefresh();
        refreshInProgress = false;
        if (null != truckPreview)
            truckPreview.Check_Truck_MOD();
    }

    protected override void OnMenuHidden()
    {
        if (null != truckScript)
        {
            // update current truck
            if (truckScript.akt_truck == truckNumber)
            {
                truckScript.Setze_LackFarbe();
                truckScript.Check_Truck_MOD(truckNumber);
            }
            truckScript.Save_Truck_Data();
        }
    }
}
