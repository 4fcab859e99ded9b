// Stand-in for the cInput key-binding library (outside code, not available here): a small working
// replacement. Each named key holds two Unity key names (slot 1 primary, slot 2 secondary), read
// through Input; axes are built from one or two named keys. ChangeKey binds the next key pressed.
// Bindings, axis sensitivity and inversion are kept in PlayerPrefs, so the next start restores them.
// Init puts a "cInput" object in the world, whose Update moves the axes and scans for keys.
using System;
using System.Collections.Generic;
using UnityEngine;

public class cInput : MonoBehaviour
{
	private class Binding
	{
		public string name;
		public string[] keys = new string[3];
	}

	private class Axis
	{
		public string negative;
		public string positive;
		public float sensitivity;
		public float gravity;
		public bool inverted;
		public float value;
	}

	private static readonly List<Binding> bindings = new List<Binding>();
	private static readonly Dictionary<string, Axis> axes = new Dictionary<string, Axis>();
	private static cInput instance;
	private static Binding scanBinding;
	private static int scanSlot;
	private static bool scanMouseButtons;
	private static bool scanJoyButtons;
	private static bool scanKeyboard;

	public static bool scanning
	{
		get { return scanBinding != null; }
	}

	public static int length
	{
		get { return bindings.Count; }
	}

	public static void Init()
	{
		if (instance != null)
		{
			return;
		}
		GameObject go = new GameObject("cInput");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<cInput>();
		scanBinding = null;
	}

	// The given keys are defaults: a binding saved earlier wins.
	public static void SetKey(string name, string primary, string secondary)
	{
		Binding binding = Find(name);
		if (binding == null)
		{
			binding = new Binding();
			binding.name = name;
			bindings.Add(binding);
		}
		binding.keys[1] = PlayerPrefs.GetString(PrefsKey(name, "1"), primary);
		binding.keys[2] = PlayerPrefs.GetString(PrefsKey(name, "2"), secondary);
	}

	public static void SetAxis(string name, string positive, float sensitivity, float gravity)
	{
		SetAxis(name, null, positive, sensitivity, gravity);
	}

	// Like Unity's digital axes: the value moves toward the held direction at sensitivity units a
	// second and back to 0 at gravity units a second. A sensitivity saved earlier wins.
	public static void SetAxis(string name, string negative, string positive, float sensitivity, float gravity)
	{
		Axis axis = new Axis();
		axis.negative = negative;
		axis.positive = positive;
		axis.sensitivity = PlayerPrefs.GetFloat(PrefsKey(name, "sensitivity"), sensitivity);
		axis.gravity = gravity;
		axis.inverted = PlayerPrefs.GetInt(PrefsKey(name, "inverted"), 0) == 1;
		axes[name] = axis;
	}

	public static bool GetKeyDown(string name)
	{
		Binding binding = Find(name);
		return Down(binding.keys[1]) || Down(binding.keys[2]);
	}

	public static bool GetKeyUp(string name)
	{
		Binding binding = Find(name);
		return Up(binding.keys[1]) || Up(binding.keys[2]);
	}

	public static float GetAxis(string name)
	{
		Axis axis = axes[name];
		return axis.inverted ? -axis.value : axis.value;
	}

	public static float GetAxisSensitivity(string name)
	{
		return axes[name].sensitivity;
	}

	public static void SetAxisSensitivity(string name, float sensitivity)
	{
		axes[name].sensitivity = sensitivity;
		PlayerPrefs.SetFloat(PrefsKey(name, "sensitivity"), sensitivity);
	}

	public static bool AxisInverted(string name)
	{
		return axes[name].inverted;
	}

	public static void AxisInverted(string name, bool inverted)
	{
		axes[name].inverted = inverted;
		PlayerPrefs.SetInt(PrefsKey(name, "inverted"), inverted ? 1 : 0);
	}

	// Slot 0 is the key's name, slots 1 and 2 its bound keys; a slot waiting for a key shows "...".
	public static string GetText(int index, int slot)
	{
		return GetText(bindings[index].name, slot);
	}

	public static string GetText(string name, int slot)
	{
		if (slot == 0)
		{
			return name;
		}
		if (scanning && scanBinding.name == name && scanSlot == slot)
		{
			return "...";
		}
		return Find(name).keys[slot];
	}

	public static void ChangeKey(int index, int slot)
	{
		ChangeKey(bindings[index].name, slot, false, true, false, true, true);
	}

	// Waits for the next key of an allowed kind and binds it to the slot. Axes are never taken:
	// there is no analogue device here.
	public static void ChangeKey(string name, int slot, bool allowMouseAxis, bool allowMouseButtons, bool allowJoyAxis, bool allowJoyButtons, bool allowKeyboard)
	{
		Init();
		scanBinding = Find(name);
		scanSlot = slot;
		scanMouseButtons = allowMouseButtons;
		scanJoyButtons = allowJoyButtons;
		scanKeyboard = allowKeyboard;
	}

	public void Update()
	{
		foreach (Axis axis in axes.Values)
		{
			float target = Held(axis.positive) - (axis.negative == null ? 0f : Held(axis.negative));
			float speed = target == 0f ? axis.gravity : axis.sensitivity;
			axis.value = Mathf.MoveTowards(axis.value, target, speed * Time.deltaTime);
		}
		// A scan ends the frame after its key is taken: until then `scanning` stays on, so labels that
		// follow it show the new key and the key is not taken as a command as well.
		if (scanSlot == 0)
		{
			scanBinding = null;
		}
		if (scanning)
		{
			Scan();
		}
	}

	private static void Scan()
	{
		foreach (KeyCode code in Enum.GetValues(typeof(KeyCode)))
		{
			string key = code.ToString();
			if (code != KeyCode.None && Input.GetKeyDown(code) && Allowed(key))
			{
				scanBinding.keys[scanSlot] = key;
				PlayerPrefs.SetString(PrefsKey(scanBinding.name, scanSlot.ToString()), key);
				scanSlot = 0;
				return;
			}
		}
	}

	private static bool Allowed(string key)
	{
		if (key.StartsWith("Mouse"))
		{
			return scanMouseButtons;
		}
		if (key.StartsWith("Joystick"))
		{
			return scanJoyButtons;
		}
		return scanKeyboard;
	}

	private static Binding Find(string name)
	{
		return bindings.Find(b => b.name == name);
	}

	private static float Held(string name)
	{
		Binding binding = Find(name);
		return Pressed(binding.keys[1]) || Pressed(binding.keys[2]) ? 1f : 0f;
	}

	// Key names are KeyCode names ("G", "UpArrow", "Joystick1Button1"); names of joystick axes
	// ("Joy1 Axis 1-") and "None" are never pressed.
	private static bool Pressed(string key)
	{
		KeyCode code;
		return Enum.TryParse(key, out code) && code != KeyCode.None && Input.GetKey(code);
	}

	private static bool Down(string key)
	{
		KeyCode code;
		return Enum.TryParse(key, out code) && code != KeyCode.None && Input.GetKeyDown(code);
	}

	private static bool Up(string key)
	{
		KeyCode code;
		return Enum.TryParse(key, out code) && code != KeyCode.None && Input.GetKeyUp(code);
	}

	private static string PrefsKey(string name, string part)
	{
		return "cInput_" + name + "_" + part;
	}
}
