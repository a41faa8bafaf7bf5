// Plain stand-in for the Unity engine's player loop, written for this project: not the engine itself.
// The host builds a scene in code and calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly List<Object> destroys = new List<Object> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double wakeAt;
		}

		// Runs one frame of the given length in seconds.
		public static void Step (float seconds)
		{
			Time.Advance (seconds);
			CrossPlatformInputManager.NextFrame ();
			foreach (var b in Behaviours ())
				Ready (b);
			// FixedUpdate runs exactly once per Step, whatever its length, unlike Unity, which
			// runs it zero or more times a frame on a fixed time step.
			Send ("FixedUpdate");
			Contacts ();
			Flush ();
			Send ("Update");
			Resume ();
			foreach (var agent in Behaviours ().OfType<NavMeshAgent> ())
				if (Ready (agent))
					agent.Move (Time.deltaTime);
			Flush ();
		}

		// Empties the scene and restores all static state.
		public static void Reset ()
		{
			foreach (var g in scene)
				g.destroyed = true;
			scene.Clear ();
			destroys.Clear ();
			routines.Clear ();
			touching.Clear ();
			Time.Reset ();
			CrossPlatformInputManager.Reset ();
			Application.Reset ();
			QualitySettings.Reset ();
			GL.wireframe = false;
			AudioListener.volume = 1;
			PlayerPrefs.Reset ();
		}

		internal static IEnumerable<GameObject> Active () => scene.Where (g => g.activeInHierarchy);

		static List<Behaviour> Behaviours () => Active ().SelectMany (g => g.components.OfType<Behaviour> ()).ToList ();

		internal static MethodInfo Method (Type type, string name)
		{
			if (!methods.TryGetValue ((type, name), out var m)) {
				for (var t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name);
				methods [(type, name)] = m;
			}
			return m;
		}

		// Calls a message by name; an exception is logged and the frame goes on, as in the engine.
		static void Call (Component c, string message, params object[] args)
		{
			var m = Method (c.GetType (), message);
			if (m == null || c.destroyed)
				return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		static void Awake (Component c)
		{
			if (c.awoken || !c.gameObject.activeInHierarchy)
				return;
			c.awoken = true;
			Call (c, "Awake");
		}

		internal static void AwakeAll (GameObject g)
		{
			foreach (var c in g.components.ToList ())
				Awake (c);
			foreach (var child in g.transform.children.ToList ())
				AwakeAll (child.gameObject);
		}

		// True when the behaviour takes part in this frame; starts it first if it has not started.
		static bool Ready (Behaviour b)
		{
			if (!b || !b.enabled || !b.gameObject.activeInHierarchy)
				return false;
			Awake (b);
			if (!b.started) {
				b.started = true;
				// Start is sent, but OnEnable never is, unlike Unity, which sends it after Awake
				// and each time a behaviour is enabled.
				Call (b, "Start");
			}
			return true;
		}

		static void Send (string message)
		{
			foreach (var b in Behaviours ())
				if (Ready (b))
					Call (b, message);
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Advance (r))
				routines.Add (r);
			return new Coroutine ();
		}

		static bool Advance (Routine r)
		{
			try {
				if (!r.body.MoveNext ())
					return false;
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				return false;
			}
			r.frame = Time.frameCount;
			// Any yielded value other than WaitForSeconds, a nested Coroutine included, resumes on
			// the next frame, whereas Unity waits for that coroutine to finish.
			r.wakeAt = r.body.Current is WaitForSeconds w ? Time.exactTime + w.seconds : 0;
			return true;
		}

		static void Resume ()
		{
			foreach (var r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame < Time.frameCount && Time.exactTime >= r.wakeAt && !Advance (r))
					routines.Remove (r);
			}
		}

		// Each pair of colliders on two objects: enter on the first frame their boxes overlap, exit
		// for triggers on the first frame they no longer do.
		static void Contacts ()
		{
			var colliders = Active ().SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			touching.RemoveWhere (p => !colliders.Contains (p.Item1) || !colliders.Contains (p.Item2));
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject)
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Any two overlapping colliders get messages here with no Rigidbody needed,
					// and no Stay messages or OnCollisionExit are sent, unlike Unity.
					if (a.bounds.Intersects (b.bounds)) {
						if (!touching.Add ((a, b)))
							continue;
						if (trigger) {
							SendTo (a.gameObject, "OnTriggerEnter", b);
							SendTo (b.gameObject, "OnTriggerEnter", a);
						} else {
							SendTo (a.gameObject, "OnCollisionEnter", new Collision (b.gameObject));
							SendTo (b.gameObject, "OnCollisionEnter", new Collision (a.gameObject));
						}
					} else if (touching.Remove ((a, b)) && trigger) {
						SendTo (a.gameObject, "OnTriggerExit", b);
						SendTo (b.gameObject, "OnTriggerExit", a);
					}
				}
		}

		// Contact messages reach disabled behaviours too, as in the engine.
		static void SendTo (GameObject g, string message, object arg)
		{
			foreach (var c in g.components.ToList ())
				Call (c, message, arg);
		}

		internal static void Destroy (Object obj)
		{
			if (!ReferenceEquals (obj, null))
				destroys.Add (obj);
		}

		static void Flush ()
		{
			foreach (var obj in destroys.ToList ()) {
				if (obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				} else if (obj is GameObject g && !g.destroyed) {
					g.transform.SetParent (null);
					Remove (g);
				}
			}
			destroys.Clear ();
		}

		static void Remove (GameObject g)
		{
			// No OnDisable or OnDestroy is sent to the removed components, unlike Unity.
			g.destroyed = true;
			scene.Remove (g);
			foreach (var c in g.components)
				c.destroyed = true;
			foreach (var child in g.transform.children)
				Remove (child.gameObject);
		}

		// Copies the object with its children and components; references inside the copied
		// hierarchy point at their copies.
		internal static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object> ();
			var root = Clone (original, copies);
			foreach (var c in copies.Values.OfType<Component> ().Where (c => !(c is Transform)))
				for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && copies.TryGetValue (o, out var copy))
							f.SetValue (c, copy);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			AwakeAll (root);
			return root;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> copies)
		{
			var g = new GameObject (original.name) { tag = original.tag, active = original.active };
			copies [original] = g;
			copies [original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Where (c => !(c is Transform))) {
				var copy = (Component)c.Copy ();
				copy.awoken = copy.started = false;
				g.Attach (copy);
				copies [c] = copy;
			}
			foreach (var child in original.transform.children)
				Clone (child.gameObject, copies).transform.SetParent (g.transform);
			return g;
		}
	}
}
