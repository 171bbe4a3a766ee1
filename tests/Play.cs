// Loads a scene as the engine would, through the example's Scenes, with what a test adds to it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		// xUnit builds a new instance for each test, so this resets the static state earlier tests
		// leave behind.
		PlayerPrefs.DeleteAll();
		titlemanager.selectOnFlg = false;
		Input.touches = new Touch[0];
		Engine.Build = Scenes.Build;
	}

	// the scene's frame, then extra, then Awake; the first frame runs Start
	protected static T Load<T>(string scene, Action<T> extra = null) where T : class
	{
		T script = null;
		// Runs only when this scene loads, again on each reload. Public fields of T are filled by
		// lowercased name, so uiManager and UIManager both get Scenes.Ui.
		Scenes.Extra = s => {
			if (s != scene) return;
			script = Scenes.Manager.GetComponent<T>();
			foreach (var f in typeof(T).GetFields()) {
				var join = f.Name.ToLower() switch {
					"stagemanager" => Scenes.Manager, "itemmanager" => Scenes.Items, "upscreen" => Scenes.Up,
					"uimanager" => Scenes.Ui, "selifmanager" => Scenes.Selif, "stageview" => Scenes.View, _ => null };
				if (join != null) f.SetValue(script, join);
			}
			extra?.Invoke(script);
		};
		Engine.Load(scene);
		// One frame, so Start has run before the test acts.
		Engine.Frame();
		return script;
	}

	protected static void Send(GameObject to, string message, object value = null)
	{
		if (value == null) to.SendMessage(message);
		else to.SendMessage(message, value);
	}

	// what the stand-ins print while the action runs
	protected static string Printed(Action action)
	{
		var was = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); } finally { Console.SetOut(was); }
		return writer.ToString();
	}

	protected static GameObject Obj(string name, params Type[] components) => Scenes.Obj(name, 320, 480, 0, components);
	protected static GameObject[] Objs(string name, int count, params Type[] components)
	{
		var objs = new GameObject[count];
		for (int i = 0; i < count; i++) objs[i] = Obj(name + (i + 1), components);
		return objs;
	}
	protected static T[] All<T>(GameObject[] objs) => Array.ConvertAll(objs, o => o.GetComponent<T>());
	protected static string Saved(string scene) => PlayerPrefs.GetString(scene);
}
