// Engine stand-in: the engine's UI components that the HUD references (values only, no drawing).
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Image : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}
}
