using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Globalization;
[System.Serializable]
public class LanguageScript : MonoBehaviour
{
    [System.NonSerialized]
    public static string lang_pfad;

    public LanguageScript()
    {
    }

    [System.NonSerialized]
    private static Dictionary<string, string> strings = new Dictionary<string, string>();
    [System.NonSerialized]
    private static CultureInfo culture;

    public static void Init()
    {
        // The table is loaded once, and its being non-empty is the only guard. If no file is found
        // even for English, it stays empty and loading is retried on every call.
        if (strings.Count>0)
        {
            return ;
        }
 SystemLanguage alt_lang;
 // The system language is kept whenever the Steam language name matches none of the names below.
 alt_lang  =   Application . systemLanguage ;

        string alt_string = Steamworks.SteamApps.GetCurrentGameLanguage();
        alt_string = alt_string.ToLowerInvariant();
 string alt = alt_string; 
     {
                // These are Steam language names. brazilian and portuguese both map to Portuguese,
                // and schinese and tchinese both map to Chinese.
                if (alt == "arabic")
                    alt_lang = SystemLanguage.Arabic ;
                else if (alt == "brazilian")
                    alt_lang = SystemLanguage.Portuguese ;
                else if (alt == "bulgarian")
                    alt_lang = SystemLanguage.Bulgarian ;
                else if (alt == "czech")
                    alt_lang = SystemLanguage.Czech ;
                else if (alt == "danish")
                    alt_lang = SystemLanguage.Danish ;
                else if (alt == "dutch")
                    alt_lang = SystemLanguage.Dutch ;
                else if (alt == "english")
                    alt_lang = SystemLanguage.English ;
                else if (alt == "finnish")
                    alt_lang = SystemLanguage.Finnish ;
                else if (alt == "french")
                    alt_lang = SystemLanguage.French ;
                else if (alt == "german")
                    alt_lang = SystemLanguage.German ;
                else if (alt == "greek")
                    alt_lang = SystemLanguage.Greek ;
                else if (alt == "hungarian")
                    alt_lang = SystemLanguage.Hungarian ;
                else if (alt == "italian")
                    alt_lang = SystemLanguage.Italian ;
                else if (alt == "japanese")
                    alt_lang = SystemLanguage.Japanese ;
                else if (alt == "koreana")
                    alt_lang = SystemLanguage.Korean ;
                else if (alt == "norwegian")
                    alt_lang = SystemLanguage.Norwegian ;
                else if (alt == "polish")
                    alt_lang = SystemLanguage.Polish ;
                else if (alt == "portuguese")
                    alt_lang = SystemLanguage.Portuguese ;
                else if (alt == "romanian")
                    alt_lang = SystemLanguage.Romanian ;
                else if (alt == "russian")
                    alt_lang = SystemLanguage.Russian ;
                else if (alt == "schinese")
                    alt_lang = SystemLanguage.Chinese ;
                else if (alt == "spanish")
                    alt_lang = SystemLanguage.Spanish ;
                else if (alt == "swedish")
                    alt_lang = SystemLanguage.Swedish ;
                else if (alt == "tchinese")
                    alt_lang = SystemLanguage.Chinese ;
                else if (alt == "thai")
                    alt_lang = SystemLanguage.Thai ;
                else if (alt == "turkish")
                    alt_lang = SystemLanguage.Turkish ;
                else if (alt == "ukrainian")
                    alt_lang = SystemLanguage.Ukrainian ;
    }
        SetLanguage( alt_lang );
    }

    /// <summary> <para>Returns the localized string associated with the given <code>stringId</code>.</para></summary>
    public static string Text(string stringId)
    {
        Init();
        string my_str = null;
        if (strings.TryGetValue(stringId, out my_str))
        {
            return my_str;
        }
        else
        {
            Debug.LogWarning(RuntimeServices.op_Addition("LANG: Missing a string for ", stringId));
            // A missing id is logged and returned as is, so the key shows on screen instead of
            // failing.
            return stringId;
        }
    }

