/*
 * Base class for modal dialogs. Enabling a dialog flags the game as showing one, pushes a
 * selection level and keeps time paused every frame, and disabling it undoes all of this. Closing
 * and selecting the default control are both deferred to the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dialog : MonoBehaviour
{
	[SerializeField]
	private Selectable selectedDefault;
	GameScript gameScript;
	private CanvasGroup baseCanvasGroup;
	private bool selectOnUpdate;
	private bool closeOnUpdate;

	#region From UI Controller (eg, menus)
	public virtual void OnButtonClose()
	{
		this.Close();
	}
	#endregion

	public virtual void Close()
	{
		// Only sets a flag; the object is deactivated in the next Update.
		closeOnUpdate = true;
	}

	public virtual void OnEnable()
	{
		if(!gameScript)
			gameScript = (GameScript)FindObjectOfType(typeof(GameScript));
		gameScript.dialogActive = true;

		selectOnUpdate = true;
		SelectionManager.instance.Push();
	}

	public virtual void OnDisable()
	{
		// Unlike OnEnable, this method tolerates a missing GameScript.
		if(!gameScript)
			gameScript = (GameScript)FindObjectOfType(typeof(GameScript));
		if(gameScript)
		{
			gameScript.dialogActive = false;
		}

		SelectionManager.instance.Pop();
		Time.timeScale = 1;
	}

	public virtual void Update()
	{
		// Held at zero every frame while the dialog is active; OnDisable sets it back to 1.
		Time.timeScale = 0;

		if(Input.GetKeyDown(KeyCode.JoystickButton1))
		{
			// The joystick button acts on the default selectable: if it is a Button, its click is
			// invoked; otherwise the dialog closes.
			Button okayButton = (Button)selectedDefault.GetComponent(typeof(Button));
			if(null == okayButton)
				Close();
			else
				okayButton.onClick.Invoke();
		}

		if(closeOnUpdate)
		{
			gameObject.SetActive(false);
			closeOnUpdate = false;
		}
		if(selectOnUpdate)
		{
			SelectionManager.instance.Select(selectedDefault);
			selectOnUpdate = false;
		}
	}
}
