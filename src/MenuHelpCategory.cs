/*
 * Help page whose Text starts out holding a resource name. On init, that text is replaced by the
 * matching help resource under the current language path, with carriage returns removed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
public class MenuHelpCategory : Menu
{
	public ScrollRect scrollRect;

	#region From GameController (eg, game object hierarchy)
	protected override void OnMenuInit()
	{
		Text text = (Text)GetComponent(typeof(Text));

		string path = LanguageScript.lang_pfad + "/help/" + text.text;
		TextAsset help = (TextAsset)Resources.Load(path);
		text.text = help.text.Replace("\r", String.Empty);
	}
	#endregion

	#region From IGUIController
	public override void OnMenuVisible()
	{
		scrollRect.StopMovement();
		// 1 is the top of the scroll range, so each showing starts at the top.
		scrollRect.verticalNormalizedPosition = 1;
	}
	#endregion
}