    private static void SetLanguage(SystemLanguage language)
    {
        // The path uses the enum name, e.g. localized/German/in_game.
        lang_pfad  =  RuntimeServices . op_Addition ( "localized/", language ); 
        TextAsset alt_file = ((TextAsset ) Resources . Load ( RuntimeServices . op_Addition ( lang_pfad, "/in_game" ) )); 
        if ( (null == alt_file)  )
        {
            Debug.Log(RuntimeServices.op_Addition("LANG: No strings found for ", language));
            // The English check ends the recursion when the English file is missing too.
            if (!(SystemLanguage.English == language))
            {
                Debug.Log("LANG: Defaulting to English");
                SetLanguage(SystemLanguage.English);
            }
        }
        else
        {
            strings.Clear();
            // Each line is "id;text". Lines starting with // and lines of three characters or
            // fewer are skipped. Only the first two fields are used, and a literal \n in the text
            // becomes a line break.
            string[] alt = alt_file.text.Split("\n"[0]);
            for (int my_i = 0; my_i < alt.Length; my_i++) 
            {
                if (alt[my_i].StartsWith("//"))
                {
                    continue;
                }
                if (alt[my_i].Length > 3)
                {
                    string[] alt_str = alt[my_i].Split(';');
                    string alt_stringId = alt_str[0];
                    string alt_useString = alt_str[1];
                    alt_useString = alt_useString.Replace("\\n", "\n");
                    try
                    {
                        strings.Add(alt_stringId, alt_useString);
                    }
                    catch (ArgumentException e)
                    {
                        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("LANG: Error loading string: ", alt_stringId), "\n"), e));
                    }
                }
            }
            string alt_culture_string = String.Empty;
            // The culture sets the grouping, currency and time separators. Languages not listed
            // fall back to en-US.
            switch (language)
            {
                case SystemLanguage.Chinese:
                    alt_culture_string = "zh";
                    break;
                case SystemLanguage.French:
                    alt_culture_string = "fr";
                    break;
                case SystemLanguage.German:
                    alt_culture_string = "de";
                    break;
                case SystemLanguage.Italian:
                    alt_culture_string = "it";
                    break;
                case SystemLanguage.Japanese:
                    alt_culture_string = "ja";
                    break;
                case SystemLanguage.Polish:
                    alt_culture_string = "pl";
                    break;
                case SystemLanguage.Russian:
                    alt_culture_string = "ru";
                    break;
                case SystemLanguage.Spanish:
                    alt_culture_string = "es";
                    break;
                default:
                    alt_culture_string = "en-US";
                    break;
            }
            try
            {
                culture = CultureInfo.CreateSpecificCulture(alt_culture_string);
            }
            catch (Exception)
            {
                // If the culture name cannot be created, the machine's current culture is used.
                culture = CultureInfo.CurrentCulture;
            }
        }
    }

    /// <summary> <para>Returns a localized currency string (i.e. 1.000 CR ) for the given <code>number</code>.</para></summary>
    public static string Currency(float number)
    {
        Init();
        // C0 means currency with no decimals. For 1000, en-US gives "$1,000", which becomes "CR
        // 1,000", while German gives "1.000 €", which becomes "1.000 CR ".
        string alt = number . ToString ( "C0", culture ); 
        return alt  .  Replace ( culture . NumberFormat . CurrencySymbol, "CR " );
    }

    /// <summary> <para>Returns a time HH:MM:SS string for the given <code>seconds</code>.</para></summary>
    public static string TimeSpanS(int seconds)
    {
        Init();
        // For 3725 seconds this gives "01:02:05". From 24 hours on, a "d." day prefix is added,
        // and only the colons take the culture's separator.
        string alt_ts = TimeSpan . FromSeconds ( seconds  ) . ToString (); 
        return alt_ts  .  Replace ( ":", culture . DateTimeFormat . TimeSeparator );
    }

    public virtual string _LANG(string stringId)
    {
        return ( Text ( stringId ) );
    }

    public virtual void Main()
    {
    }
}
