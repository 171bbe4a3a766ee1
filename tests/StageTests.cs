using UnityEngine;
using Xunit;

public class StageTests : Play
{
	static readonly System.Type[] Button = { typeof(BoxCollider), typeof(tk2dSprite) };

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
		foreach (var key in new[] { "key1", "key1", "key3", "key3", "key3", "key4" }) Send(Scenes.Manager, "keyOperation", key);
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
}
