// A plain stand-in for Unity's UI, which can't be had here.
namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
}
