/*
 * Keeps the data of five player profiles in parallel arrays, loads it from PlayerPrefs when the
 * component wakes and stores it again when the application quits. Each array has one slot per
 * profile number from 1 to max_profile, and slot 0 is left unused, so every loop runs from 1 up to
 * and including max_profile. The profile in use is akt_profil, a boxed int read from the key
 * "profil_akt"; Set_Konto, Get_Konto and Get_Sterne unbox it to pick their slot. Holding left
 * shift and pressing P opens a debug window that edits string copies of the values and saves them
 * back. Left shift with R, or a row's RESET button, resets profiles through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Needs a LanguageScript on the same GameObject, because Awake fetches it and both Read_Profile
/// and Reset_Profil use it to build default player names.
/// </summary>
[Serializable]
public class ProfilDataScript : MonoBehaviour
{
    /// <summary>
    /// Number of profiles. The arrays are sized max_profile + 1 so that a profile number can index
    /// them directly.
    /// </summary>
    private int max_profile;
    private string[] profil_name;
    private int[] profil_status;
    private int[] profil_konto;
    /// <summary>
    /// profil_finale and the five tank values are only loaded and stored here. The debug window
    /// neither shows nor edits them, and Reset_Profil leaves their stored values as they are.
    /// </summary>
    private int[] profil_finale;
    private int[] profil_truck;
    private int[] profil_tank1;
    private int[] profil_tank2;
    private int[] profil_tank3;
    private int[] profil_tank4;
    private int[] profil_tank5;
    /// <summary>
    /// The four truck purchase arrays are public, but they are loaded, saved and reset exactly like
    /// the private ones.
    /// </summary>
    public int[] profil_truck2_kauf;
    public int[] profil_truck3_kauf;
    public int[] profil_truck4_kauf;
    public int[] profil_truck5_kauf;
    private int[] profil_crane1;
    private int[] profil_bfz1;
    private string[] profil_erledigt;
    /// <summary>
    /// The eingabe arrays hold the text shown in the debug window's fields. Init_Profilfenster
    /// fills them, and the numeric ones become numbers again only when the save button is pressed.
    /// </summary>
    private string[] eingabe_status;
    private string[] eingabe_konto;
    private string[] eingabe_truck;
    private string[] eingabe_crane1;
    private string[] eingabe_bfz1;
    private string[] eingabe_erledigt;
    /// <summary>
    /// Boxed int holding the active profile number, 1 by default. A value below 0 or above
    /// max_profile makes the array lookups in Set_Konto, Get_Konto and Get_Sterne throw.
    /// </summary>
    public System.Object akt_profil;
    /// <summary>
    /// While true, OnGUI draws the debug window on every GUI pass.
    /// </summary>
    private bool winProfil;
    private UnityEngine.Font fntArial16;
    private LanguageScript scriptLang;

    public ProfilDataScript() //constructor
    {
        // Must be set before the allocations below, since each of them reads it.
        max_profile = 5;
        this.profil_name = new string[this.max_profile + 1];
        this.profil_status = new int[this.max_profile + 1];
        this.profil_konto = new int[this.max_profile + 1];
        this.profil_finale = new int[this.max_profile + 1];
        this.profil_truck = new int[this.max_profile + 1];
        this.profil_tank1 = new int[this.max_profile + 1];
        this.profil_tank2 = new int[this.max_profile + 1];
        this.profil_tank3 = new int[this.max_profile + 1];
        this.profil_tank4 = new int[this.max_profile + 1];
        this.profil_tank5 = new int[this.max_profile + 1];
        this.profil_truck2_kauf = new int[this.max_profile + 1];
        this.profil_truck3_kauf = new int[this.max_profile + 1];
        this.profil_truck4_kauf = new int[this.max_profile + 1];
        this.profil_truck5_kauf = new int[this.max_profile + 1];
        this.profil_crane1 = new int[this.max_profile + 1];
        this.profil_bfz1 = new int[this.max_profile + 1];
        this.profil_erledigt = new string[this.max_profile + 1];
        this.eingabe_status = new string[this.max_profile + 1];
        this.eingabe_konto = new string[this.max_profile + 1];
        this.eingabe_truck = new string[this.max_profile + 1];
        this.eingabe_crane1 = new string[this.max_profile + 1];
        this.eingabe_bfz1 = new string[this.max_profile + 1];
        this.eingabe_erledigt = new string[this.max_profile + 1];
    }

    public virtual void Awake()
    {
        // Fetched before Read_Profile runs, because Read_Profile builds the default names through
        // scriptLang.
        this.scriptLang = (LanguageScript) this.GetComponent("LanguageScript");
        this.fntArial16 = (UnityEngine.Font) UnityEngine.Resources.Load("fonts/Arial16");
        this.Read_Profile();
    }

    public virtual void Update()
    {
        // Left shift must be held while P or R goes down. P opens the debug window, and R resets
        // every profile by starting one coroutine per profile number.
        if (UnityEngine.Input.GetKey("left shift"))
        {
            if (UnityEngine.Input.GetKeyDown("p")) this.Init_Profilfenster();
            if (UnityEngine.Input.GetKeyDown("r"))
            {
                for (int i = 1; i <= this.max_profile; ++i) this.StartCoroutine_Auto(this.Reset_Profil(i));
            }
        }
    }

    public virtual void OnGUI()
    {
        if (this.winProfil) this.Draw_Profilfenster();
    }

    /// <summary>
    /// Saves all profiles on quit. This keeps changes that live only in the arrays, such as names
    /// typed into the debug window without pressing save.
    /// </summary>
    public virtual void OnApplicationQuit() => this.Write_Profile();

    /// <summary>
    /// Copies the current numbers into the text buffers before the window opens, so the fields
    /// start with the loaded values. The name column edits profil_name directly and needs no copy.
    /// </summary>
    public virtual void Init_Profilfenster()
    {
        for (int index = 1; index <= this.max_profile; ++index)
        {
            this.eingabe_status[index] = this.profil_status[index].ToString();
            this.eingabe_konto[index] = this.profil_konto[index].ToString();
            this.eingabe_truck[index] = this.profil_truck[index].ToString();
            this.eingabe_crane1[index] = this.profil_crane1[index].ToString();
            this.eingabe_bfz1[index] = this.profil_bfz1[index].ToString();
            this.eingabe_erledigt[index] = this.profil_erledigt[index];
        }
        this.winProfil = true;
    }

    public virtual void Draw_Profilfenster()
    {
        UnityEngine.GUI.skin.label.font = this.fntArial16;
        // The window is 500 by 180 pixels, which fits five rows starting at y 40 plus the button
        // row at y 150.
        UnityEngine.GUI.Window(99, new UnityEngine.Rect(10f, 10f, 500f, 180f),
            id => this.eventWindow(), "Profile DEBUG");
    }

    public virtual void eventWindow()
    {
        UnityEngine.GUI.skin = null;
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperLeft;
        UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 20f, 60f, 20f), "Name");
        UnityEngine.GUI.Label(new UnityEngine.Rect(110f, 20f, 60f, 20f), "St");
        UnityEngine.GUI.Label(new UnityEngine.Rect(140f, 20f, 60f, 20f), "Konto");
        UnityEngine.GUI.Label(new UnityEngine.Rect(190f, 20f, 30f, 20f), "Truck");
        UnityEngine.GUI.Label(new UnityEngine.Rect(220f, 20f, 30f, 20f), "Crane");
        UnityEngine.GUI.Label(new UnityEngine.Rect(250f, 20f, 30f, 20f), "BFZ");
        for (int i = 1; i <= this.max_profile; ++i)
        {
            // Rows are 20 pixels apart starting at y 40: profile 1 sits at 40 and profile 5 at (5
            // - 1) * 20 + 40 = 120, leaving the buttons at 150 below the last row.
            int y = (i - 1) * 20 + 40;
            // Names are written straight into profil_name, so a changed name takes effect at once.
            // The other columns go through the eingabe buffers instead.
            this.profil_name[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(5f, y, 100f, 20f), this.profil_name[i], 30);
            // The last argument caps the text length: two characters for the status, eight for the
            // balance and one each for truck, crane and BFZ.
            this.eingabe_status[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(110f, y, 20f, 20f), this.eingabe_status[i], 2);
            this.eingabe_konto[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(140f, y, 60f, 20f), this.eingabe_konto[i], 8);
            this.eingabe_truck[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(190f, y, 30f, 20f), this.eingabe_truck[i], 1);
            this.eingabe_crane1[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(220f, y, 30f, 20f), this.eingabe_crane1[i], 1);
            this.eingabe_bfz1[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(250f, y, 30f, 20f), this.eingabe_bfz1[i], 1);
            this.eingabe_erledigt[i] = UnityEngine.GUI.TextField(
                new UnityEngine.Rect(290f, y, 120f, 20f), this.eingabe_erledigt[i], 80);
            // Passing i boxes its current value, so the coroutine resets the row whose button was
            // pressed.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(420f, y, 70f, 20f), "RESET"))
                this.StartCoroutine_Auto(this.Reset_Profil(i));
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(5f, 150f, 100f, 20f), "speichern"))
        {
            for (int index = 1; index <= this.max_profile; ++index)
            {
                // A field that is not a number makes parseInt throw, so nothing below runs.
                this.profil_status[index] = UnityBuiltins.parseInt(this.eingabe_status[index]);
                this.profil_konto[index] = UnityBuiltins.parseInt(this.eingabe_konto[index]);
                this.profil_truck[index] = UnityBuiltins.parseInt(this.eingabe_truck[index]);
                this.profil_crane1[index] = UnityBuiltins.parseInt(this.eingabe_crane1[index]);
                this.profil_bfz1[index] = UnityBuiltins.parseInt(this.eingabe_bfz1[index]);
                this.profil_erledigt[index] = this.eingabe_erledigt[index];
            }
            // Writing and then reading back reloads the stored values at once, so the arrays match
            // exactly what PlayerPrefs now holds.
            this.Write_Profile();
            this.Read_Profile();
        }
        // Closes the window without parsing anything. Unsaved number edits stay in the buffers
        // until Init_Profilfenster overwrites them on the next open.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(195f, 150f, 100f, 20f), "beenden")) this.winProfil = false;
    }

    /// <summary>
    /// Sets the active profile's balance and writes it straight to PlayerPrefs under the same key
    /// Write_Profile uses, for example "profil_konto2" when akt_profil is 2, so the value is stored
    /// without a full Write_Profile.
    /// </summary>
    public virtual void Set_Konto(int summe)
    {
        this.profil_konto[RuntimeServices.UnboxInt32(this.akt_profil)] = summe;
        // Adding the boxed profile number to the prefix concatenates them, the same way Prefs_Key
        // builds its keys.
        System.Object o = RuntimeServices.InvokeBinaryOperator("op_Addition", "profil_konto", this.akt_profil);
        if (!(o is string)) o = RuntimeServices.Coerce(o, typeof(string));
        UnityEngine.PlayerPrefs.SetInt((string) o, this.profil_konto[RuntimeServices.UnboxInt32(this.akt_profil)]);
    }

    public virtual int Get_Konto() => this.profil_konto[RuntimeServices.UnboxInt32(this.akt_profil)];

    /// <summary>
    /// Each later rule overwrites the earlier ones, so the last matching rule wins. For example,
    /// truck 3, crane 1, bfz 0 gives 4, while truck 5 with crane 0 and bfz 0 stops at 2. Truck 1
    /// with crane 1, a crane value other than 0 or 1, or bfz 1 without crane 1 and truck at least 4
    /// matches no rule and returns 0.
    /// </summary>
    public virtual int Get_Sterne()
    {
        int truck = this.profil_truck[RuntimeServices.UnboxInt32(this.akt_profil)];
        int crane = this.profil_crane1[RuntimeServices.UnboxInt32(this.akt_profil)];
        int bfz = this.profil_bfz1[RuntimeServices.UnboxInt32(this.akt_profil)];
        int sterne = 0;
        if (truck >= 1 && crane == 0 && bfz == 0) sterne = 1;
        if (truck >= 2 && crane == 0 && bfz == 0) sterne = 2;
        if (truck >= 2 && crane == 1 && bfz == 0) sterne = 3;
        if (truck >= 3 && crane == 1 && bfz == 0) sterne = 4;
        if (truck >= 4 && crane == 1 && bfz == 0) sterne = 5;
        if (truck >= 4 && crane == 1 && bfz == 1) sterne = 6;
        if (truck >= 5 && crane == 1 && bfz == 1) sterne = 7;
        return sterne;
    }

    /// <summary>
    /// Missing keys fall back to defaults: the name becomes the localized player text plus a space
    /// and the number, truck becomes 1, each tank 50, and every other field 0 or an empty string.
    /// </summary>
    public virtual void Read_Profile()
    {
        UnityEngine.Debug.Log("*** Read_Profile()");
        for (int index = 1; index <= this.max_profile; ++index)
        {
            this.profil_name[index] = UnityEngine.PlayerPrefs.GetString(
                "profil_name" + index,
                this.scriptLang._LANG("lang_name_player") + " " + index);
            this.profil_status[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_status" + index, 0);
            this.profil_konto[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_konto" + index, 0);
            this.profil_finale[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_finale" + index, 0);
            this.profil_truck[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_truck" + index, 1);
            this.profil_tank1[index] =
                UnityEngine.PlayerPrefs.GetInt(
                    "profil_tank" + index + "_1", 50);
            this.profil_tank2[index] =
                UnityEngine.PlayerPrefs.GetInt(
                    "profil_tank" + index + "_2", 50);
            this.profil_tank3[index] =
                UnityEngine.PlayerPrefs.GetInt(
                    "profil_tank" + index + "_3", 50);
            this.profil_tank4[index] =
                UnityEngine.PlayerPrefs.GetInt(
                    "profil_tank" + index + "_4", 50);
            this.profil_tank5[index] =
                UnityEngine.PlayerPrefs.GetInt(
                    "profil_tank" + index + "_5", 50);
            this.profil_crane1[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_crane1" + index, 0);
            this.profil_bfz1[index] =
                UnityEngine.PlayerPrefs.GetInt("profil_bfz1" + index, 0);
            this.profil_erledigt[index] = UnityEngine.PlayerPrefs.GetString(
                "profil_erledigt" + index, string.Empty);
            this.profil_truck2_kauf[index] = UnityEngine.PlayerPrefs.GetInt(
                "profil_truck2_kauf" + index, 0);
            this.profil_truck3_kauf[index] = UnityEngine.PlayerPrefs.GetInt(
                "profil_truck3_kauf" + index, 0);
            this.profil_truck4_kauf[index] = UnityEngine.PlayerPrefs.GetInt(
                "profil_truck4_kauf" + index, 0);
            this.profil_truck5_kauf[index] = UnityEngine.PlayerPrefs.GetInt(
                "profil_truck5_kauf" + index, 0);
        }
        // The active profile comes back as a boxed int, defaulting to 1.
        this.akt_profil = UnityEngine.PlayerPrefs.GetInt("profil_akt", 1);
    }

    /// <summary>
    /// Writes every field under the same keys Read_Profile reads, so a read right after a write
    /// restores the same values.
    /// </summary>
    public virtual void Write_Profile()
    {
        UnityEngine.Debug.Log("*** Write_Profile()");
        for (int index = 1; index <= this.max_profile; ++index)
        {
            UnityEngine.PlayerPrefs.SetString("profil_name" + index,
                this.profil_name[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_status" + index,
                this.profil_status[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_konto" + index,
                this.profil_konto[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_finale" + index,
                this.profil_finale[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_truck" + index,
                this.profil_truck[index]);
            UnityEngine.PlayerPrefs.SetInt(
                "profil_tank" + index + "_1",
                this.profil_tank1[index]);
            UnityEngine.PlayerPrefs.SetInt(
                "profil_tank" + index + "_2",
                this.profil_tank2[index]);
            UnityEngine.PlayerPrefs.SetInt(
                "profil_tank" + index + "_3",
                this.profil_tank3[index]);
            UnityEngine.PlayerPrefs.SetInt(
                "profil_tank" + index + "_4",
                this.profil_tank4[index]);
            UnityEngine.PlayerPrefs.SetInt(
                "profil_tank" + index + "_5",
                this.profil_tank5[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_crane1" + index,
                this.profil_crane1[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_bfz1" + index,
                this.profil_bfz1[index]);
            UnityEngine.PlayerPrefs.SetString("profil_erledigt" + index,
                this.profil_erledigt[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_truck2_kauf" + index,
                this.profil_truck2_kauf[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_truck3_kauf" + index,
                this.profil_truck3_kauf[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_truck4_kauf" + index,
                this.profil_truck4_kauf[index]);
            UnityEngine.PlayerPrefs.SetInt("profil_truck5_kauf" + index,
                this.profil_truck5_kauf[index]);
        }
        // Unboxing expects akt_profil to hold an int, which is what Read_Profile stores in it.
        UnityEngine.PlayerPrefs.SetInt("profil_akt", RuntimeServices.UnboxInt32(this.akt_profil));
    }

    /// <summary>
    /// Resets one profile by writing default values straight to PlayerPrefs rather than to the
    /// arrays; the arrays pick them up only when Read_Profile runs a frame later. Finale and tank
    /// keys are left untouched, so their stored values survive the reset.
    /// </summary>
    public virtual IEnumerator Reset_Profil(System.Object nr)
    {
        UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "Reset_Profil() ", nr));
        int index = RuntimeServices.UnboxInt32(nr);
        // The window buffers are cleared as well, so an open debug window shows zeros and an empty
        // text in that row straight away.
        this.eingabe_status[index] = "0";
        this.eingabe_konto[index] = "0";
        this.eingabe_truck[index] = "0";
        this.eingabe_crane1[index] = "0";
        this.eingabe_bfz1[index] = "0";
        this.eingabe_erledigt[index] = string.Empty;

        string nameKey = ProfilDataScript.Prefs_Key("profil_name", nr);
        // Builds the default name the same way Read_Profile does: the localized player text, a
        // space, then the number.
        string nameDefault = ProfilDataScript.Prefs_Key(
            this.scriptLang._LANG("lang_name_player") + " ", nr);
        UnityEngine.PlayerPrefs.SetString(nameKey, nameDefault);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_status", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_konto", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_truck", nr), 1);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_crane1", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_bfz1", nr), 0);
        UnityEngine.PlayerPrefs.SetString(ProfilDataScript.Prefs_Key("profil_erledigt", nr), string.Empty);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_truck2_kauf", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_truck3_kauf", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_truck4_kauf", nr), 0);
        UnityEngine.PlayerPrefs.SetInt(ProfilDataScript.Prefs_Key("profil_truck5_kauf", nr), 0);
        // Each yield resumes on the next frame. Read_Profile has to run before Write_Profile,
        // because writing first would overwrite the reset keys with the old array values.
        yield return null;
        this.Read_Profile();
        yield return null;
        this.Write_Profile();
    }

    /// <summary>
    /// Builds a PlayerPrefs key by adding the boxed number to the prefix, which concatenates them;
    /// for example, "profil_status" and 3 give "profil_status3". A result that is not already a
    /// string is coerced to one.
    /// </summary>
    private static string Prefs_Key(string prefix, System.Object nr)
    {
        System.Object o = RuntimeServices.InvokeBinaryOperator("op_Addition", prefix, nr);
        if (!(o is string)) o = RuntimeServices.Coerce(o, typeof(string));
        return (string) o;
    }
}
