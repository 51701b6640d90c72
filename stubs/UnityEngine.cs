// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members the
// game's scripts call. Unity's vector maths, a Mesh whose CombineMeshes really appends, GameObject
// activity, a translation-only Transform hierarchy, and EngineLoop.Step, which plays one frame of the
// player loop (Awake/OnEnable, Start, Update, due Invoke calls and coroutines). Nothing is drawn,
// played or imported: particles, lines, animators and audio keep only what they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			obj.Destroyed();
		}

		internal virtual void Destroyed()
		{
			m_Destroyed = true;
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		private bool m_Active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			s_All.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Deactivating calls no OnDisable here, whereas Unity calls OnDisable on each enabled
		/// script of an object that goes inactive.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_Active = value;
			if (!was && activeInHierarchy)
			{
				Activate();
			}
		}

		private void Activate()
		{
			foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Enable();
			}
			foreach (Transform child in transform.m_Children.Where(c => c.gameObject.m_Active).ToList())
			{
				child.gameObject.Activate();
			}
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			m_Components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (!ReferenceEquals(behaviour, null) && activeInHierarchy)
			{
				behaviour.Enable();
			}
			return component;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Call(methodName);
			}
		}

		internal override void Destroyed()
		{
			base.Destroyed();
			s_All.Remove(this);
			m_Components.ForEach(c => c.Destroyed());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.m_Components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
			foreach (Transform child in transform.m_Children)
			{
				if (found != null)
				{
					break;
				}
				found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled calls nothing here; in Unity, setting it true calls OnEnable and setting
		/// it false calls OnDisable on an active object.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private bool m_Awoken;
		internal bool m_Started;
		private readonly List<KeyValuePair<double, string>> m_Invokes = new List<KeyValuePair<double, string>>();
		private readonly List<KeyValuePair<double, IEnumerator>> m_Routines = new List<KeyValuePair<double, IEnumerator>>();

		public void Invoke(string methodName, float time)
		{
			m_Invokes.Add(new KeyValuePair<double, string>(EngineLoop.s_Time + time, methodName));
		}

		/// <summary>
		/// A routine that yields anything but WaitForSeconds is due at once, so if it is started in
		/// Start or Update it resumes within the same EngineLoop.Step; Unity resumes it in the next
		/// frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				m_Routines.Add(new KeyValuePair<double, IEnumerator>(EngineLoop.s_Time + (wait != null ? wait.m_Seconds : 0f), routine));
			}
		}

		internal void Enable()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Call("Awake");
			}
			if (enabled)
			{
				Call("OnEnable");
			}
		}

		internal void Call(string method)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null)
				{
					info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		internal void RunDue()
		{
			double now = EngineLoop.s_Time + 1e-5;
			foreach (var invoke in m_Invokes.Where(i => i.Key <= now).OrderBy(i => i.Key).ToList())
			{
				m_Invokes.Remove(invoke);
				Call(invoke.Value);
			}
			if (!gameObject.activeInHierarchy)
			{
				m_Routines.Clear();
			}
			foreach (var routine in m_Routines.Where(r => r.Key <= now).ToList())
			{
				m_Routines.Remove(routine);
				StartCoroutine(routine.Value);
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public int childCount { get { return m_Children.Count; } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
				}
				position = world;
			}
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}
	}

	public static class EngineLoop
	{
		internal static double s_Time;

		public static void Step(float deltaTime)
		{
			s_Time += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> running = GameObject.s_All.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in running.Where(b => !b.m_Started))
			{
				behaviour.m_Started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in running.Where(b => b.enabled && b.gameObject.activeInHierarchy))
			{
				behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in GameObject.s_All.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()))
			{
				behaviour.RunDue();
			}
		}

		public static void Reset()
		{
			GameObject.s_All.ToList().ForEach(g => Object.DestroyImmediate(g));
			s_Time = 0;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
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
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this * (1f / m) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			float denominator = from.magnitude * to.magnitude;
			if (denominator < 1E-15f)
			{
				return 0f;
			}
			return (float)Math.Acos(Math.Clamp(Dot(from, to) / denominator, -1f, 1f)) * 57.29578f;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		/// <summary>
		/// submesh is ignored and the array replaces all triangles, whereas Unity sets only that
		/// submesh's triangles.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh)
		{
			this.triangles = triangles;
		}

		public void RecalculateBounds()
		{
			Vector3 min = new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z));
			Vector3 max = new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z));
			bounds.center = (min + max) * 0.5f;
			bounds.size = max - min;
		}

		/// <summary>
		/// mergeSubMeshes, useMatrices and subMeshIndex are ignored: meshes are appended
		/// untransformed into one triangle list. Unity applies each instance's transform when
		/// useMatrices is true and keeps one submesh per instance when mergeSubMeshes is false.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> combinedVertices = new List<Vector3>();
			List<Vector2> combinedUV = new List<Vector2>();
			List<int> combinedTriangles = new List<int>();
			foreach (CombineInstance instance in combine)
			{
				combinedTriangles.AddRange(instance.mesh.triangles.Select(i => i + combinedVertices.Count));
				combinedVertices.AddRange(instance.mesh.vertices);
				combinedUV.AddRange(instance.mesh.uv);
			}
			vertices = combinedVertices.ToArray();
			uv = combinedUV.ToArray();
			triangles = combinedTriangles.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public sealed class ParticleSystem : Component
	{
		private bool m_SheetEnabled;
		private MinMaxCurve m_StartFrame;

		public bool isPlaying { get; private set; }
		public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule(this); } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public struct MinMaxCurve
		{
			public float constantMin;
			public float constantMax;

			public MinMaxCurve(float constant) : this(constant, constant) { }

			public MinMaxCurve(float min, float max)
			{
				constantMin = min;
				constantMax = max;
			}
		}

		public struct TextureSheetAnimationModule
		{
			private readonly ParticleSystem m_System;

			internal TextureSheetAnimationModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool enabled { get { return m_System.m_SheetEnabled; } set { m_System.m_SheetEnabled = value; } }
			public MinMaxCurve startFrame { get { return m_System.m_StartFrame; } set { m_System.m_StartFrame = value; } }
		}
	}

	public sealed class LineRenderer : Component
	{
		public Color startColor;
		public Color endColor;
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>
		/// The body is empty and nothing is stored; Unity sets the animator's bool parameter.
		/// </summary>
		public void SetBool(string name, bool value)
		{
		}
	}

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true once set, even for a clip that does not loop; Unity turns it false
		/// when playback ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 2400;
		public static bool fullScreen { get; private set; } = true;

		/// <summary>
		/// The new values show at once, whereas Unity applies a resolution change only when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept here, in memory for the life of the process; Unity's PlayerPrefs also
		/// keeps floats and strings and saves them to disk.
		/// </summary>
		private static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { s_Ints[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return s_Ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void DeleteAll() { s_Ints.Clear(); }
	}

	public sealed class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Reads Resources/<path>.txt next to the program and always builds a TextAsset, so
			// asking for a type TextAsset can't be cast to gives null. Unity loads the asset's own
			// type from the project's Resources folders.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		private static Scene s_Active;

		public static Scene GetActiveScene()
		{
			return s_Active;
		}

		public static void LoadScene(string sceneName)
		{
			// Only the name changes, and at once; Unity completes LoadScene in the next frame and,
			// in its default single mode, destroys the previous scene's objects.
			s_Active.name = sceneName;
		}
	}
}
