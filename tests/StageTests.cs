/*
 * drives each stage's puzzle from load to a saved "clear" by sending the messages its buttons and
 * close-ups would send, in the order a player must follow, since each step needs flags or objects
 * set by the one before. Load's callback builds the objects and arrays the stage script reads and
 * assigns them to its fields. Btn, Btns and On treat the BoxCollider's enabled flag as tappable,
 * Stage and Take route messages to the manager, up-screen and item objects, and Engine.Run lets
 * timed fades and delays finish before an assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play
{
	/// <summary>
	/// every tappable object gets these components; On reads the BoxCollider, so a button is
	/// tappable exactly when that collider is enabled.
	/// </summary>
	static readonly System.Type[] Button = { typeof(BoxCollider), typeof(tk2dSprite), typeof(MeshRenderer) };
	/// <summary>
	/// on false builds a button that starts untappable, as the bear and diary are until their fade
	/// ends.
	/// </summary>
	static GameObject Btn(string name, bool on = true)
	{
		var o = Obj(name, Button);
		o.GetComponent<BoxCollider>().enabled = on;
		return o;
	}
	static GameObject[] Btns(string name, int count) => Objs(name, count, Button);
	static tk2dSprite Sprite(string name) => Obj(name, typeof(tk2dSprite), typeof(MeshRenderer)).GetComponent<tk2dSprite>();
	/// <summary>
	/// tappable is judged by the collider, not activeSelf, so an object can be active yet
	/// untappable, and some checks ask for both.
	/// </summary>
	static bool On(GameObject o) => o.GetComponent<BoxCollider>().enabled;
	/// <summary>
	/// value stays null for messages that take no argument.
	/// </summary>
	static void Stage(string message, object value = null) => Send(Scenes.Manager, message, value);

	// types into the keyboard that the button opens and closes it, as a person would
	static void Type(string box, string text)
	{
		Stage("onKeyborad", box);
		// the text is set before done and one frame is run, so the script watching the keyboard
		// reads the finished text before the test asserts.
		TouchScreenKeyboard.current.text = text;
		TouchScreenKeyboard.current.done = true;
		Engine.Frame();
	}

	// opens the item's close-up, takes the item and selects it in the item box
	static void Take(string item)
	{
		// the close-up must be on screen before getItem takes it by its "_up" name; the item then
		// sits in the box as "_box", the name useItem selects.
		Send(Scenes.Up, "onScreen", item);
		Send(Scenes.Items, "getItem", item + "_up");
		Send(Scenes.Items, "useItem", item + "_box");
	}

	[Fact]
	public void Stage1_TheFlowerClears()
	{
		var s = Load<stage1>("st1", s => { s.flower = Btn("flower"); s.flower_up = Scenes.Close("flower"); });
		Send(Scenes.Up, "onScreen", "flower");
		Stage("flowerget", "flower_up");
		Assert.False(s.flower.activeSelf || s.flower_up.activeSelf);
		Assert.Equal("clear", Saved("st1"));
	}

	[Fact]
	public void Stage2_BatteryAndArmsRunTheClockThenTheBearClears()
	{
		var s = Load<stage2>("st2", s => {
			Scenes.Item("battery");
			Scenes.Item("clockarms");
			s.fadeObj = Btns("fade", 5);
			s.clockarms = new[] { Scenes.Off(Obj("arm1")), Scenes.Off(Obj("arm2")) };
			s.bear = Scenes.Off(Btn("bear", false));
			s.bear_up = Scenes.Close("bear");
			s.graffiti_bear = Obj("graffiti_bear");
		});
		Stage("clockSet");
		Assert.False(s.batterySetCheck || s.clockarmSetCheck);
		Take("battery");
		Stage("clockSet");
		Assert.True(s.batterySetCheck);
		Assert.Null(GameObject.Find("battery_box"));
		Take("clockarms");
		Stage("clockSet");
		Assert.True(s.clockarms[0].activeSelf);
		// at 0.3 seconds the first fade sprite's alpha has begun to rise; 1.5 seconds later the
		// third fade object is tappable and the bear still hidden.
		Engine.Run(0.3f);
		Assert.True(s.fadeObj[0].GetComponent<tk2dSprite>().color.a > 0);
		Engine.Run(1.5f);
		Assert.True(On(s.fadeObj[2]));
		Assert.False(s.bear.activeSelf);
		// the bear shows, active and tappable, only after bearTap and a 4 second wait, with the
		// graffiti hidden.
		Stage("bearTap");
		Engine.Run(4f);
		Assert.False(s.graffiti_bear.activeSelf);
		Assert.True(s.bear.activeSelf && On(s.bear));
		Send(Scenes.Up, "onScreen", "bear");
		Stage("getBear", "bear_up");
		Assert.False(s.bear.activeSelf || s.bear_up.GetComponent<Renderer>().enabled);
		Assert.Equal("clear", Saved("st2"));
	}

	[Fact]
	public void Stage3_TheKeysOpenTheLockAndThePhotoClears()
	{
		var s = Load<stage3>("st3", s => {
			Scenes.Close("key");
			s.key = Obj("lock", typeof(tk2dSprite));
			s.keyBtn = Objs("key", 4, Button);
			s.keyBtnSprite = All<tk2dSprite>(s.keyBtn);
			s.keyBtnPos = new int[4];
			s.upDownFlg = new[] { true, true, true, true };
			s.correctAnswer = new[] { 2, 0, 3, 1 };
			s.chestSprite = Obj("chest", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			s.photo = Scenes.Off(Obj("photo"));
		});
		Send(Scenes.Up, "onScreen", "key");
		// positions start at 0, so tapping key1 twice, key2 never, key3 three times and key4 once
		// gives {2, 0, 3, 1}, the correctAnswer, and the last tap solves the lock.
		foreach (var key in new[] { "key1", "key1", "key3", "key3", "key3", "key4" }) Send(Scenes.Manager, "keyOperation", key);
		// the lock stays active right after that tap and is gone only after a second has run;
		// key3, tapped three times, rests at keyPos3.
		Assert.True(s.key.activeSelf);
		Engine.Run(1f);
		Assert.False(s.key.activeSelf);
		Assert.Equal(0f, s.keyBtnSprite[3].color.a);
		Assert.Equal(s.keyPos3, s.keyBtn[2].transform.localPosition.y);

		Send(Scenes.Manager, "openChest");
		Assert.Equal("bg_chest-open", s.chestSprite.spriteName);
		Assert.True(s.photo.activeSelf);
		Send(Scenes.Manager, "getPhoto");
		Assert.Equal("clear", Saved("st3"));
	}

	[Fact]
	public void Stage4_FormulaAndDeskNumbersUnlockTheDiary()
	{
		var s = Load<stage4>("st4", s => {
			Scenes.Item("hooking");
			s.screen = Btn("screen");
			s.screen_fomula = Btn("screen_fomula");
			s.screen.GetComponent<Renderer>().enabled = s.screen_fomula.GetComponent<Renderer>().enabled = false;
			s.inputtedNum = new[] { "", "" };
			s.answerFlg = new bool[2];
			s.num_up = Btns("num_up", 3);
			s.num_down = Btns("num_down", 3);
			s.checkStrings = "0123456789".Select(c => c.ToString()).ToArray();
			s.diary = Scenes.Off(Btn("diary", false));
			s.diaryFadeSprite = Sprite("diaryFade");
			s.diaryUp = Scenes.Close("diary");
		});
		Take("hooking");
		Stage("pullScreen");
		Assert.True(s.screen.GetComponent<Renderer>().enabled && s.screen_fomula.GetComponent<Renderer>().enabled);
		Type("inputbox_up", "12");
		// "12" puts 2 in num_up[0] and 1 in num_up[1], so slot 0 holds the last typed digit and
		// the slots count from the right.
		Assert.Equal(new[] { "st4_desknum_2", "st4_desknum_1" }, new[] { s.num_up[0], s.num_up[1] }.Select(o => o.GetComponent<tk2dSprite>().spriteName));
		// "1a" ends in a character not in checkStrings: slot 0 falls back to 0 while
		// inputtedNum[0] keeps the "12" accepted before.
		Type("inputbox_up", "1a");
		Assert.Equal("st4_desknum_0", s.num_up[0].GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("12", s.inputtedNum[0]);
		Stage("appearDiary");
		Assert.False(s.diary.activeSelf);
		Type("inputbox_down", "120");
		// "120" puts its first digit, 1, in slot 2, the leftmost of three, and with both numbers
		// entered appearDiary shows the diary.
		Assert.Equal("st4_desknum_1", s.num_down[2].GetComponent<tk2dSprite>().spriteName);
		Stage("appearDiary");
		Assert.True(s.diary.activeSelf);
		// the diary shows at once but is tappable only after its 1.1 second fade.
		Engine.Run(1.1f);
		Assert.True(On(s.diary));
		Send(Scenes.Up, "onScreen", "diary");
		Stage("getDiary", "diary_up");
		Assert.Equal("clear", Saved("st4"));
	}

	[Fact]
	public void Stage5_LockRemoconAndTvShowTheDiary()
	{
		var s = Load<stage5>("st5", s => {
			(s.case_close, s.case_open, s.deskPencils) = (Obj("case_close"), Scenes.Off(Obj("case_open")), Scenes.Off(Obj("deskPencils")));
			s.keyLock = Btn("keyLock");
			s.keyBtns = Btns("key", 4);
			s.keySprite = All<tk2dSprite>(s.keyBtns);
			s.keyNum = new[] { 1, 1, 1, 1 };
			s.correctAnswer = new[] { 2, 3, 1, 4 };
			s.chestSprite = Sprite("chest");
			Scenes.Item("remocon");
			s.remocon = Scenes.Off(GameObject.Find("remocon"));
			s.diary = Scenes.Off(Btn("diary", false));
			(s.diarySprite, s.diaryFadeSprite) = (Sprite("diarySprite"), Sprite("diaryFade"));
			s.tv = Btn("tv");
		});
		Stage("caseTap");
		Assert.True(s.case_open.activeSelf && s.deskPencils.activeSelf && !s.case_close.activeSelf);
		// keys start at 1: key1 reaches 2 in one tap, key2 3 in two, key4 4 in three, and key3's
		// four taps come back to 1, so each key cycles through four values to give {2, 3, 1, 4}.
		foreach (var (key, taps) in new[] { ("key1", 1), ("key2", 2), ("key3", 4), ("key4", 3) })
			for (int i = 0; i < taps; i++) Stage("lockTap", key);
		Assert.Equal(new[] { "st5_key_2", "st5_key_3", "st5_key_1", "st5_key_4" }, s.keySprite.Select(k => k.spriteName));
		Engine.Run(1f);
		Assert.False(s.keyLock.activeSelf);
		Stage("openChest");
		Assert.Equal("bg_chest-open", s.chestSprite.spriteName);
		Stage("tvOn");
		Assert.False(s.diary.activeSelf);
		Take("remocon");
		Stage("tvOn");
		Assert.True(s.diary.activeSelf);
		Engine.Run(1.1f);
		Assert.True(On(s.diary));
		Stage("getDiary", "diary_up");
		Assert.Equal("clear", Saved("st5"));
	}

	[Fact]
	public void Stage6_TheNameInTheNoteShowsTheHospitalAndTheDiary()
	{
		var s = Load<stage6>("st6", s => {
			Scenes.Close("note");
			(s.noteClose, s.noteOpen, s.note) = (Obj("noteClose"), Scenes.Off(Obj("noteOpen")), Btn("note"));
			s.boardMark = Btn("boardMark");
			s.hospital_up = Scenes.Obj("hospital_up", 4000, 480);
			s.diary = Scenes.Off(Btn("diary", false));
			(s.diarySprite, s.diaryFadeSprite) = (Sprite("diarySprite"), Sprite("diaryFade"));
		});
		Send(Scenes.Up, "onScreen", "note");
		Stage("openNote");
		Assert.True(s.noteOpen.activeSelf && !s.noteClose.activeSelf);
		foreach (var name in new[] { "エリカ", "えりか" }) {
			Type("note", name);
			// only the second of the two names turns the note's collider off; the first leaves it
			// tappable.
			Assert.Equal(name == "えりか", !On(s.note));
		}
		// the accepted name moves the hospital close-up from 4000 to x 320, where close-ups show.
		Assert.Equal(320f, s.hospital_up.transform.position.x);
		Engine.Run(2f);
		Assert.True(s.diary.activeSelf && On(s.diary));
		// here getDiary gets "diary", not "diary_up", and sends the hospital close-up back to
		// 4000.
		Stage("getDiary", "diary");
		Assert.Equal(4000f, s.hospital_up.transform.position.x);
		Assert.Equal("clear", Saved("st6"));
	}

	[Fact]
	public void Stage7_PaperFlowersInTheirColoursClear()
	{
		var s = Load<stage7>("st7", s => {
			s.sister = Btn("sister");
			s.paper = Btn("paper", false);
			s.flowers = Btns("flower", 3);
			s.miniFlowers = Btns("flower", 3);
			s.flowersStatus = new int[3];
			s.correctAnswer = new[] { 1, 2, 3 };
			s.boardChokebox = Scenes.Off(Obj("boardChokebox"));
			(s.boardChokeboxSprite, s.tvChokebox) = (Sprite("boardChokeboxSprite"), Sprite("tvChokebox"));
		});
		var selif = Scenes.Selif.GetComponent<selifmanager>();
		Engine.Run(1.5f);
		Scenes.Talk();
		Stage("fadeSister");
		Engine.Run(2.1f);
		// after fadeSister and 2.1 seconds the paper is tappable and Scenes.Talk counts two
		// entries.
		Assert.True(On(s.paper));
		Assert.Equal(2, Scenes.Talk().Count);

		Send(Scenes.View, "inroom");
		// every status starts at 0, so one, two and three taps make {1, 2, 3}, the correctAnswer;
		// miniFlowers[2] at 3 shows the "_y" sprite and flowers[0] stops being tappable.
		foreach (var (flower, taps) in new[] { ("flower1", 1), ("flower2", 2), ("flower3", 3) })
			for (int i = 0; i < taps; i++) Stage("changeFlower", flower);
		Assert.Equal("st7_paperflower_y", s.miniFlowers[2].GetComponent<tk2dSprite>().spriteName);
		Assert.False(On(s.flowers[0]));
		Stage("clear");
		// clear sets RoomView to 1; the saved "clear" is checked after 0.7 seconds have run.
		Assert.Equal(1, Scenes.View.GetComponent<viewcahnge>().RoomView);
		Engine.Run(0.7f);
		Assert.Equal("clear", Saved("st7"));

		Stage("boradChokeopen");
		Stage("boradChokeBoxopen");
		Stage("tvChokeopen");
		Assert.True(s.boardChokebox.activeSelf);
		Assert.Equal(("st7_chokebox2", "st7_choke_open"), (s.boardChokeboxSprite.spriteName, s.tvChokebox.spriteName));
	}

	[Fact]
	public void Stage8_WaterTheSafeAndTheChalkBloomTheCherry()
	{
		var s = Load<stage8>("st8", s => {
			Scenes.Item("watering");
			Scenes.Item("choke");
			s.planter = Btns("planter", 4);
			s.planterFlower = new GameObject[4];
			s.planterFlowerUp = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				// object names count from 1 while arrays count from 0, so "planter2_up" acts on
				// index 1.
				s.planterFlower[i] = Scenes.Off(Btn("planter" + (i + 1) + "_flower"));
				s.planterFlowerUp[i] = Scenes.Off(Btn("planterFlowerUp" + (i + 1)));
			}
			s.key = Obj("safe");
			s.choke = Scenes.Off(GameObject.Find("choke"));
			var keys = Btns("key", 3);
			(s.keys, s.keysCollider) = (All<tk2dSprite>(keys), All<BoxCollider>(keys));
			(s.keyColors, s.keyCount, s.correctAnswer) = (new Color[3], new int[3], new[] { 3, 1, 2 });
			s.sketchBook = Btn("sketchBook");
			s.sketchBlossoms = Scenes.Off(Btn("sketchBlossoms"));
			s.Blossoms = new[] { Scenes.Off(Btn("blossom_l")), Scenes.Off(Btn("blossom_r")) };
		});
		Stage("bloom", "planter2_up");
		Assert.False(s.planterFlower[1].activeSelf);
		Take("watering");
		Stage("bloom", "planter2_up");
		Assert.True(s.planterFlower[1].activeSelf && s.planterFlowerUp[1].activeSelf && !On(s.planter[1]));
		// keyCount starts at 0 and correctAnswer is {3, 1, 2}, so three, one and two taps solve
		// it; key1 then shows its third sprite.
		foreach (var (key, taps) in new[] { ("key1", 3), ("key2", 1), ("key3", 2) })
			for (int i = 0; i < taps; i++) Stage("tapKey", key);
		Assert.Equal("st8_tenkey_3", s.keys[0].spriteName);
		Engine.Run(0.9f);
		Assert.True(s.choke.activeSelf && !s.key.activeSelf);
		Stage("chokeUp");
		Assert.Equal(320f, GameObject.Find("choke_up").transform.position.x);
		Send(Scenes.Items, "getItem", "choke_up");
		Send(Scenes.Items, "useItem", "choke_box");
		// selecting the choke sets chokeFlg and leaves waterFlg false.
		Assert.True(s.chokeFlg && !s.waterFlg);
		Stage("sketchBloom");
		Assert.True(s.sketchBlossoms.activeSelf);
		Send(Scenes.View, "inroom");
		Stage("moveCenter");
		Assert.True(s.Blossoms[0].activeSelf && s.Blossoms[1].activeSelf);
		Stage("bloomSuccess");
		Assert.Equal("clear", Saved("st8"));
	}

	[Fact]
	public void Stage9_ThreeSandsClear()
	{
		var s = Load<stage9>("st9", s => {
			(s.closeBag, s.openBag) = (Obj("closeBag"), Scenes.Off(Obj("openBag")));
			Scenes.Close("hourglass");
			s.clocks = Btns("clock", 3);
			(s.shortArms, s.longArms) = (Objs("short", 3), Objs("long", 3));
			(s.shortArmPos, s.correctTime) = (new float[3], new[] { -30f, -60f, -90f });
			s.march = Scenes.Obj("march", 100, 800, -1, Button);
			s.marchBoard = Obj("marchBoard");
			Scenes.Item("handkerchief");
			(s.tears, s.tearsfade) = (Btn("tears"), Btn("tearsfade"));
			s.sands = Btns("sand", 4);
			s.sandsBox = Btns("sandsBox", 4);
			s.clearFlgs = new bool[3];
		});
		Stage("bagOpen");
		Assert.True(s.openBag.activeSelf && !s.closeBag.activeSelf);
		Stage("tapClock", "clock1");
		// until the hourglass is taken, tapping a clock leaves its arm at 0.
		Assert.Equal(0f, s.shortArmPos[0]);
		Stage("baghourglassTap");
		Assert.Equal(320f, GameObject.Find("hourglass_up").transform.position.x);
		Stage("getHourglass");
		foreach (var (clock, taps) in new[] { ("clock1", 1), ("clock2", 2), ("clock3", 3) })
			for (int i = 0; i < taps; i++) { Stage("tapClock", clock); Engine.Run(0.7f); }
		Assert.Equal(-90f, s.shortArmPos[2]);
		// eulerAngles keeps angles in 0 to 360, so -90 on z reads as 270.
		Assert.Equal(270f, s.shortArms[2].transform.eulerAngles.z, 1);
		// the three set clocks raise only clearFlgs[0]; 0.7 seconds later the second sands box
		// replaces the first.
		Assert.Equal(new[] { true, false, false }, s.clearFlgs);
		Assert.False(On(s.clocks[0]));
		Engine.Run(0.7f);
		Assert.True(s.sandsBox[1].activeSelf && !s.sandsBox[0].activeSelf);

		Stage("wipeTears");
		Assert.True(s.tears.activeSelf);
		Take("handkerchief");
		Stage("wipeTears");
		Engine.Run(1.4f);
		Assert.False(s.tears.activeSelf);
		Assert.True(s.sandsBox[2].activeSelf);

		// the touch begins at (100, 800), where march was placed, and ends 100 to the right;
		// touches are emptied afterwards so later frames see none.
		Input.touches = new[] { new Touch { position = new Vector2(100, 800), phase = TouchPhase.Began } };
		Engine.Frame();
		Input.touches = new[] { new Touch { position = new Vector2(200, 800), phase = TouchPhase.Ended } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Assert.True(s.marchFlg);
		Assert.False(s.marchBoard.activeSelf);
		// right after the swipe clearCheak leaves the save empty; once 1.5 seconds have run and
		// sandsBox[3] shows, the same message saves clear.
		Stage("clearCheak");
		Assert.Equal("", Saved("st9"));
		Engine.Run(1.5f);
		Assert.True(s.sandsBox[3].activeSelf);
		Stage("clearCheak");
		Assert.Equal("clear", Saved("st9"));
	}

	[Fact]
	public void Stage10_ThreeFlagsTheLostBearAndTheTalkLeadToTheEnding()
	{
		var s = Load<stage10>("st10", s => {
			s.sister = Obj("sister");
			s.clearFlgs = new bool[3];
			Scenes.Item("cutter");
			(s.cutterBody, s.cutterTip) = (Btn("cutterBody", false), Scenes.Off(Obj("cutterTip")));
			(s.cBox, s.oBox, s.brc) = (Obj("cBox"), Scenes.Off(Obj("oBox")), new[] { Obj("brc1"), Scenes.Off(Obj("brc2")), Scenes.Off(Obj("brc3")) });
			s.obc = new[] { Btn("obc1"), Btn("obc2", false) };
			s.bear = Scenes.Close("bear");
			s.closebtn = Scenes.Up.GetComponent<upscreen>().closebtn;
			s.tresureBear = Obj("tresureBear", typeof(MeshRenderer), typeof(tk2dButton));
			s.btext = Btns("btext", 7);
			(s.bTextStae, s.correctText) = (new[] { 1, 1, 1, 1, 1, 1, 10 }, new[] { 2f, 1, 1, 1, 1, 1, 1 });
			(s.brother, s.brotherfadeSprite) = (Btn("brother"), Sprite("brotherFade"));
			s.books = Btns("book", 5);
			(s.book3Fade, s.book3FadeSprite) = (Btn("book3Fade"), Sprite("book3FadeSprite"));
			(s.bookName, s.correctBook) = (new string[5], new[] { "book2", "book1", "book3", "book4", "book5" });
			s.gymnasium_up = Scenes.Obj("gymnasium_up", 4000, 480);
			(s.door, s.door2) = (Btn("door"), Scenes.Obj("door2", 0, 0, 0, typeof(BoxCollider)));
		});
		var selif = Scenes.Selif.GetComponent<selifmanager>();
		Engine.Run(1.5f);
		Assert.Null(selif.selif.text);
		Stage("openDoor2");
		Engine.Run(1.1f);
		Assert.Equal(320f, s.gymnasium_up.transform.position.x);
		// opening door2 shows the gymnasium close-up at x 320 and sets door2's local x to 0.
		Assert.Equal(0f, s.door2.transform.localPosition.x);

		Stage("cutterTipOn");
		Take("cutter");
		for (int i = 0; i < 3; i++) Stage("boxOpen");
		Assert.True(s.oBox.activeSelf && !s.cBox.activeSelf);
		Stage("bearGet");
		Stage("bearGet");
		Assert.Equal(320f, s.bear.transform.position.x);
		Assert.True(s.tresureBear.GetComponent<MeshRenderer>().enabled);
		Stage("bearFade");
		Engine.Run(2.1f);
		Assert.Equal(new[] { true, false, false }, s.clearFlgs);

		// bTextStae starts at 1, and at 10 for key7; one tap takes key1 to 2 and key7 from 10 to
		// 1, so values wrap after 10 and all seven now match correctText.
		Stage("inputText", "key1");
		Stage("inputText", "key7");
		Assert.Equal("st10_boardtext_1", s.btext[6].GetComponent<tk2dSprite>().spriteName);
		Engine.Run(0.7f);
		Assert.True(s.clearFlgs[1] && s.brother.GetComponent<MeshRenderer>().enabled);

		// bookName starts empty; moving book1 then book2 fills it to equal correctBook, which
		// lists book2 before book1.
		Stage("moveBook", "book1");
		Stage("moveBook", "book2");
		Assert.Equal(s.correctBook, s.bookName);
		Engine.Run(1.1f);
		Assert.False(s.sister.activeSelf);
		Assert.True(On(s.door));
		Assert.Equal("妹がなくしたクマだ……。", selif.selif.text);
		Send(Scenes.Selif, "selifClose");
		// after the line is closed, talk leaves three talk entries, saves clear and makes "ed" the
		// active scene, the one the rotation test loads.
		Stage("talk");
		Assert.Equal(3, Scenes.Talk().Count);
		Assert.Equal("clear", Saved("st10"));
		Assert.Equal("ed", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
