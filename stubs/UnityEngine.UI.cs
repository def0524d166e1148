// Stand-in for Unity's UnityEngine.UI: only the members that src/ calls. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}
}
