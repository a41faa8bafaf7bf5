// Plain stand-in for the Unity engine's object model (Object, GameObject, Component, Transform), written for this project: not the engine itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);

		/// <summary>
		/// MemberwiseClone copies every field, private ones too, and shares any list or array
		/// between original and copy. Unity's Instantiate instead copies only serialized fields,
		/// into new values.
		/// </summary>
		internal Object Copy () => (Object)MemberwiseClone ();

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if (!original)
				throw new System.ArgumentException ("The Object you want to instantiate is null.");
			// Only a GameObject can be instantiated here: a component throws InvalidCastException,
			// whereas Unity copies its object and returns the copy's component.
			return (T)(Object)Engine.Instantiate ((GameObject)(Object)original, position, rotation);
		}

		public static void Destroy (Object obj) => Engine.Destroy (obj);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.scene.Add (this);
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			Engine.AwakeAll (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T ();
			Attach (c);
			Engine.AwakeAll (this);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type);

		/// <summary>
		/// Only an exact name matches, unlike Unity, which also follows a slash-separated path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Active ().Where (g => g.tag == tag).ToArray ();
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Active ().FirstOrDefault (g => g.tag == tag);
		public static GameObject FindWithTag (string tag) => FindGameObjectWithTag (tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (string type) => gameObject.GetComponent (type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// The method is found by name whatever its access, as the engine does.
		public Coroutine StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null));
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
	}

	public class Coroutine
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		// From this transform's own space to the world, and back.
		Vector3 Point (Vector3 p)
		{
			var inParent = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentTransform == null ? inParent : parentTransform.Point (inParent);
		}

		Vector3 InversePoint (Vector3 world)
		{
			var p = parentTransform == null ? world : parentTransform.InversePoint (world);
			var s = localScale;
			return Vector3.Scale (localRotation.inverse * (p - localPosition), new Vector3 (1 / s.x, 1 / s.y, 1 / s.z));
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.Point (localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InversePoint (value);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value;
		}

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => parentTransform == null ? this : parentTransform.root;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent (value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent (Transform value)
		{
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}

		public Transform FindChild (string name) => children.FirstOrDefault (c => c.name == name);
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
		public void Rotate (Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler (eulerAngles);
	}
}
