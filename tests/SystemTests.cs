/*
 * runs the shared managers inside a loaded stage scene and checks where their objects land, which
 * colliders and renderers are on and what is logged. The messages go to Scenes.Items, Up, Ui, View
 * and Ad in the order buttons would send them, so each assertion depends on the sends before it.
 * Close-ups show at (320, 550) and rest at x 3000; views, menus and panels show at (320, 480).
 */
using UnityEngine;
using Xunit;

// items, close-ups, ui, navigation, ads, push and the spinning object, as a stage scene joins them
public class SystemTests : Play
{
	static (float, float) At(GameObject o) => (o.transform.position.x, o.transform.position.y);
	static (float, float) At(string name) => At(GameObject.Find(name));

	[Fact]
	public void Items_TakeSelectZoomAndRemove()
	{
		var s = Load<stage2>("st2", s => { Scenes.Item("battery", 100); Scenes.Item("clockarms", 200); });
		var items = Scenes.Items.GetComponent<itemmanager>();
		Send(Scenes.Up, "onScreen", "battery");
		Send(Scenes.Items, "getItem", "battery_up");
		Send(Scenes.Up, "onScreen", "clockarms");
		Send(Scenes.Items, "getItem", "clockarms_up");
		// boxes fill from the left in the order taken, battery at x 60 and clockarms 100 further
		// on.
		Assert.Equal(((60f, 40f), (160f, 40f)), (At("battery_box"), At("clockarms_box")));
		Assert.Null(GameObject.Find("battery"));
		// the taken close-up loses its tk2dButton and moves to x 3000, while the scene object is
		// gone.
		Assert.Null(GameObject.Find("battery_up").GetComponent<tk2dButton>());
		Assert.Equal((3000f, 550f), At("battery_up"));
		Assert.Equal("時計の針を手に入れた。", Scenes.Selif.GetComponent<selifmanager>().selif.text);

		Send(Scenes.Items, "useItem", "battery_box");
		Assert.True(s.useBatteryCheck);
		Assert.Equal("iten_box_on", items.itemBox[0].GetComponent<tk2dSprite>().spriteName);
		// selecting a second item deselects the first: battery's flag clears and box 0 returns to
		// the off sprite.
		Send(Scenes.Items, "useItem", "clockarms_box");
		Assert.Equal((false, true), (s.useBatteryCheck, s.useClockarmCheck));
		Assert.Equal("iten_box_off", items.itemBox[0].GetComponent<tk2dSprite>().spriteName);

		// tapping the selected item again opens its close-up; a further tap clears the selection.
		Send(Scenes.Items, "useItem", "clockarms_box");
		Assert.Equal((320f, 550f), At("clockarms_up"));
		Send(Scenes.Items, "useItem", "clockarms_box");
		Assert.False(s.useClockarmCheck);

		Send(Scenes.Items, "deleatItem", "battery");
		Assert.Null(GameObject.Find("battery_box"));
		Assert.False(items.useBoxFlg[0]);
	}

