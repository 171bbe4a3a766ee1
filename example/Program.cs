// The game's first path, played as a person would: the title, the opening, stage 1 to its clear,
// stage 2, and back to the title. Scenes.cs does the engine's part of loading each scene.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.Build = Scenes.Build;
Scenes.Extra = scene => {
	if (scene != "st1") return;
	var s = Scenes.Manager.GetComponent<stage1>();
	s.stagemanager = Scenes.Manager;
	s.upscreen = Scenes.Up;
	s.flower = Scenes.Obj("flower", 320, 400, 0, typeof(BoxCollider));
	s.flower_up = Scenes.Close("flower");
};

void Show(string what) => Console.WriteLine("== " + what);
void Flowers()
{
	for (int i = 1; i <= 10; i++)
		Console.WriteLine($"stage {i} flower: {(Scenes.Get<BoxCollider>("st" + i).enabled ? "open" : "locked")}");
}
void Talk()
{
	foreach (var line in Scenes.Talk()) Console.WriteLine("「" + line + "」");
}
void Stage()
{
	Show("stage: " + SceneManager.GetActiveScene().name);
	Engine.Run(2f);
	Talk();
}
// the in-game menu reaches the stage through the ui; the clear popup (the ui is off by then) reaches it directly
void Menu(GameObject to, string item)
{
	Console.WriteLine("menu: " + item);
	to.SendMessage("menuContents", item);
	Engine.Run(2f);
}

Show("title");
Engine.Load("title");
Engine.Run(2f);
Flowers();
Show("the start button");
Scenes.Manager.SendMessage("gamestart", "start_btn");

Show("opening: " + SceneManager.GetActiveScene().name);
Engine.Run(1.5f);
var view = GameObject.Find("opview");
foreach (var arrow in new[] { "left_btn", "right_btn", "left_btn" }) {
	Console.WriteLine("turn " + arrow);
	view.SendMessage("opViewChange", arrow);
}
Engine.Run(4f);
Talk();
Engine.Run(2f);

Stage();
Console.WriteLine("tap the flower");
Scenes.Up.SendMessage("onScreen", "flower");
Console.WriteLine("take the flower");
Scenes.Manager.SendMessage("flowerget", "flower_up");
Engine.Run(2f);
Console.WriteLine("st1 saved: " + PlayerPrefs.GetString("st1"));
Menu(Scenes.Manager, "next");
Stage();
Menu(Scenes.Ui, "home");
Show(SceneManager.GetActiveScene().name);
Flowers();
