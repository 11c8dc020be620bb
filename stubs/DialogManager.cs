// Stand-in for the native dialog plug-in (DialogManager): prints the dialog with its labels and keeps the
// callback until the user answers; the host answers with Answer (the example's "answer yes|no").
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	static DialogManager instance;
	string decide = "OK", cancel = "Cancel", close = "Close";
	Action<bool> pending;

	/// <summary>The one in the scene, or a new one.</summary>
	public static DialogManager Instance
	{
		get
		{
			if (!instance) instance = (DialogManager)FindObjectOfType(typeof(DialogManager)) ?? new GameObject("DialogManager").AddComponent<DialogManager>();
			return instance;
		}
	}

	/// <summary>True while a dialog waits for its answer.</summary>
	public bool IsOpen => pending != null;

	public void SetLabel(string decide, string cancel, string close)
	{
		this.decide = decide;
		this.cancel = cancel;
		this.close = close;
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Debug.Log($"[dialog] {title} {message} [{decide}] [{cancel}]");
		pending = callback;
	}

	/// <summary>The user's answer: the decide button (true) or the cancel button (false).</summary>
	public void Answer(bool result)
	{
		Action<bool> callback = pending;
		pending = null;
		if (callback == null) { Debug.Log("[dialog] none open"); return; }
		Debug.Log($"[dialog] answered {(result ? decide : cancel)}");
		callback(result);
	}
}
