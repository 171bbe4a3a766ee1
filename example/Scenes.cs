// The engine's part of loading a scene: the objects, components and fields that the game's scenes
// hold (the scenes themselves are not here), built for the scripts as the scene joins them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene's objects, components and field links in code instead of from scene files.
/// Build is the entry point and takes a scene name. It makes a fresh camera and then builds one of
/// three frames: the title, a story scene ("op" or "ed"), or, for any other name, a stage. Last, it
/// calls Extra. Each frame stores what it creates in the static fields, so later callers (Talk,
/// Get, Extra) work on the most recently built scene. Obj does the actual creation, and Off wraps
/// it to hide an object inline.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Called after the frame is complete, so a caller can overwrite fields the frame already set.
	/// When it is null, nothing is added.
	/// </summary>
	public static Action<string> Extra;	// what a caller adds to a scene after its frame
	/// <summary>
	/// Only the fields that the chosen branch assigns are replaced. A title build sets only Camera
	/// and Manager, so Selif, Ui, Up and the others keep whatever an earlier Build left.
	/// </summary>
	public static GameObject Manager, Camera, Selif, Ui, Up, Items, View, Ad, Hint;

	/// <summary>
	/// Components are added in the order given. With no types, the object has only its transform.
	/// </summary>
	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, params Type[] components)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		foreach (var c in components) o.AddComponent(c);
		return o;
	}

	/// <summary>
	/// Returns the same object so it can wrap an Obj call inside an assignment.
	/// </summary>
	public static GameObject Off(GameObject o)
	{
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// GameObject.Find matches only active objects. If no object matches, it returns null, and the
	/// GetComponent call then throws.
	/// </summary>
	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	// reads the dialogue's segment to its end as the next button would, then closes it
	public static List<string> Talk()
	{
		var s = Selif.GetComponent<selifmanager>();
		// The text already showing is recorded before any advance, so the list holds the first
		// line plus one entry for each selifNext.
		var lines = new List<string> { s.selif.text };
		// Stops once the dialogue script has made the next button non-interactable at the
		// segment's end.
		while (s.selifNextBtn.interactable) {
			s.selifNext();
			lines.Add(s.selif.text);
		}
		Selif.SendMessage("selifClose");
		return lines;
	}

	public static void Build(string scene)
	{
		// Every scene gets its own camera. The MainCamera tag lets Unity's Camera.main find it.
		Camera = Obj("Main Camera", 320, 480, -100, typeof(UnityEngine.Camera), typeof(BlurOptimized));
		Camera.tag = "MainCamera";
		// Any name other than "title", "op" or "ed" is built as a stage.
		if (scene == "title") Title();
		else if (scene == "op" || scene == "ed") Story(scene);
		else Stage(scene);
		Extra?.Invoke(scene);
	}

	static void Title()
	{
		// The title screen is framed higher up, at y 960, than the other scenes.
		Camera.transform.position = new Vector3(320, 960, -100);
		Manager = Obj("titlemanager", 0, 0, 0, typeof(titlemanager));
		var t = Manager.GetComponent<titlemanager>();
		t.mainCamera = Camera;
		t.selectSlide = Obj("selectSlide", -250, 200);
		// The select circle starts with its collider disabled and its sprite greyed to 0.3.
		t.seleceCollider = Obj("selectCircle", 100, 100, 0, typeof(BoxCollider), typeof(tk2dSprite)).GetComponent<BoxCollider>();
		t.seleceSprite = t.seleceCollider.GetComponent<tk2dSprite>();
		t.seleceCollider.enabled = false;
		t.seleceSprite.color = new Color(0.3f, 0.3f, 0.3f, 1f);
		t.clear = new MeshRenderer[10];
		t.flowerCollider = new BoxCollider[10];
		t.flowerSprite = new tk2dSprite[10];
		for (int i = 0; i < 10; i++) {
			t.clear[i] = Obj("clear" + (i + 1), 0, 0, 0, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
			t.clear[i].enabled = false;
			// Slot i is named "st" + (i + 1) and placed at x = 60·i, so i = 3 gives "st4" at x
			// 180. Get<BoxCollider>("st" + n) reads these enabled flags.
			t.flowerCollider[i] = Obj("st" + (i + 1), 60 * i, 200, 0, typeof(BoxCollider), typeof(tk2dSprite)).GetComponent<BoxCollider>();
			t.flowerCollider[i].enabled = i == 0;
			t.flowerSprite[i] = t.flowerCollider[i].GetComponent<tk2dSprite>();
			if (i > 0) t.flowerSprite[i].color = new Color(0.3f, 0.3f, 0.3f, 1f);	// stage 1 is always open
		}
	}

	// the dialogue window: faces 0 the player, 1 the sister, 2 the ad character
	static void Dialogue()
	{
		// Reads Manager into stageManager, so each caller creates Manager before calling here.
		Selif = Obj("selifmanager");
		var s = Selif.AddComponent<selifmanager>();
		s.stageManager = Manager;
		// The close button starts hidden and half transparent with its collider off, so it can't
		// be tapped mid-segment.
		s.selifCloseBtn = Off(Obj("selifclose", 560, 100, -10, typeof(BoxCollider), typeof(tk2dSprite)));
		s.closeBtnSprite = s.selifCloseBtn.GetComponent<tk2dSprite>();
		s.closeBtnSprite.color = new Color(1f, 1f, 1f, 0.5f);	// off until a segment's end (closeBtnOn)
		s.selifCloseBtn.GetComponent<BoxCollider>().enabled = false;
		s.selifNextBtn = Obj("selifnext", 320, 100, -10, typeof(Button)).GetComponent<Button>();
		s.faces = new GameObject[3];
		s.faceLooks = new Image[3];
		for (int i = 0; i < 3; i++) {
			// Faces are created inactive. The dialogue script turns on the one it needs.
			s.faces[i] = Off(Obj("face" + i, 80, 150, -10, typeof(Image)));
			s.faceLooks[i] = s.faces[i].GetComponent<Image>();
		}
		s.name = Obj("name", 200, 200, -10, typeof(Text)).GetComponent<Text>();
		s.selif = Obj("selif", 320, 120, -10, typeof(Text)).GetComponent<Text>();
	}

	static void Story(string scene)
	{
		// The manager's name follows the scene. The fade is made before Dialogue so both story
		// managers can take it.
		Manager = Obj(scene == "op" ? "opmanager" : "edmanager");
		var fade = Obj("fade", 320, 480, -50, typeof(tk2dSprite));
		Dialogue();
		if (scene == "op") {
			var m = Manager.AddComponent<opmanager>();
			m.selifmanager = Selif;
			m.fade = fade;
			m.fadeSprite = fade.GetComponent<tk2dSprite>();
			m.opSister = Obj("opSister", 400, 300, -1, typeof(tk2dSprite));
			m.sisterSprite = m.opSister.GetComponent<tk2dSprite>();
			m.opDoor = Obj("opDoor", 320, 480, 0, typeof(MeshRenderer), typeof(BoxCollider));
			m.opDoor.GetComponent<MeshRenderer>().enabled = false;
			var v = Obj("opview", 0, 0, 0, typeof(viewcahngeOp)).GetComponent<viewcahngeOp>();
			v.opm = m;
			// The right view sits at x 1000, beside the left one at 320. The right arrow starts
			// hidden, so at first only the left arrow can turn the view.
			v.view = new[] { Obj("view_left", 320, 480), Obj("view_right", 1000, 480) };
			v.arrow = new[] { Obj("left_btn", 40, 480), Off(Obj("right_btn", 600, 480)) };
		} else {
			var m = Manager.AddComponent<edmanager>();
			m.selifmanager = Selif;
			m.fade = fade;
			m.fadeSprite = fade.GetComponent<tk2dSprite>();
			m.tweetBtn = Off(Obj("tweet_btn"));
			m.reviewBtn = Off(Obj("review_btn"));
			m.homeBtn = Off(Obj("home_btn"));
			// The end roll starts fully transparent and ignores raycasts, so its Button takes no
			// taps until the ending script changes it.
			m.selif = Obj("endroll", 320, 480, -60, typeof(Text), typeof(Button)).GetComponent<Text>();
			m.selif.color = new Color(1, 1, 1, 0);
			m.selif.raycastTarget = false;
			Obj("spin", 320, 600, 0, typeof(OrbitalRotation));
		}
	}

	// a stage's frame: stagemanager with the stage's script, dialogue, ui, close-ups, items, views, ads and hint
	static void Stage(string scene)
	{
		// The stage script's type comes from the scene name: "st2" becomes "stage2" in
		// Assembly-CSharp, and both scripts share this object.
		Manager = Obj("stagemanager", 0, 0, 0, typeof(stagemanager), Type.GetType(scene.Replace("st", "stage") + ", Assembly-CSharp"));
		Dialogue();
		var m = Manager.GetComponent<stagemanager>();
		m.selifManager = Selif;
		// Depth follows z, with nearer objects closer to the camera at z −100. The fade (−50)
		// covers the background photo (−40), and the clear popup waits off screen at y 2000.
		m.fade = Obj("fade", 320, 480, -50, typeof(tk2dSprite));
		m.fadeSprite = m.fade.GetComponent<tk2dSprite>();
		m.sceanNum = Obj("sceanNum", 320, 480, -51);
		m.bgPhoto = Obj("bgPhoto", 320, 480, -40, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		m.clearPop = Obj("clearPop", 320, 2000, -45, typeof(AudioSource));

		// The hint panel is parked off screen at x 1600, where the menu and treasure views also
		// wait.
		Hint = Obj("hint", 1600, 480, -30, typeof(hint), typeof(Text));
		var h = Hint.GetComponent<hint>();
		h.Text = Hint.GetComponent<Text>();
		h.stateTag = Obj("stateTag", 1600, 700, -31, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		h.answerMovieBtn = Obj("movie_btn", 1600, 300, -31);

		Ad = Obj("ad", 0, 0, 0, typeof(admanager), typeof(AdfurikunMovieRewardUtility));
		var a = Ad.GetComponent<admanager>();
		a.banner = Obj("banner", 320, 1100, -20, typeof(NendAdBanner), typeof(bannerPos)).GetComponent<NendAdBanner>();
		a.rectangle = Obj("rectangle", 320, 480, -46, typeof(NendAdBanner)).GetComponent<NendAdBanner>();
		a.adfurikun = Ad.GetComponent<AdfurikunMovieRewardUtility>();
		a.hintview = Hint;
		m.ad = Ad;

		Ui = Obj("uimanager");
		var u = Ui.AddComponent<uimanager>();
		u.stagemanager = Manager;
		u.door = Obj("out_btn", 320, 60, -5, typeof(BoxCollider));
		u.corridor_ui = Off(Obj("corridor_ui"));
		u.room_ui = Off(Obj("room_ui"));
		u.room_r = Obj("right_btn", 600, 480, -5, typeof(BoxCollider), typeof(tk2dSprite));
		u.room_l = Obj("left_btn", 40, 480, -5, typeof(BoxCollider), typeof(tk2dSprite));
		u.menuBtn = Obj("menu_btn", 600, 900, -5, typeof(BoxCollider), typeof(tk2dSprite));
		u.menu = Obj("menu", 1600, -500, -30);
		u.tresure = Obj("tresure", 1600, -1000, -30);
		u.hint = Hint;
		m.uiManager = Ui;

		Up = Obj("upscreen");
		var up = Up.AddComponent<upscreen>();
		up.stagemanager = Manager;
		up.ui = Ui;
		up.bg = Obj("upbg", 2600, 550, -8);
		// The close-up background and every close-up (x 2600 to 3000) lie outside the room view.
		// The close button stays hidden until a close-up opens.
		up.closebtn = Off(Obj("close", 560, 800, -9, typeof(BoxCollider)));

		Items = Obj("itemmanager");
		var it = Items.AddComponent<itemmanager>();
		it.itemBox = new GameObject[6];
		// Six boxes sit in a row at y 40, at x 60, 160, … 560.
		for (int i = 0; i < 6; i++) it.itemBox[i] = Obj("itembox" + (i + 1), 60 + 100 * i, 40, -5, typeof(tk2dSprite));
		it.upscreen = Up;
		it.stagemanager = Manager;
		it.uimanager = Ui;
		it.selifmanager = Selif;
		up.itemManager = Items;

		View = Obj("stageview");
		var v = View.AddComponent<viewcahnge>();
		v.view_corridor = Obj("view_corridor", 320, 480, 1);
		v.view_c1 = Views("c1", 0);
		v.view_c2 = Views("c2", 1);
		v.view_c3 = Views("c3", 2);
		v.corridor = Obj("corridor", 320, 480, 1);
		v.bg_corridor_wall1 = Off(Obj("bg_corridor_wall1"));
		v.bg_corridor_wall2 = Obj("bg_corridor_wall2", -120, 65);
		v.classPlate = new GameObject[3];
		for (int i = 0; i < 3; i++) v.classPlate[i] = Obj("classPlate" + (i + 1), 100 * i, 700, 0, typeof(MeshRenderer), typeof(tk2dSprite));
		v.cpSprite1 = v.classPlate[0].GetComponent<tk2dSprite>();
		v.cpSprite2 = v.classPlate[1].GetComponent<tk2dSprite>();
		v.corridorBtn = new[] { Off(Obj("near_btn")), Obj("back_btn") };
		v.ui = Ui;
		v.mainCamera = Camera;
		v.corridorMoveSpeed = 0.5f;
		// These two values set the corridor camera's movement.
		v.corridorMoveScale = 1.5f;
	}

	static GameObject[] Views(string room, int n)
	{
		var views = new GameObject[3];
		// Room n gets its own row at y 480 + 1000·n, with three views at x 2000, 2700 and 3400.
		// For example, "c2" (n = 1) lies at y 1480.
		for (int i = 0; i < 3; i++) views[i] = Obj("view_" + room + "_" + i, 2000 + 700 * i, 480 + 1000 * n, 1);
		return views;
	}

	// an item: in the room, its close-up (tagged upscreen, off screen) and its picture for the item box
	public static GameObject Item(string name, float x = 320, float y = 480)
	{
		Obj(name, x, y, 0, typeof(tk2dButton), typeof(BoxCollider), typeof(tk2dSprite));
		// The item box picture starts at (−1000, −1000), out of view, until the item is taken.
		Obj(name + "_box", -1000, -1000, -6, typeof(tk2dSprite));
		return Close(name);
	}

	public static GameObject Close(string name)
	{
		// Close-ups sit at x 3000 beside the close-up background. The "upscreen" tag marks them,
		// and the returned object can be handed to a stage script, as Extra does with flower_up.
		var up = Obj(name + "_up", 3000, 550, -9, typeof(tk2dButton), typeof(BoxCollider), typeof(tk2dSprite), typeof(MeshRenderer));
		up.tag = "upscreen";
		return up;
	}
}
