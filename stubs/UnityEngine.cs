// A plain stand-in for the Unity engine, which can't be had here: only the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public record struct Vector2(float x, float y);

public enum Color { green }

public enum TouchPhase { Began, Moved, Ended }

public record struct Touch(Vector2 position, TouchPhase phase);

public static class Input
{
	public static Touch[] touches = { };
}

public static class Mathf
{
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
	public static float deltaTime, time;
}

public static class Debug
{
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}
}

public static class PlayerPrefs
{
	static Dictionary<string, int> ints = new();
	public static int GetInt(string key) => ints.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
	public static int loadedLevel;
	public static void LoadLevel(int index)
	{
		loadedLevel = index;
		// This clears every object and loads nothing in its place, unlike Unity, which also builds
		// the new scene's objects.
		GameObject.scene.Clear();
	}
}

public class Object
{
	/// <summary>
	/// Removal is immediate in this stub, unlike Unity, which destroys the object later in the
	/// frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj is Component c)
			c.gameObject.components.Remove(c);
		else
			GameObject.scene.Remove(obj as GameObject);
	}
}

public class GameObject : Object
{
	public static List<GameObject> scene = new();
	internal List<Component> components = new();
	public string tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;

	public GameObject()
	{
		scene.Add(this);
		transform = AddComponent<Transform>();
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		c.Send("Awake");
		return c;
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	internal bool Alive => gameObject.activeSelf && GameObject.scene.Contains(gameObject) && this is not Behaviour { enabled: false };

	internal void Send(string method, params object[] args)
	{
		if (Alive)
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
}

public class Transform : Component
{
	public Vector3 position, eulerAngles;
	List<Transform> children = new();
	public Vector3 forward => TransformDirection(Vector3.forward);
	public Transform GetChild(int index) => children[index];
	public void SetParent(Transform parent) => parent.children.Add(this);

	// Turned about z, x, then y.
	public Vector3 TransformDirection(Vector3 v)
	{
		(v.x, v.y) = Turn(v.x, v.y, eulerAngles.z);
		(v.y, v.z) = Turn(v.y, v.z, eulerAngles.x);
		(v.z, v.x) = Turn(v.z, v.x, eulerAngles.y);
		return v;
	}

	static (float, float) Turn(float a, float b, float degrees)
	{
		float r = degrees * MathF.PI / 180;
		return (a * MathF.Cos(r) - b * MathF.Sin(r), a * MathF.Sin(r) + b * MathF.Cos(r));
	}

	public void LookAt(Transform target)
	{
		var d = target.position - position;
		// Angles come out between -180 and 180, unlike Unity's eulerAngles, which reads back
		// between 0 and 360. The tests' -26.57 relies on this.
		eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
	}
}

public class Rigidbody : Component
{
	public bool isKinematic;
}

public class Collider : Behaviour
{
	public bool isTrigger;
}

public class BoxCollider : Collider
{
	public Vector3 size;

	// Where the ray enters this box, or null.
	internal float? Enter(Vector3 origin, Vector3 dir, float max)
	{
		float near = 0;
		for (int a = 0; a < 3; a++)
		{
			float lo = transform.position[a] - size[a] / 2 - origin[a], hi = lo + size[a];
			if (dir[a] != 0)
			{
				near = Math.Max(near, Math.Min(lo / dir[a], hi / dir[a]));
				max = Math.Min(max, Math.Max(lo / dir[a], hi / dir[a]));
			}
			else if (lo > 0 || hi < 0)
				return null;
		}
		return near <= max ? near : null;
	}
}

public class Canvas : Behaviour
{
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
	public void PlayOneShot(AudioClip clip)
	{
	}
}

public class Animator : Behaviour
{
	Dictionary<string, bool> bools = new();
	public void SetBool(string name, bool value) => bools[name] = value;
	public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public record struct RaycastHit(Collider collider);

public static class Physics
{
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit(Host.Live<BoxCollider>().Where(b => b.Enter(origin, direction, maxDistance) != null).MinBy(b => b.Enter(origin, direction, maxDistance)));
		return hitInfo.collider != null;
	}
}

// The Unity player's part: plays a frame.
public static class Host
{
	internal static List<(MonoBehaviour target, string method, float time)> invokes = new();
	static HashSet<(Rigidbody, BoxCollider)> inside = new();
	static HashSet<MonoBehaviour> started = new();

	internal static List<T> Live<T>() where T : Component => GameObject.scene.SelectMany(g => g.components.OfType<T>()).Where(c => c.Alive).ToList();

	public static void Frame(float seconds)
	{
		Time.time += Time.deltaTime = seconds;
		Live<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => b.Send("Start"));
		foreach (var body in Live<Rigidbody>())
			foreach (var box in Live<BoxCollider>().Where(c => c.isTrigger))
				if (box.Enter(body.transform.position, default, 0) == null)
					inside.Remove((body, box));
				else if (inside.Add((body, box)))
					body.gameObject.components.ForEach(b => b.Send("OnTriggerEnter", box));
		Live<MonoBehaviour>().ForEach(b => b.Send("Update"));
		foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
		{
			invokes.Remove(due);
			due.target.Send(due.method);
		}
	}
}
