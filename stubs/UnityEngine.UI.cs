// Stand-in for Unity's UI (UnityEngine.UI): the Text, Button and Image that the scripts set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
