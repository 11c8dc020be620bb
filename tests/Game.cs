// Drives the example's scenes as the example does: taps, waits and keys through the engine stand-in's host.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>A fresh engine, empty PlayerPrefs in a file of the tests' own, and the scene loaded.</summary>
	public static void Start(string scene, string ranking = null)
	{
		Host.Reset();
		Host.Print = _ => { };
		string prefs = Path.Combine(Path.GetTempPath(), $"playerprefs-tests-{Environment.ProcessId}.txt");
		File.Delete(prefs);
		PlayerPrefs.FilePath = prefs;
		if (ranking != null) PlayerPrefs.SetString("ranking", ranking);
		PlayerControl.inputX = PlayerControl.inputY = 0;
		ButtonJumpInput.IsJump = false;
		ManageButtonPanel.queDirectionButtonTrue.Clear();
		foreach (string key in new[] { "Up", "Down", "Left", "Right" }) ManageCanvasGame.DicDirectPairs[key] = false;
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Step();
	}

	/// <summary>A round played to its end (the countdown shortened to a few frames).</summary>
	public static void End(string ranking = null)
	{
		Start("game", ranking);
		ManageUITextPanel.Timer = 0.05f;
		Wait(0.1f);
	}

	public static void Wait(float seconds) => Host.Run(seconds);

	public static void Tap(float x, float y) => Program.Run($"tap {x} {y}");
	public static void Tap(string name) => Program.Run("tap " + name);
	public static void Key(KeyCode key) => Program.Run("key " + key);

	public static GameObject Find(string name) => GameObject.Find(name);
	public static GameObject[] Children(GameObject parent) => Host.SceneObjects.Where(g => g.transform.parent == parent.transform).ToArray();
	public static string Text(string path) => Find(path).GetComponent<Text>().text;
	public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	public static bool Played(string clip) => Host.Played.Contains(clip);
}
