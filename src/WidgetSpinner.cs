/*
 * A Selectable that steps through a string list with previous and next buttons, shows the item in
 * a label (optionally localized) and raises onChange with its index. Left and right navigation
 * clicks the buttons, and the buttons keep the highlight color while the spinner or either button
 * is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Events = UnityEngine.Events;

[System.Serializable]
public class WidgetSpinner : Selectable
{
    [System.Serializable] public class UnityEventInt : Events.UnityEvent<int> {}

    [SerializeField] Text label;
    [SerializeField] Button buttonPrev;
    [SerializeField] Button buttonNext;
    [SerializeField] bool localize;

    public string[] items;

    public UnityEventInt onChange;

    int itemIndex = -1;

    public void SelectNext(int dir)
    {
        // Mathf.Sign returns 1 for 0, so a zero step also moves forward; any positive step moves
        // one forward, so 5 acts as 1, and stepping forward from the last item wraps to 0.
        dir = Mathf.RoundToInt(Mathf.Sign(dir));
        var idx = itemIndex + dir;
			 if (idx < 0          ) idx = items.Length - 1;
		else if (items.Length == idx) idx = 0;
        Select(idx);
    }

    public void Select(int index)
    {
		// Out-of-range indices are clamped; the label and onChange update only when a label is
		// assigned.
		index = Mathf.Clamp(index, 0, items.Length - 1);

        if (itemIndex != index)
        {
            itemIndex = index;

            if(null != label)
            {
                var item = items[itemIndex];
                label.text = localize ? LanguageScript.Text(item) : item;
                onChange.Invoke(itemIndex);
            }
        }
    }

	public int GetSelectedIndex() => itemIndex;

	public override void OnSelect(BaseEventData data)
	{
		SetButtonColor(colors.highlightedColor);
	}

	public void Update()
	{
		var eventSystem = EventSystem.current;
		if (null == eventSystem) return;
		var selectedObj = eventSystem.currentSelectedGameObject;
		// Once focus leaves the spinner and both of its buttons, the highlight is cleared.
		if (gameObject != selectedObj && buttonPrev.gameObject != selectedObj && buttonNext.gameObject != selectedObj)
		{
			SetButtonColor(colors.normalColor);
		}
	}

	void SetButtonColor(Color color)
	{
        var c = buttonPrev.colors;
        c.normalColor = color;
        buttonPrev.colors = c;
        
        c = buttonNext.colors;
        c.normalColor = color;
        buttonNext.colors = c;
	}

    public override void OnMove(AxisEventData axisData)
    {
        var moveDir = axisData.moveDir;

             if (moveDir == MoveDirection.Left ) buttonPrev.onClick.Invoke();
        else if (moveDir == MoveDirection.Right) buttonNext.onClick.Invoke();
        else                                      base.OnMove(axisData);
    }
}
