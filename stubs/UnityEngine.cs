// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine: only what the
// game's scripts call, and what a host needs to build a scene, feed input and run frames (Engine).
// Nothing is rendered, simulated, played or animated: such calls keep what they are asked in public
// fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Not part of Unity: the host's side. The live scene, the waiting coroutines, the scene builders
	/// that Application.LoadLevel runs, and the frame.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();

		/// <summary>
		/// Moves Time on, calls Start once and then Update on each live MonoBehaviour, by name as
		/// Unity does, then resumes the coroutines whose wait is over.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.fixedTime = Time.time;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
			{
				foreach (Component component in gameObject.components)
				{
					if (component is MonoBehaviour)
					{
						live.Add((MonoBehaviour)component);
					}
				}
			}
			foreach (MonoBehaviour behaviour in live)
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.GetType().GetMethod("Start", Type.EmptyTypes)?.Invoke(behaviour, null);
				}
			}
			foreach (MonoBehaviour behaviour in live)
			{
				behaviour.GetType().GetMethod("Update", Type.EmptyTypes)?.Invoke(behaviour, null);
			}
			foreach (IEnumerator routine in new List<IEnumerator>(waiting.Keys))
			{
				if (Time.time >= waiting[routine])
				{
					Run(routine);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield. A WaitForSeconds holds it until that much time has
		/// passed.
		/// </summary>
		public static void Run(IEnumerator routine)
		{
			waiting.Remove(routine);
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting[routine] = Time.time + (wait == null ? 0f : wait.seconds);
			}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// A new live GameObject at that place with a copy of each of the original's components. Public
		/// fields are copied, as Unity copies serialized fields, and one that held the original holds
		/// the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Component 0 is the Transform, which the copy already has.
			for (int i = 1; i < source.components.Count; i++)
			{
				Component component = (Component)Activator.CreateInstance(source.components[i].GetType());
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(source.components[i]);
					field.SetValue(component, value == source ? copy : value);
				}
				copy.components.Add(component);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		public List<Component> components = new List<Component>();

		/// <summary>
		/// A new object is live in the scene. A host that makes a prefab takes it out of
		/// Engine.objects.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public virtual Renderer renderer
		{
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		public virtual T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public virtual Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method on each component that has it. One that returns an IEnumerator runs
		/// as a coroutine, as Unity runs such an OnTriggerEnter.
		/// </summary>
		public virtual void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName);
				if (method != null)
				{
					IEnumerator routine = method.Invoke(component, new object[] { value }) as IEnumerator;
					if (routine != null)
					{
						Engine.Run(routine);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public virtual Transform transform
		{
			get { return gameObject.transform; }
		}

		public virtual Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public virtual Rigidbody rigidbody
		{
			get { return (Rigidbody)gameObject.GetComponent(typeof(Rigidbody)); }
		}

		public virtual string tag
		{
			get { return gameObject.tag; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public virtual void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation;

		public Transform parent;

		public virtual void Rotate(Vector3 eulerAngles)
		{
			rotation.eulerAngles = rotation.eulerAngles + eulerAngles;
		}

		public virtual void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;

		public Vector3 eulerAngles;
	}

	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static float SqrMagnitude(Vector2 a)
		{
			return a.x * a.x + a.y * a.y;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero;

		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public class Material : Object
	{
		public Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
		}

		public virtual void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public virtual void SetTextureOffset(string propertyName, Vector2 offset)
		{
			properties[propertyName] = offset;
		}

		public virtual void CopyPropertiesFromMaterial(Material material)
		{
			foreach (KeyValuePair<string, object> property in material.properties)
			{
				properties[property.Key] = property.Value;
			}
		}
	}

	/// <summary>
	/// The host gives sharedMaterials. materials are this renderer's own copies of them, made on
	/// first use as in Unity.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;

		public Material[] sharedMaterials = new Material[0];

		private Material[] own;

		public virtual Material[] materials
		{
			get
			{
				if (own == null)
				{
					own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++)
					{
						own[i] = new Material(sharedMaterials[i]);
					}
				}
				return own;
			}
		}

		public virtual Material material
		{
			get { return materials[0]; }
		}
	}

	public enum ForceMode
	{
		Acceleration
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public bool useGravity;

		public Vector3 velocity;

		public Vector3 angularVelocity;

		public virtual void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}

		public virtual void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque;
		}
	}

	public class Animator : Component
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public string state;

		public virtual void SetBool(string boolName, bool value)
		{
			bools[boolName] = value;
		}

		public virtual bool GetBool(string boolName)
		{
			bool value;
			bools.TryGetValue(boolName, out value);
			return value;
		}

		public virtual void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
		}

		public virtual void CrossFade(string stateName, float transitionDuration)
		{
			state = stateName;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public static AudioClip lastClip;

		public static Vector3 lastPoint;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			lastClip = clip;
			lastPoint = position;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Light : Component
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow,
		UpArrow,
		DownArrow
	}

	/// <summary>
	/// Set by the host: the touches of this frame, the keys held, the keys that went down this frame,
	/// and the tilt.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static List<KeyCode> keys = new List<KeyCode>();

		public static List<KeyCode> keysDown = new List<KeyCode>();

		public static Vector3 acceleration;

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width;

		public static int height;
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;

		public static float fixedTime;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}
	}

	public static class Mathf
	{
		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}
	}

	/// <summary>
	/// Saved ints, kept in PlayerPrefs.txt in the working directory, key=value a line, so they last
	/// between runs as on a device.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string path = "PlayerPrefs.txt";

		public static int GetInt(string key)
		{
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					if (line.StartsWith(key + "="))
					{
						return int.Parse(line.Substring(key.Length + 1));
					}
				}
			}
			return 0;
		}

		public static void SetInt(string key, int value)
		{
			List<string> lines = new List<string>();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					if (!line.StartsWith(key + "="))
					{
						lines.Add(line);
					}
				}
			}
			lines.Add(key + "=" + value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Drops the live scene's objects and coroutines and builds scene index again with the
		/// builder that the host registered in Engine.levels.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.objects.Clear();
			Engine.waiting.Clear();
			Engine.levels[index]();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
