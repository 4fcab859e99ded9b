/*
 * Shows one trailer slot. During an active job it displays the trailer on the truck's road train;
 * otherwise it shows the goods chosen in economy.sel_trailer, with an image, an earnings text and
 * previous/next buttons that cycle the choice.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WidgetTruckCargo : MonoBehaviour
{
    public RawImage image;
    public Text worth;

    public Button buttonPrev;
    public Button buttonNext;

    public int trailerSlot;
    public Texture2D trailerNone;

    public GameScript    game;
    public TruckScript   truck;
    public WirtschaftScript economy;

    CanvasGroup canvasGroup;

    public void NextTrailer(int direction)
    {
        var current = economy.sel_trailer[trailerSlot];

        // Walks the goods in the given direction with wraparound and stops at the first one whose
        // id appears in some db_mp entry's benoetigt list; if it comes back to the start, nothing
        // changes.
        for(int next = NextTrailerIndex(current, direction); next != current; next = NextTrailerIndex(next, direction))
        {
            var trailerId = economy.db_gut[next].id;
            for(int i = 0; i < economy.db_mp.Length; i++)
            {
                var mp = economy.db_mp[i];
                var needs = mp.benoetigt;
                foreach(var need in needs) if(need == trailerId)
                {
                    economy.sel_trailer[trailerSlot] = next;
                    Refresh();
                    return;
                }
            }
        }
    }

    public void Refresh()
    {
        c_gut trailerInfo = null;
        if(IsJobActive())
        {
            if(trailerSlot < truck.road_train_trailers.Count)
            {
                var trailerId = truck.road_train_trailers[trailerSlot];
                trailerInfo = economy.GetGoodsInfo(trailerId);
            }
        }
        else if(trailerSlot < economy.max_trailer)
        {
            var trailerIdx = economy.sel_trailer[trailerSlot];
            trailerInfo = economy.db_gut[trailerIdx];
        }

        if(null == canvasGroup) canvasGroup = GetComponent<CanvasGroup>();
		if(null == trailerInfo)
        {
			image.texture = trailerNone;
			worth.enabled = false;
            // An empty slot is hidden during a job and half transparent otherwise.
            canvasGroup.alpha = IsJobActive() ? 0f : 0.5f;
        }
        else
        {
        	image.texture = trailerInfo.bmp;
			worth.enabled = true;
			worth.text = LanguageScript.Currency(trailerInfo.ertrag);
            canvasGroup.alpha = 1f;
        }

        // Cycling is possible only while the slot shows goods.
        buttonPrev.interactable = null != trailerInfo;
        buttonNext.interactable = null != trailerInfo;
    }

    public void OnEnable()
    {
        // The buttons are hidden while a job runs, since the job's trailers are shown instead.
        buttonPrev.gameObject.SetActive(!IsJobActive());
        buttonNext.gameObject.SetActive(!IsJobActive());
		Refresh();
    }

    bool IsJobActive() => 0 != game.mission_status;

    /// <summary>
    /// With 5 goods, index 4 forward wraps to 0 and index 0 backward wraps to 4; a direction of 0
    /// returns 0.
    /// </summary>
    int NextTrailerIndex(int current, int direction) => direction > 0
	  	? current >= economy.db_gut.Length - 1 ? 0 : current + 1
	  	: direction < 0 ? (current <= 0 ? economy.db_gut.Length - 1 : current - 1)
	  	: 0;
}
