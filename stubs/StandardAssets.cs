// Plain stand-in for Unity's Standard Assets scripts (first-person controller, cross-platform input, image effects), written for this project: not the assets themselves.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour
	{
		public bool m_IsWalking = true;
		public bool m_Jumping;
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly HashSet<string> pressed = new HashSet<string> (), down = new HashSet<string> ();

		// A press is seen during the next frame only.
		public static void SetButtonDown (string name) => pressed.Add (name);
		public static bool GetButtonDown (string name) => down.Contains (name);

		internal static void NextFrame ()
		{
			down.Clear ();
			down.UnionWith (pressed);
			pressed.Clear ();
		}

		internal static void Reset ()
		{
			down.Clear ();
			pressed.Clear ();
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	// Image effects of the renderer: nothing is drawn here.
	public class NoiseAndGrain : MonoBehaviour
	{
	}

	public class NoiseAndGrainB : MonoBehaviour
	{
	}
}

// An image effect of the renderer: nothing is drawn here.
public class SSAOEffect : MonoBehaviour
{
}
