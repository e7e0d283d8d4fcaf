// Stand-in for the Unity engine: the UI components that the scripts write to.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		float fill = 1;

		// Held between 0 and 1.
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01 (value); }
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
