// Stand-in for 2D Toolkit (tk2d): sprites keep their colour, scale and sprite name; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : Object { }

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string spriteName;
	public void SetSprite(string name) => spriteName = name;
	public void SetSprite(tk2dSpriteCollectionData collection, string name) => spriteName = name;
}

public class tk2dButton : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>
	/// Plays no clip, unlike tk2d.
	/// </summary>
	public void Play() { }
}
