/*
 * Loads a localized string table once into static state and serves string lookups, currency and
 * time formatting from it. Init takes the language from Steam's game language, falling back to the
 * system language, and SetLanguage reads "localized/<language>/in_game" from Resources, parses
 * semicolon-separated lines into the dictionary and picks a matching CultureInfo. Every public
 * static helper calls Init first, so no separate setup call is needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Globalization;
[System.Serializable]
public class LanguageScript : MonoBehaviour
{
    /// <summary>
    /// Resource folder of the active language, such as "localized/German"; it is set on every
    /// SetLanguage attempt, including failed ones.
    /// </summary>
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
        // A non-empty table means loading already succeeded; if no file could be loaded, the table
        // stays empty and the next call tries again.
        if (strings.Count>0)
        {
            return ;
        }
 SystemLanguage lang;
 lang  =   Application . systemLanguage ;

        string steam_lang = Steamworks.SteamApps.GetCurrentGameLanguage();
        steam_lang = steam_lang.ToLowerInvariant();
     {
                // Steam's language name overrides the system language only on an exact match; any
                // other name keeps Application.systemLanguage. Both "brazilian" and "portuguese"
                // map to Portuguese, and "schinese" and "tchinese" both map to Chinese.
                if (steam_lang == "arabic")
                    lang = SystemLanguage.Arabic ;
                else if (steam_lang == "brazilian")
                    lang = SystemLanguage.Portuguese ;
                else if (steam_lang == "bulgarian")
                    lang = SystemLanguage.Bulgarian ;
                else if (steam_lang == "czech")
                    lang = SystemLanguage.Czech ;
                else if (steam_lang == "danish")
                    lang = SystemLanguage.Danish ;
                else if (steam_lang == "dutch")
                    lang = SystemLanguage.Dutch ;
                else if (steam_lang == "english")
                    lang = SystemLanguage.English ;
                else if (steam_lang == "finnish")
                    lang = SystemLanguage.Finnish ;
                else if (steam_lang == "french")
                    lang = SystemLanguage.French ;
                else if (steam_lang == "german")
                    lang = SystemLanguage.German ;
                else if (steam_lang == "greek")
                    lang = SystemLanguage.Greek ;
                else if (steam_lang == "hungarian")
                    lang = SystemLanguage.Hungarian ;
                else if (steam_lang == "italian")
                    lang = SystemLanguage.Italian ;
                else if (steam_lang == "japanese")
                    lang = SystemLanguage.Japanese ;
                else if (steam_lang == "koreana")
                    lang = SystemLanguage.Korean ;
                else if (steam_lang == "norwegian")
                    lang = SystemLanguage.Norwegian ;
                else if (steam_lang == "polish")
                    lang = SystemLanguage.Polish ;
                else if (steam_lang == "portuguese")
                    lang = SystemLanguage.Portuguese ;
                else if (steam_lang == "romanian")
                    lang = SystemLanguage.Romanian ;
                else if (steam_lang == "russian")
                    lang = SystemLanguage.Russian ;
                else if (steam_lang == "schinese")
                    lang = SystemLanguage.Chinese ;
                else if (steam_lang == "spanish")
                    lang = SystemLanguage.Spanish ;
                else if (steam_lang == "swedish")
                    lang = SystemLanguage.Swedish ;
                else if (steam_lang == "tchinese")
                    lang = SystemLanguage.Chinese ;
                else if (steam_lang == "thai")
                    lang = SystemLanguage.Thai ;
                else if (steam_lang == "turkish")
                    lang = SystemLanguage.Turkish ;
                else if (steam_lang == "ukrainian")
                    lang = SystemLanguage.Ukrainian ;
    }
        SetLanguage( lang );
    }

    /// <summary> <para>Returns the localized string associated with the given <code>stringId</code>.</para></summary>
    public static string Text(string stringId)
    {
        Init();
        string text = null;
        if (strings.TryGetValue(stringId, out text))
        {
            return text;
        }
        else
        {
            Debug.LogWarning("LANG: Missing a string for " + stringId);
            // A missing id is returned unchanged, so the raw key shows on screen instead of
            // failing.
            return stringId;
        }
    }

    private static void SetLanguage(SystemLanguage language)
    {
        // The enum name forms the folder, so SystemLanguage.German gives
        // "localized/German/in_game".
        lang_pfad  =  "localized/" + language; 
        TextAsset file = ((TextAsset ) Resources . Load ( lang_pfad + "/in_game" )); 
        if ( (null == file)  )
        {
            Debug.Log("LANG: No strings found for " + language);
            // Falls back to English at most once; if English is missing too, the recursion stops
            // with the table left empty.
            if (!(SystemLanguage.English == language))
            {
                Debug.Log("LANG: Defaulting to English");
                SetLanguage(SystemLanguage.English);
            }
        }
        else
        {
            strings.Clear();
            string[] lines = file.text.Split('\n');
            for (int i = 0; i < lines.Length; i++) 
            {
                if (lines[i].StartsWith("//"))
                {
                    continue;
                }
                // Lines starting with "//" are comments, and lines of three characters or fewer
                // are treated as blank.
                if (lines[i].Length > 3)
                {
                    string[] fields = lines[i].Split(';');
                    string id = fields[0];
                    // The format is id;text, and a literal backslash-n in the text becomes a real
                    // line break.
                    string text = fields[1];
                    text = text.Replace("\\n", "\n");
                    try
                    {
                        // A duplicate id makes Add throw; the first value stays and the duplicate
                        // is only logged.
                        strings.Add(id, text);
                    }
                    catch (ArgumentException e)
                    {
                        Debug.Log("LANG: Error loading string: " + id + "\n" + e);
                    }
                }
            }
            string culture_name = String.Empty;
            switch (language)
            {
                case SystemLanguage.Chinese:
                    culture_name = "zh";
                    break;
                case SystemLanguage.French:
                    culture_name = "fr";
                    break;
                case SystemLanguage.German:
                    culture_name = "de";
                    break;
                case SystemLanguage.Italian:
                    culture_name = "it";
                    break;
                case SystemLanguage.Japanese:
                    culture_name = "ja";
                    break;
                case SystemLanguage.Polish:
                    culture_name = "pl";
                    break;
                case SystemLanguage.Russian:
                    culture_name = "ru";
                    break;
                case SystemLanguage.Spanish:
                    culture_name = "es";
                    break;
                default:
                    // Any language without an entry here, including Portuguese or Korean, formats
                    // numbers and times as en-US.
                    culture_name = "en-US";
                    break;
            }
            try
            {
                // CreateSpecificCulture turns a neutral name such as "de" into a specific culture
                // like de-DE; if it throws, the current culture is used.
                culture = CultureInfo.CreateSpecificCulture(culture_name);
            }
            catch (Exception)
            {
                culture = CultureInfo.CurrentCulture;
            }
        }
    }

    /// <summary> <para>Returns a localized currency string (i.e. 1.000 CR ) for the given <code>number</code>.</para></summary>
    public static string Currency(float number)
    {
        Init();
        // "C0" formats as currency with no decimals, and the symbol is then swapped for "CR ":
        // under en-US, 1234 gives "$1,234" and then "CR 1,234", and under de-DE, "1.234 €" becomes
        // "1.234 CR ".
        string text = number . ToString ( "C0", culture ); 
        return text  .  Replace ( culture . NumberFormat . CurrencySymbol, "CR " );
    }

    /// <summary> <para>Returns a time HH:MM:SS string for the given <code>seconds</code>.</para></summary>
    public static string TimeSpanS(int seconds)
    {
        Init();
        // TimeSpan prints hh:mm:ss, with a day prefix from 86400 seconds on; for example, 3725
        // gives "01:02:05" before the colons are replaced by the culture's time separator.
        string text = TimeSpan . FromSeconds ( seconds  ) . ToString (); 
        return text  .  Replace ( ":", culture . DateTimeFormat . TimeSeparator );
    }

    /// <summary>
    /// Instance wrapper around Text for callers that hold a component reference.
    /// </summary>
    public virtual string _LANG(string stringId)
    {
        return ( Text ( stringId ) );
    }

    public virtual void Main()
    {
    }
}
