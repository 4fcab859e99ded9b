/*
 * Edits the paint, door sign, plate sign and driver name of the selected truck. Each colour slider
 * changes one channel of truckColorHSV, converts it to RGB into the truck data and calls
 * RefreshColor. That method reads the stored RGB back into the sliders and swatches and repaints
 * any preview truck.
 */
using ColorExtensions;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuTrucksDesign : MenuTrucksPage
{
    // ui
    public WidgetImageResourceSelector doorSelector;
    public WidgetImageResourceSelector plateSelector;
    public InputField signField;
    public Image doorSwatch;
    public Slider colorHueSlider;
    public Slider colorSaturationSlider;
    public Slider colorValueSlider;
    public Image colorSaturationSwatch;
    public Image colorValueSwatch;
    /// <summary>
    /// Holds hue, saturation and value in its r, g and b channels, not a colour meant for display.
    /// </summary>
    private Color truckColorHSV = Color.black;

    public void SetTruckDoor(string signName)
    {
        truckData.sign_door = signName;
        Refresh();
    }

    public void SetTruckName(string signName)
    {
        truckData.sign_driver = signName;
        Refresh();
    }

    public void SetTruckPlate(string signName)
    {
        truckData.sign_plate = signName;
        Refresh();
    }

    public void SetColorHue(float hue)
    {
        truckColorHSV.r = hue;
        // The stored paint is rewritten on every slider move, not only when the page closes.
        truckData.lack_col = truckColorHSV.FromHSV();
        RefreshColor();
    }

    public void SetColorSaturation(float saturation)
    {
        truckColorHSV.g = saturation;
        truckData.lack_col = truckColorHSV.FromHSV();
        RefreshColor();
    }

    public void SetColorValue(float value)
    {
        truckColorHSV.b = value;
        truckData.lack_col = truckColorHSV.FromHSV();
        RefreshColor();
    }

    protected override void OnRefresh()
    {
        doorSelector.SetImage(truckData.sign_door);
        plateSelector.SetImage(truckData.sign_plate);
                
        signField.text = truckData.sign_driver;

        RefreshColor();
    }

    private void RefreshColor()
    {
        var c = truckData.lack_col;
        // The previous hue and saturation are kept so they can survive the round trip through RGB.
        var chosen = truckColorHSV;
        truckColorHSV = c.AsHSV();
        // Grey and black carry no hue, and black no saturation either: the chosen ones stay.
        if (truckColorHSV.g == 0) truckColorHSV.r = chosen.r;
        if (truckColorHSV.b == 0) truckColorHSV.g = chosen.g;
        // For pure white the hue slider is left where it was, with saturation pinned to 0 and
        // value to 1.
        if (c == Color.white)
        {
            colorSaturationSlider.value = 0;
            colorValueSlider.value = 1;  
        }
        else
        {
            colorHueSlider.value = truckColorHSV.r;
            colorSaturationSlider.value = truckColorHSV.g;
            colorValueSlider.value = truckColorHSV.b;
        }

        // The saturation track shows the hue at full strength, and the value track shows hue and
        // saturation at full brightness.
        colorSaturationSwatch.color =
            new Color(colorHueSlider.value, 1, 1).FromHSV();
        colorValueSwatch.color =
            new Color(colorHueSlider.value, colorSaturationSlider.value, 1).FromHSV();

        doorSwatch.color = c;

        // The preview truck, when there is one, is repainted on every colour change.
        if (null != truckPreview)
            truckPreview.Setze_LackFarbe(truckData.lack_col);
    }
}
