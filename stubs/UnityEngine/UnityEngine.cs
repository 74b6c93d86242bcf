// A stand-in for the Unity engine: the plain part of an engine that the game's scripts, the example
// host and the tests call. A scene of objects and components, frames sent to behaviours by message
// name, spherical triggers, a flat floor at y = 0, forces and velocities without gravity, and GUI
// draws recorded instead of rendered. It renders nothing, plays no sound and has no other physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color black => new Color(0, 0, 0, 1);
	}

	public enum TextAnchor { MiddleCenter }

	public enum ScaleMode { StretchToFill }

	public class Object
	{
		public string name;
		internal bool destroyed;

		// Copies the object, its tag and its components with their fields; handed a component,
		// returns the copy's component of that type.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.Add((Component)component.MemberwiseClone());
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) => Scene.doomed.Add(obj);

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		// A prefab is only copied: it gets no messages or triggers and is not found by tag.
		public bool prefab;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public static GameObject FindWithTag(string tag) => Scene.objects.Find(o => !o.prefab && o.tag == tag);

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		const float degrees = MathF.PI / 180;
		public Vector3 position;
		Quaternion turn = Quaternion.identity;

		public Quaternion rotation { get => turn; set => turn = N.Quaternion.Normalize(value); }
		public Vector3 forward => TransformDirection(Vector3.forward);
		public Vector3 TransformDirection(Vector3 direction) => N.Vector3.Transform(direction, rotation);

		// Euler degrees about the local axes, z then x then y.
		public void Rotate(float x, float y, float z) =>
			rotation = (N.Quaternion)rotation * N.Quaternion.CreateFromYawPitchRoll(y * degrees, x * degrees, z * degrees);

		// Turns +Z toward the target, keeping world up.
		public void LookAt(Transform target)
		{
			N.Vector3 d = N.Vector3.Normalize(target.position - position);
			rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0);
		}
	}

	// A sphere of the given radius around its object's position, for triggers only.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion)
		{
			Vector3 to = transform.position + motion;
			transform.position = new Vector3(to.x, Math.Max(to.y, 0), to.z);
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		// The default force mode over one 0.02 s physics step.
		public void AddForce(Vector3 force) => velocity = velocity + force * (0.02f / mass);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
		public void SetTextureScale(string property, Vector2 scale) => scales[property] = scale;
		public Vector2 GetTextureOffset(string property) => offsets.GetValueOrDefault(property);
		public Vector2 GetTextureScale(string property) => scales.GetValueOrDefault(property, new Vector2(1, 1));
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) => source.Next(min, max);
	}

	// The host sets which axes and buttons are held.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();

		public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
		public static bool GetButton(string button) => buttons.Contains(button);
	}

	public static class Application
	{
		// Set when the game asks to quit, for the host to stop.
		public static bool quitRequested;

		public static void Quit() => quitRequested = true;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public bool wordWrap;
		public TextAnchor alignment;

		public GUIStyle() {}
		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
			font = other.font;
			wordWrap = other.wordWrap;
			alignment = other.alignment;
		}
	}

	// One draw of a frame: a texture, or a text with its colour and alignment at the call.
	public record GUIDraw(int depth, Rect rect, Texture texture, string text, Color color, TextAnchor alignment);

	public static class GUI
	{
		public static int depth;
		public static List<GUIDraw> draws = new List<GUIDraw>();
		static Stack<Rect> groups = new Stack<Rect>();

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) =>
			draws.Add(new GUIDraw(depth, Place(position), image, null, default, default));

		public static void Label(Rect position, string text, GUIStyle style) =>
			draws.Add(new GUIDraw(depth, Place(position), null, text, style.normal.textColor, style.alignment));

		public static void BeginGroup(Rect position) => groups.Push(Place(position));
		public static void EndGroup() => groups.Pop();

		static Rect Place(Rect r) => groups.Count == 0 ? r : r with { x = r.x + groups.Peek().x, y = r.y + groups.Peek().y };
	}

	// What the engine's player loop does, one frame at a time for the host.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		static HashSet<Component> started = new HashSet<Component>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			List<Component> components = objects.Where(o => !o.prefab).SelectMany(o => o.components).ToList();
			foreach (Rigidbody body in components.OfType<Rigidbody>())
				body.transform.position = body.transform.position + body.velocity * seconds;
			List<Collider> colliders = components.OfType<Collider>().ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject)
						continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
						touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
				}
			List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(started.Add))
				Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in behaviours)
				Call(behaviour, "Update");
			GUI.draws.Clear();
			foreach (MonoBehaviour behaviour in behaviours)
				Call(behaviour, "OnGUI");
			foreach (Object obj in doomed)
			{
				obj.destroyed = true;
				if (obj is GameObject gone && objects.Remove(gone))
					gone.components.ForEach(c => c.destroyed = true);
			}
			doomed.Clear();
		}

		// Empties the scene and the engine's state, for a new game.
		public static void Clear()
		{
			objects.Clear();
			doomed.Clear();
			started.Clear();
			touching.Clear();
			Time.time = 0;
			Input.axes.Clear();
			Input.buttons.Clear();
			Application.quitRequested = false;
		}

		static void Send(GameObject target, string message, object argument) =>
			target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, argument));

		static void Call(MonoBehaviour behaviour, string message, params object[] arguments) =>
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
	}
}
