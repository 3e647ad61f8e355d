// Stand-in for the Unity engine (UnityEngine), which can't be had here. It is not the engine: it has
// only the members that this project calls, plus Engine and Input's fields, through which a host runs
// frames and feeds input. Frames: Start once, then OnGUI once a frame, coroutines, delayed Destroy.
// Raycasts: one screen pixel is one world unit from the camera's position, looking along +z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		public string name;
		
		public static void Destroy(Object obj, float t){
			// Only GameObjects can be destroyed here: passing a component throws
			// InvalidCastException, whereas Unity removes just that component.
			if(obj != null)
				Engine.doomed.Add(new KeyValuePair<GameObject,double>((GameObject)obj, Engine.time + t));
		}
	}
	
	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool active = true;
		
		public GameObject(string name){
			this.name = name;
			Engine.scene.Add(this);
			AddComponent<Transform>();
		}
		
		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if(active && c is MonoBehaviour)
				((MonoBehaviour)(Component)c).invoke("Awake", null);
			return c;
		}
		
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		
		// There is no parenting here, so the object itself is all there is to set.
		public void SetActiveRecursively(bool state){ active = state; }
		
		public void SendMessage(string methodName, object value = null){
			bool received = false;
			if(active)
				foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					received |= b.invoke(methodName, value);
			if(!received)
				Console.WriteLine("Error: SendMessage " + methodName + " has no receiver on " + name + "!");
		}
		
		public static GameObject Find(string name){ return Engine.scene.Find(g => g.active && g.name == name); }
		
		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.scene.Where(g => g.active && g.tag == tag).ToArray();
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public new string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public void SendMessage(string methodName, object value = null){ gameObject.SendMessage(methodName, value); }
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		internal bool started;
		
		public void StartCoroutine(IEnumerator routine){ Engine.start(this, routine); }
		
		// Calls the method of that name, whatever its access, with the value when it takes one.
		internal bool invoke(string methodName, object value){
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null)
				return false;
			try{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[]{ value });
			}catch(TargetInvocationException e){
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
	
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1,1,1);
		/// <summary>
		/// This always equals position; in Unity the two differ once a transform has a parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}
	
	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 position){
			return new Ray{ origin = new Vector3(transform.position.x + position.x, transform.position.y + position.y, transform.position.z) };
		}
	}
	
	public class Collider : Component {
		public bool enabled = true;
	}
	
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}
	
	public class Material {
		public Color color = Color.white;
		public Texture mainTexture;
	}
	
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}
	
	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume){
			Console.WriteLine("sound " + clip.name + " at volume " + volume);
		}
	}
	
	public struct Color {
		public float r, g, b, a;
		public static readonly Color clear = new Color(0,0,0,0);
		public static readonly Color white = new Color(1,1,1,1);
		public static readonly Color red = new Color(1,0,0,1);
		
		public Color(float r, float g, float b, float a = 1){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static Color operator -(Color x, Color y){ return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator *(Color x, float k){ return new Color(x.r * k, x.g * k, x.b * k, x.a * k); }
	}
	
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}
	
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0,0,0);
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	}
	
	public struct Ray {
		public Vector3 origin;
	}
	
	public struct RaycastHit {
		public Collider collider;
	}
	
	public static class Physics {
		// The nearest enabled collider of an active object, a box of its transform's position plus or
		// minus half its localScale, that the ray along +z meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance){
			hit = new RaycastHit();
			float nearest = distance;
			foreach(GameObject g in Engine.scene){
				Collider c = g.collider;
				Vector3 p = g.transform.position, s = g.transform.localScale;
				if(!g.active || c == null || !c.enabled || Math.Abs(ray.origin.x - p.x) > s.x / 2 || Math.Abs(ray.origin.y - p.y) > s.y / 2 || p.z + s.z / 2 < ray.origin.z)
					continue;
				float d = Math.Max(0, p.z - s.z / 2 - ray.origin.z);
				if(d <= nearest){
					nearest = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
	
	public enum TouchPhase { Began, Stationary, Ended }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }
	
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
	
	// The host sets a frame's input in the fields before Engine.RunFrame, which clears it afterwards.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		
		/// <summary>
		/// Only button 0 is reported here, whereas Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button){ return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button){ return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button){ return button == 0 && mouseHeld; }
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key){ return key == keyDown; }
	}
	
	public static class Application {
		public static bool isEditor, isWebPlayer;
		public static RuntimePlatform platform;
		public static string loadedLevelName = "";
		
		// Ends the current scene, all its objects, at once.
		public static void LoadLevel(string name){
			// No objects of the named level are built; the scene just empties, whereas Unity
			// creates the level's own objects.
			Engine.scene.Clear();
			loadedLevelName = name;
		}
	}
	
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}
	
	// Keeps its values in PlayerPrefs.txt in the working directory, a "key=value" line each.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		
		static Dictionary<string,string> read(){
			Dictionary<string,string> values = new Dictionary<string,string>();
			if(File.Exists(file))
				foreach(string line in File.ReadAllLines(file))
					if(line.Contains("="))
						values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			return values;
		}
		
		static void write(string key, object value){
			Dictionary<string,string> values = read();
			values[key] = value.ToString();
			File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
		}
		
		public static string GetString(string key, string defaultValue = ""){
			string value;
			return read().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0){ return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetString(string key, string value){ write(key, value); }
		public static void SetInt(string key, int value){ write(key, value); }
	}
	
	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}
	
	public static class Mathf {
		public static int Abs(int value){ return Math.Abs(value); }
		public static float Max(float a, float b){ return Math.Max(a, b); }
	}
	
	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}
	
	// The host's side: the scene's objects, and one frame at a time.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<GameObject,double>> doomed = new List<KeyValuePair<GameObject,double>>();
		internal static double time;
		static int frameCount;
		
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}
		static List<Routine> routines = new List<Routine>();
		
		internal static void start(MonoBehaviour owner, IEnumerator body){
			Routine r = new Routine{ owner = owner, body = body };
			if(step(r))
				routines.Add(r);
		}
		
		// Runs the routine to its next yield: WaitForSeconds by game time, anything else one frame.
		static bool step(Routine r){
			if(!r.body.MoveNext())
				return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = time + (wait != null ? wait.seconds : 0);
			r.frame = frameCount;
			return true;
		}
		
		static bool alive(MonoBehaviour b){ return scene.Contains(b.gameObject) && b.gameObject.active; }
		
		static List<MonoBehaviour> behaviours(){
			return scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
		
		public static void RunFrame(float seconds){
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			// Only Start and OnGUI are called here, OnGUI once a frame; Unity also calls Update
			// and LateUpdate, and may call OnGUI several times a frame, once per GUI event.
			foreach(MonoBehaviour b in behaviours())
				if(!b.started && b.enabled && alive(b)){
					b.started = true;
					b.invoke("Start", null);
				}
			foreach(MonoBehaviour b in behaviours())
				if(b.enabled && alive(b))
					b.invoke("OnGUI", null);
			foreach(Routine r in routines.ToList())
				if(!scene.Contains(r.owner.gameObject) || (r.frame < frameCount && time >= r.wake && !step(r)))
					routines.Remove(r);
			foreach(KeyValuePair<GameObject,double> d in doomed.ToList())
				if(time >= d.Value){
					scene.Remove(d.Key);
					doomed.Remove(d);
				}
			Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
			Input.touches = new Touch[0];
			Input.keyDown = KeyCode.None;
		}
	}
}
