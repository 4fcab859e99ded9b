/*
 * Keeps career statistics in static state: a money balance with per-category totals, play time and
 * delivery count, saved to and loaded from PlayerPrefs under fixed keys. Distance is not stored
 * but summed on each call from the bought trucks of the scene's TruckScript.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Career
{
    [Serializable]
    public class Finance
    {
        [Serializable]
        public enum Category
        {
            Delivery,
            DeliveryCancelled,
            Fuel,
            Damage,
            IAP,
            Tow,
            TruckMaintenance,
            TruckPurchase,
            TruckUpgrade
        }
        /// <summary>
        /// Never negative, because Adjust floors it at 0.
        /// </summary>
        private int _balance;

        /// <summary>
        /// Reset and Load give every Category an entry, so Adjust can index it without a
        /// missing-key error.
        /// </summary>
        public Dictionary<Category, int> stats;

        public Finance ()
        {
            stats = new Dictionary<Category, int>();
            Reset();
        }

        [NonSerialized]
        private static string saveBalanceKey = "career_finance_balance";
        public virtual int balance
        {
            get { return _balance; }
        }

        public virtual void Reset ()
        {
            _balance = 0;
            stats.Clear();
            foreach (Category category in Enum.GetValues(typeof(Category)))
            {
                stats.Add(category, 0);
            }
        }
        
        public virtual void Adjust (int amount, Category category)
        {
            // The balance is floored at zero but the category takes the full amount: with balance
            // 100, Adjust(-150, Fuel) leaves balance 0 and Fuel at -150.
            _balance = Mathf.Max(0, _balance + amount);
            stats[category] = stats[category] + amount;
        }

        public override string ToString()
        {
            return LanguageScript.Currency(balance);
        }

        public virtual void Save ()
        {
            PlayerPrefs.SetInt(saveBalanceKey, _balance);
            foreach (Category category in stats.Keys)
            {
                int amount = 0;
                stats.TryGetValue(category, out amount);
                PlayerPrefs.SetInt(ToKey(category), amount);
            }
        }

        public virtual void Load ()
        {
            _balance = PlayerPrefs.GetInt(saveBalanceKey, 0);
            foreach (Category category in Enum.GetValues(typeof(Category)))
            {
                stats[category] = PlayerPrefs.GetInt(ToKey(category), 0);
            }
        }

        private static string ToKey (Category category)
        {
            // TruckMaintenance becomes "career_finance_stats_truckmaintenance"; renaming a
            // Category member changes its key, so Load then reads 0 for it.
            return "career_finance_stats_" + category.ToString().ToLowerInvariant();
        }
    }

    [NonSerialized]
    public static Finance finances = new Finance();

    [NonSerialized]
    public static int timeMs;
    
    [NonSerialized]
    public static int deliveryCount;

    [NonSerialized]
    private static TruckScript truckScript;

    [NonSerialized]
    private static string saveTimeKey = "career_time";

    [NonSerialized]
    private static string saveDeliveryCountKey = "career_delivery_count";

    public static int GetDistanceKM ()
    {
        // The TruckScript is looked up once and cached.
        if (null == truckScript) truckScript = (TruckScript) GameObject.FindObjectOfType(typeof(TruckScript));
        int fahr_meter = 0; 
        for (int n = 0; n < truckScript.truck_data.Length; n++)
        {
            c_truck_data truck_data = truckScript.truck_data[n];
            if (truck_data.gekauft != 0) fahr_meter += truck_data.fahr_meter;
        }
        // Integer division truncates, e.g. 2999 metres gives 2 km.
        return fahr_meter / 1000;
    }

    /// <summary>
    /// Runs after the finances field initializer, so Reset can use it.
    /// </summary>
    static Career ()
    {
        Reset();
    }

    #region Static methods.

    public static void Reset ()
    {
        finances.Reset();
        timeMs = 0;
        deliveryCount = 0;
    }

    public static void Save ()
    {
        finances.Save();
        PlayerPrefs.SetInt(saveTimeKey, timeMs);
        PlayerPrefs.SetInt(saveDeliveryCountKey, deliveryCount);
    }

    public static void Load ()
    {
        finances.Load();
        timeMs = PlayerPrefs.GetInt(saveTimeKey, 0);
        deliveryCount = PlayerPrefs.GetInt(saveDeliveryCountKey, 0);
    }

    #endregion
}
