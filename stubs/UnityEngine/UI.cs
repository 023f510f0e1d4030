// Engine stand-in, not Unity: the UnityEngine.UI components of Unity 4.6 that the game's scripts use, holding
// their state only. A button press is the host calling the method the button names.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite { get; set; }

		/// <summary>Kept within 0..1, as in Unity.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Max(0, Math.Min(1, value)); } }
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Slider : Behaviour
	{
		public float value { get; set; }
	}
}
