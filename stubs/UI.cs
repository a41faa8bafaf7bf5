// Plain stand-in for the Unity engine's UI components, written for this project: not the engine itself.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		float fill = 1;
		public Color32 color = new Color32 (255, 255, 255, 255);

		// Kept within 0..1, as in the engine.
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp (value, 0f, 1f);
		}
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	public class Button : MonoBehaviour
	{
	}
}