	[Fact]
	public void CloseUps_OpenCloseAndTheSheetRaisesTheBoardMark()
	{
		var s = Load<stage6>("st6", s => {
			Scenes.Close("st6_sheet");
			s.boardMark = Obj("boardMark", typeof(BoxCollider));
			s.hospital_up = Obj("hospital_up");
		});
		var ui = Scenes.Ui.GetComponent<uimanager>();
		// opening a close-up brings upbg with it, shows the close button, disables menu and door,
		// hides the corridor ui and dims the menu to 0.5.
		Send(Scenes.Up, "onScreen", "st6_sheet");
		Assert.Equal((320f, 550f), At("st6_sheet_up"));
		Assert.Equal((320f, 550f), At("upbg"));
		Assert.True(GameObject.Find("close").activeSelf);
		Assert.False(ui.menuBtn.GetComponent<BoxCollider>().enabled || ui.door.GetComponent<BoxCollider>().enabled || ui.corridor_ui.activeSelf);
		Assert.Equal(0.5f, ui.menuBtn.GetComponent<tk2dSprite>().color.a);
		// in this stage the sheet also moves boardMark to z -81 and turns its collider off;
		// closing restores both.
		Assert.Equal(-81f, s.boardMark.transform.localPosition.z);
		Assert.False(s.boardMark.GetComponent<BoxCollider>().enabled);

		Send(Scenes.Up, "offScreen", "st6_sheet_up");
		Assert.Equal((3000f, 550f), At("st6_sheet_up"));
		Assert.False(Scenes.Up.GetComponent<upscreen>().closebtn.activeSelf);
		Assert.True(ui.menuBtn.GetComponent<BoxCollider>().enabled && ui.corridor_ui.activeSelf);
		Assert.Equal(0f, s.boardMark.transform.localPosition.z);
		Assert.True(s.boardMark.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void Ui_ModesPanelsAndArrows()
	{
		Load<stage1>("st1");
		var ui = Scenes.Ui.GetComponent<uimanager>();
		Assert.Equal(100f, Scenes.Ui.transform.position.y);
		Send(Scenes.Ui, "uimode", 1);
		Assert.Equal((true, false), (ui.room_ui.activeSelf, ui.corridor_ui.activeSelf));
		// arrowEnable toggles: the first call disables both room arrows at alpha 0.5, the second
		// restores colliders and alpha 1.
		Send(Scenes.Ui, "arrowEnable");
		Assert.False(ui.room_r.GetComponent<BoxCollider>().enabled || ui.room_l.GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.5f, ui.room_l.GetComponent<tk2dSprite>().color.a);
		Send(Scenes.Ui, "arrowEnable");
		Assert.True(ui.room_r.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1f, ui.room_l.GetComponent<tk2dSprite>().color.a);
		Send(Scenes.Ui, "uimode", 2);
		Assert.Equal((false, true), (ui.room_ui.activeSelf, ui.corridor_ui.activeSelf));

		Send(Scenes.Ui, "menuOn");
		Assert.Equal((320f, 480f), At(ui.menu));
		// hintOn parks the menu at (1600, -500) and shows the hint; hintOff swaps them back,
		// leaving the hint at (1600, 480).
		Send(Scenes.Ui, "hintOn");
		Assert.Equal(((1600f, -500f), (320f, 480f)), (At(ui.menu), At(ui.hint)));
		Send(Scenes.Ui, "hintOff");
		Assert.Equal(((320f, 480f), (1600f, 480f)), (At(ui.menu), At(ui.hint)));
		Send(Scenes.Ui, "menuOff");
		Assert.Equal((1600f, -500f), At(ui.menu));
		Send(Scenes.Ui, "tresureOn");
		Assert.Equal((320f, 480f), At(ui.tresure));
		Send(Scenes.Ui, "tresureOff");
		Assert.Equal((1600f, -1000f), At(ui.tresure));
	}

	[Fact]
	public void Navigation_CorridorRoomsTurnsAndBlur()
	{
		Load<stage4>("st4");
		var v = Scenes.View.GetComponent<viewcahnge>();
		var blur = Scenes.Camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		(string, string) Plates() => (v.cpSprite1.spriteName, v.cpSprite2.spriteName);
		Assert.Equal(("class_2-1", "class_2-2"), Plates());
		// back_btn moves one class along, plates 2-1 and 2-2 becoming 2-2 and 2-3, with blur on
		// during the move and off after 1.1 seconds.
		Send(Scenes.View, "corridorchange", "back_btn");
		Assert.True(blur.enabled);
		Assert.Equal(("class_2-2", "class_2-3"), Plates());
		Assert.False(v.classPlate[2].GetComponent<Renderer>().enabled);
		Engine.Run(1.1f);
		Assert.False(blur.enabled);
		Assert.True(v.corridorBtn[0].activeSelf);
		Send(Scenes.View, "corridorchange", "back_btn");
		Assert.Equal((2, "class_2-3"), (v.CorridorView, v.cpSprite1.spriteName));
		Assert.True(v.bg_corridor_wall1.activeSelf && !v.bg_corridor_wall2.activeSelf && !v.corridorBtn[1].activeSelf);
		Send(Scenes.View, "corridorchange", "near_btn");
		Send(Scenes.View, "corridorchange", "near_btn");
		Assert.Equal((0, ("class_2-1", "class_2-2")), (v.CorridorView, Plates()));
		Assert.True(v.classPlate[2].GetComponent<Renderer>().enabled);

		for (int room = 0; room < 3; room++) {
			var views = new[] { v.view_c1, v.view_c2, v.view_c3 }[room];
			// the room is picked by setting CorridorView; inroom sets RoomNum to room + 1 and
			// shows views[0].
			v.CorridorView = room;
			Send(Scenes.View, "inroom");
			Assert.Equal((room + 1, (320f, 480f)), (v.RoomNum, At(views[0])));
			Assert.True(Scenes.Ui.GetComponent<uimanager>().room_ui.activeSelf);
			Send(Scenes.View, "roomchange", "left_btn");
			// a left turn from views[0] shows views[1] and sends views[2] to x 3400; two right
			// turns from there end on views[2].
			Assert.Equal(((320f, 480f), At(views[2]).Item1), (At(views[1]), 3400f));
			Send(Scenes.View, "roomchange", "right_btn");
			Send(Scenes.View, "roomchange", "right_btn");
			Assert.Equal((320f, 480f), At(views[2]));
			Send(Scenes.View, "centerRoom");
			Assert.Equal((1, (320f, 480f)), (v.RoomView, At(views[1])));
			Send(Scenes.View, "outroom");	// from a turned view
			Assert.Equal((320f, 480f), At(v.view_corridor));
			// entering again starts at views[0], since one left turn shows views[1]; the last
			// right turn and outroom return to the corridor for the next room.
			Send(Scenes.View, "inroom");
			Send(Scenes.View, "roomchange", "left_btn");
			Assert.Equal((320f, 480f), At(views[1]));
			Assert.NotEqual((320f, 480f), At(views[0]));
			Send(Scenes.View, "roomchange", "right_btn");
			Send(Scenes.View, "outroom");
		}
	}

	[Fact]
	public void Ads_FooterBannerRectangleAndInterstitial()
	{
		string Footer()
		{
			// Footer loads stage1 with all three footer objects inactive and returns the name of
			// the one active after load, as Find sees only active objects.
			Load<stage1>("st1", s => {
				var f = Obj("footer", typeof(DispachFooterAtGame)).GetComponent<DispachFooterAtGame>();
				(f.web, f.nend, f.imobile) = (Scenes.Off(Obj("web")), Scenes.Off(Obj("nend")), Scenes.Off(Obj("imobile")));
			});
			return GameObject.Find("web")?.name ?? GameObject.Find("nend")?.name ?? GameObject.Find("imobile")?.name;
		}
		// with no rates set the footer picks nend; nendRate 0 moves it to imobile, and imobileRate
		// 0 as well leaves web, since PlayerPrefs carry across loads.
		Assert.Equal("nend", Footer());
		PlayerPrefs.SetInt("nendRate", 0);
		Assert.Equal("imobile", Footer());
		PlayerPrefs.SetInt("imobileRate", 0);
		Assert.Equal("web", Footer());

		var ad = Scenes.Ad.GetComponent<admanager>();
		Assert.Equal(0f, ad.banner.transform.position.y);
		Send(Scenes.Ad, "rectangleShow");
		Assert.True(ad.rectangle.shown);
		Send(Scenes.Ad, "rectangleHide");
		Assert.False(ad.rectangle.shown);
		// resuming, OnApplicationPause(false), logs a nend interstitial show, while pausing logs
		// nothing.
		Assert.Contains("Nend interstitial: Show", Printed(() => Send(Scenes.Ad, "OnApplicationPause", false)));
		Assert.Equal("", Printed(() => Send(Scenes.Ad, "OnApplicationPause", true)));
	}

	[Fact]
	public void Push_SetUpAtLaunch()
	{
		// a gPush with applicationId 1234 logs its initialization with that id, a Launch event and
		// a badge clear while the scene loads.
		var printed = Printed(() => Load<stage1>("st1", s => Obj("push", typeof(gPush)).GetComponent<gPush>().applicationId = 1234));
		Assert.Contains("GrowthPush: Initialize 1234 Development debug=True sender=senderId", printed);
		Assert.Contains("GrowthPush: TrackEvent Launch", printed);
		Assert.Contains("GrowthPush: ClearBadge", printed);
	}

	[Fact]
	public void OrbitalRotation_TurnsAboutItsUpAxis()
	{
		Load<edmanager>("ed");
		var spin = GameObject.Find("spin").transform;
		float y = spin.eulerAngles.y;
		// one second turns spin 45 degrees about y, to one decimal, while its up vector keeps y 1,
		// so it turns about its own up axis.
		Engine.Run(1f);
		Assert.Equal(y + 45f, spin.eulerAngles.y, 1);
		Assert.Equal(1f, spin.up.y, 3);
	}
}
