/// <summary>
/// Shows and resets the maintenance state of the selected truck. Each purchase records the truck's
/// current distance in whole kilometres as its last service point, and OnRefresh gives each widget
/// the distance driven since then.
/// </summary>
[System.Serializable]
public class MenuTrucksMaintenance : MenuTrucksPage
{
    public WidgetTruckMaintenance truckBasic;
    public WidgetTruckMaintenance truckOil;
    public WidgetTruckMaintenance truckFilter;
    public WidgetTruckMaintenance truckTires;

    public void OnPurchaseBasic()
    {
        truckData.km_wartung = truckDistance;
        Refresh();
    }

    public void OnPurchaseOil()
    {
        truckData.km_oel = truckDistance;
        Refresh();
    }

    public void OnPurchaseFilter()
    {
        truckData.km_filter = truckDistance;
        Refresh();
    }

    public void OnPurchaseTires()
    {
        truckData.km_reifen = truckDistance;
        Refresh();
    }

    public void OnPurchaseCleaning()
    {
        // Cleaning is recorded, but no widget in OnRefresh shows it.
        truckData.km_lastclean = truckDistance;
        Refresh();
    }
    
    private int truckDistance
    {
        // Integer division truncates, for example 12,999 m gives 12 km.
        get { return truckData.fahr_meter / 1000; }
    }

    protected override void OnRefresh()
    {
        truckBasic.SetDistanceDelta(truckDistance - truckData.km_wartung);
        truckOil.SetDistanceDelta(truckDistance - truckData.km_oel);
        truckFilter.SetDistanceDelta(truckDistance - truckData.km_filter);
        truckTires.SetDistanceDelta(truckDistance - truckData.km_reifen);
    }
}
