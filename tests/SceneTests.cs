/*
 * Plays each scene through the example's Scenes builder and checks the game's visible state and
 * saved progress against the data files copied beside the tests. Play's constructor wipes
 * PlayerPrefs and touches before every test, and its Load runs Awake during the load and Start on
 * one frame. Engine.Run then advances time in 1/30-second frames so fades, tweens and coroutines
 * can finish. A message sent outside a frame loads the next scene at once, so the active scene can
 * be checked right after a button message.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the title, the opening, the dialogue, the hint, the stage frame and the ending
public class SceneTests : Play
{
	/// <summary>
	/// Reads a game text file by its path under Resources/himawari without the .txt, e.g.
	/// "hint/st5", from the same copy beside the binary that the Resources stub loads.
	/// </summary>
	static string Data(string path) => File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/himawari", path + ".txt"));
	/// <summary>
	/// Takes line i of a talk file and returns its third comma-separated field, so a line
	/// "a,b,hello" gives "hello".
	/// </summary>
	static string Line(string scene, int i) => Data("talk/" + scene).Split('\n')[i].Split(',')[2];
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void Title_SavedClearsUnlockFlowersAndButtonsLoadTheirScenes()
	{
		// With st1 and st3 saved as cleared, the test expects flowers 1, 2 and 4 to open but not 3
		// or 5, and clear marks only on stages 1 and 3.
		PlayerPrefs.SetString("st1", "clear");
		PlayerPrefs.SetString("st3", "clear");
		var t = Load<titlemanager>("title");
		Assert.True(t.seleceCollider.enabled);
		Assert.Equal(new Color(1f, 1f, 1f, 1f), t.seleceSprite.color);
		Assert.Equal(new[] { true, true, false, true, false }, System.Array.ConvertAll(t.flowerCollider[..5], c => c.enabled));
		Assert.Equal(new[] { true, false, true, false }, System.Array.ConvertAll(t.clear[..4], c => c.enabled));

		Send(Scenes.Manager, "stageselect");
		// 1.1 seconds is Math.Round(1.1 × 30) = 33 frames; the second stageselect is expected to
		// slide the panel back the other way.
		Engine.Run(1.1f);
		Assert.Equal(250f, t.selectSlide.transform.localPosition.x);
		Send(Scenes.Manager, "stageselect");
		Engine.Run(1.1f);
		Assert.Equal(-250f, t.selectSlide.transform.localPosition.x);

		// UrlEncode turns the space before the tag into + and # into %23, which is why the
		// expected text has +%23.
		var url = Printed(() => Send(Scenes.Manager, "menuContents", "tweet"));
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=", url);
		Assert.Contains("+%23" + System.Net.WebUtility.UrlEncode("脱出ゲーム"), url);
		Assert.Contains("app wall", Printed(() => Send(Scenes.Manager, "menuContents", "moreApp")));

		// gamestart is sent outside a frame, so LoadScene loads st3 at once; its build index is
		// its place in scenes.txt.
		Send(Scenes.Manager, "gamestart", "st3");
		Assert.Equal(("st3", 3), (Scene, SceneManager.GetActiveScene().buildIndex));
		Load<titlemanager>("title");
		Send(Scenes.Manager, "gamestart", "start_btn");
		Assert.Equal("op", Scene);
	}

	[Fact]
	public void Opening_ThirdTurnBringsTheSisterAndTheTalkLeadsToStage1()
	{
		var op = Load<opmanager>("op");
		Engine.Run(1.5f);
		Assert.False(op.fade.activeSelf);
		Send(GameObject.Find("opview"), "opViewChange", "left_btn");
		Send(GameObject.Find("opview"), "opViewChange", "right_btn");
		Assert.False(op.opDoor.GetComponent<MeshRenderer>().enabled);
		Send(GameObject.Find("opview"), "opViewChange", "left_btn");
		Assert.True(op.opDoor.GetComponent<MeshRenderer>().enabled);
		Engine.Run(4f);
		Assert.Equal(4, Scenes.Talk().Count);
		Engine.Run(2f);
		Assert.Equal("st1", Scene);
	}

	[Fact]
	public void Dialogue_SegmentsLineByLineThenCommonLinesByKey()
	{
		var s = Load<stage4>("st4", s => {
			s.sister = Obj("sister", typeof(MeshRenderer), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			s.sisterSprite = s.sister.GetComponent<tk2dSprite>();
			s.sisterMoveSpeed = s.sisterFadeSpeed = s.sisterScaleSpeed = 1f;
		});
		var selif = Scenes.Selif.GetComponent<selifmanager>();
		Engine.Run(1.5f);
		Assert.True(selif.faces[0].activeSelf);
		Assert.Equal("boy_normal", selif.faceLooks[0].sprite.name);
		Assert.Equal(Line("st4", 0), selif.selif.text);
		selif.selifNext();
		Assert.False(selif.faces[0].activeSelf);
		Assert.True(selif.faces[1].activeSelf);
		Assert.Equal(Line("st4", 1), selif.selif.text);
		Assert.False(selif.selifNextBtn.interactable);
		Assert.True(selif.selifCloseBtn.GetComponent<BoxCollider>().enabled);

		Send(Scenes.Selif, "selifClose");	// the stage hears selifOff("talk"): the sister walks off, then the second segment
		Assert.False(selif.selifCloseBtn.activeSelf);
		Engine.Run(1.5f);
		Assert.False(s.sister.activeSelf);
		Assert.Equal(Line("st4", 3), selif.selif.text);
		Assert.Equal(new[] { Line("st4", 3), Line("st4", 4) }, Scenes.Talk());

		Send(Scenes.Selif, "commonSelif", "tapAd");
		Assert.True(selif.faces[2].activeSelf);
		Assert.Equal("chara_ad", selif.faceLooks[2].sprite.name);
		Assert.Equal("おすすめのアプリを見てね！", selif.selif.text);
		// The test expects showGoodAd to be printed on closing after tapAd but not after hooking.
		Assert.Contains("showGoodAd", Printed(() => Send(Scenes.Selif, "selifClose")));
		Assert.DoesNotContain("showGoodAd", Printed(() => { Send(Scenes.Selif, "commonSelif", "hooking"); Send(Scenes.Selif, "selifClose"); }));

		// a talk file saved with a final newline still ends on its last line
		var talk = Path.Combine(System.AppContext.BaseDirectory, "Resources/himawari/talk/st2.txt");
		// The talk file is changed on disk and restored in finally; test parallelization is off,
		// so no other test reads it meanwhile.
		var text = File.ReadAllText(talk);
		File.WriteAllText(talk, text + "\n");
		try {
			Load<stagemanager>("st2");
			Engine.Run(1.5f);
			Assert.Equal(new[] { Line("st2", 0), Line("st2", 1) }, Scenes.Talk());
		} finally { File.WriteAllText(talk, text); }
	}

	[Fact]
	public void Hint_ShowsTheStagesHintAndTheMovieShowsTheAnswer()
	{
		Load<stage5>("st5");
		var h = Scenes.Hint.GetComponent<hint>();
		Assert.Equal(Data("hint/st5"), h.Text.text);
		// The test expects playMovie on the ad object to swap the hint for the stage's answer file
		// and hide the movie button.
		Send(Scenes.Ad, "playMovie");
		Assert.Equal(Data("answer/st5"), h.Text.text);
		Assert.Equal("btn_answer", h.stateTag.spriteName);
		Assert.False(h.answerMovieBtn.activeSelf);
	}

	[Fact]
	public void StageFrame_FadeInTalkClearAndMenu()
	{
		var m = Load<stagemanager>("st2");
		Assert.True(m.fade.activeSelf);
		Engine.Run(1.5f);
		Assert.False(m.fade.activeSelf || m.sceanNum.activeSelf);
		Assert.Equal(Line("st2", 0), Scenes.Selif.GetComponent<selifmanager>().selif.text);

		Send(Scenes.Manager, "stageclear");
		Assert.Equal("clear", Saved("st2"));
		Assert.True(m.clearPop.GetComponent<AudioSource>().isPlaying);
		// (320, 480) is the centre of the 640×960 screen that the Camera stub assumes.
		Assert.Equal((320f, 480f), (m.clearPop.transform.position.x, m.clearPop.transform.position.y));
		Assert.True(Scenes.Ad.GetComponent<admanager>().rectangle.shown);
		Assert.False(m.uiManager.activeSelf);

		Send(Scenes.Manager, "menuContents", "next");
		Engine.Run(1.5f);
		Assert.Equal("st3", Scene);
		// home is sent outside a frame, so the title is active at once but its Start has not run,
		// and slideState is still false.
		Send(Scenes.Manager, "menuContents", "home");
		Assert.Equal("title", Scene);
		Assert.False(Scenes.Manager.GetComponent<titlemanager>().slideState);
		Load<stagemanager>("st2");
		Send(Scenes.Ui, "menuContents", "select");
		Assert.Equal("title", Scene);
		// Start runs only on the first frame after a load, so the slide state asked for by select
		// shows only after this Frame.
		Engine.Frame();
		Assert.True(Scenes.Manager.GetComponent<titlemanager>().slideState);
	}

	[Fact]
	public void Ending_TalkEndRollsAndButtons()
	{
		var ed = Load<edmanager>("ed");
		Assert.Equal(Data("common/endrollf"), ed.selif.text);
		Engine.Run(1.5f);
		Assert.Equal(3, Scenes.Talk().Count);
		Engine.Run(3f);
		Assert.Equal(1f, ed.selif.color.a);
		Assert.True(ed.selif.raycastTarget);
		// The test expects the button to turn non-interactive at once and the second roll text
		// after 3 seconds (90 frames).
		ed.nextroll();
		Assert.False(ed.selif.GetComponent<Button>().interactable);
		Engine.Run(3f);
		Assert.Equal(Data("common/endrolls"), ed.selif.text);
		Assert.True(ed.tweetBtn.activeSelf && ed.reviewBtn.activeSelf && ed.homeBtn.activeSelf);
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=", Printed(() => Send(Scenes.Manager, "tweetOn")));
		Assert.Contains("OpenURL: https://play.google.com/", Printed(() => Send(Scenes.Manager, "reviewOn")));
		Send(Scenes.Manager, "goHome");
		Assert.Equal("title", Scene);
	}
}
