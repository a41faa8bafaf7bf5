// Plain stand-in for the Unity engine's built-in components, written for this project: not the engine itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// An axis-aligned box of size times lossyScale, centred on its object.
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		public Bounds bounds {
			get {
				var s = Vector3.Scale (size, transform.lossyScale);
				return new Bounds (transform.position, new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)));
			}
		}
	}

	// Stands for the player's movement: the host sets its velocity.
	public class CharacterController : Collider
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	// Moves its object straight toward the destination: a plain stand-in for the navigation mesh.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120;
		public bool updatePosition = true;
		public bool updateRotation = true;
		public Vector3? destination;

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}

		internal void Move (float deltaTime)
		{
			if (!updatePosition || destination == null)
				return;
			var way = destination.Value - transform.position;
			float step = speed * deltaTime;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			var source = new GameObject ("One shot audio").AddComponent<AudioSource> ();
			source.transform.position = position;
			source.clip = clip;
			source.Play ();
		}
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play (string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying (string name) => playing == name;
	}

	public class Canvas : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect = 16f / 9;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near and far, each facing inward.
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			var t = camera.transform;
			Vector3 p = t.position, f = t.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
			float h = (float)Math.Tan (camera.fieldOfView * Math.PI / 360), w = h * camera.aspect;
			return new [] {
				new Plane (r + f * w, p), new Plane (f * w - r, p), new Plane (u + f * h, p), new Plane (f * h - u, p),
				new Plane (f, p + f * camera.nearClipPlane), new Plane (-f, p + f * camera.farClipPlane)
			};
		}

		// True unless the box lies wholly behind one of the planes.
		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds)
		{
			foreach (var plane in planes) {
				var n = plane.normal;
				var e = bounds.extents;
				var corner = bounds.center + new Vector3 (n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (plane.GetDistanceToPoint (corner) < 0)
					return false;
			}
			return true;
		}
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
	}
}
