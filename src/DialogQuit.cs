/*
 * Quit confirmation dialog that starts the game's end coroutine when the player confirms.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using System.Collections;

[Serializable]
public class DialogQuit : Dialog
{
	public Text label;
	public GameScript game;

	#region From UI Controller (eg, menus)
	public virtual void OnButtonQuit()
	{
		IEnumerator it = game.GAME_ALL_END();
		StartCoroutine_Auto(it);
	}
	#endregion

	#region From IGUIDialog
	public override void OnEnable()
	{
		base.OnEnable();
		string text = LanguageScript.Text("lang_quit_game");
		// While a job is active (status not 0), the prompt adds a line about saving the position
		// and game.
		if(game.mission_status != 0)
			text = text + ("\n\n" + LanguageScript.Text("lang_save_position_and_game"));

		label.text = text;
	}
	#endregion
}
