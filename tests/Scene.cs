using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds small scenes for the tests; each test starts from an empty scene.
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
	}

	public void Dispose() => File.Delete(PlayerPrefs.path);

	// An object at a path of children under root (made where missing), or a root object.
	protected static GameObject Obj(string path, Vector3 at = default, GameObject root = null, string tag = "Untagged")
	{
		GameObject g = root;
		foreach (var name in path.Split('/'))
		{
			var found = g ? g.transform.FindChild(name) : null;
			var next = found ? found.gameObject : new GameObject(name);
			if (g && !found)
				next.transform.parent = g.transform;
			g = next;
		}
		g.transform.position = at;
		g.tag = tag;
		return g;
	}

	protected static T Add<T>(string path, Vector3 at = default, GameObject root = null, string tag = "Untagged") where T : Component, new()
		=> Obj(path, at, root, tag).AddComponent<T>();

	protected static Collider Box(GameObject g, bool trigger = false, float size = 1)
	{
		var c = g.AddComponent<Collider>();
		c.isTrigger = trigger;
		c.size = Vector3.one * size;
		return c;
	}

	protected static void Step(int frames = 1, float seconds = 0.25f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(seconds);
	}

	// The player with its health, bar, sound gallery, controller and movement.
	protected static PlayerHealth Player(Vector3 at = default)
	{
		var p = Obj("Player", at, tag: "Player");
		p.AddComponent<CharacterController>();
		p.AddComponent<FirstPersonController>();
		Add<AudioSource>("SoundGallery", at, p);
		Add<Image>("HealthBarFill");
		return p.AddComponent<PlayerHealth>();
	}

	// An object parked under an inactive holder, as a prefab is.
	protected static GameObject Prefab(string name, string tag = "Untagged")
	{
		var holder = Obj("Prefabs");
		holder.SetActive(false);
		return Obj(name, default, holder, tag);
	}

	protected static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);

	// An enemy with its health bar and a solid box.
	protected static EnemyHealth Foe(Vector3 at)
	{
		var foe = Obj("Foe", at, tag: "Enemy");
		Add<Image>("enemyCanvas/EnemyHealthBarFrame/EnemyHealthBarFill", at, foe);
		Box(foe);
		return foe.AddComponent<EnemyHealth>();
	}
}
