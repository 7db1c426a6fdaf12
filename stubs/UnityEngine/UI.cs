// Stand-in for the game engine's UI components (text, images, buttons, input fields); nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and use nothing in it; a namespace needs one type to exist.
	internal static class SceneManager { }
}
