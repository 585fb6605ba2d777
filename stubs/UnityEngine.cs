// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.SceneManagement and the
// Social sign-in and leaderboard service), written for these scripts: objects and transforms, scenes,
// messages, coroutines, PlayerPrefs, input, raycasts against box colliders and the maths the scripts
// use. Nothing is drawn, heard or simulated; the host registers the scenes and steps the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference tests false here, while in Unity a destroyed object also tests
		/// false.
		/// </summary>
		public static implicit operator bool (Object o) {
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references the clone's components
		/// hold to parts of the original are pointed at the clone's own parts.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned here; any other original fails with a
			// NullReferenceException, while Unity clones a component by cloning its object.
			var clone = (original as GameObject).Clone(map);
			clone.name += "(Clone)";
			foreach (var k in map.Values.OfType<Component>()) {
				for (var t = k.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object o = f.GetValue(k) as Object, n;
						if (o && map.TryGetValue(o, out n)) f.SetValue(k, n);
					}
				}
			}
			foreach (var b in map.Values.OfType<MonoBehaviour>()) SceneManager.Added(b);
			return clone as T;
		}

		public static Object FindObjectOfType (System.Type type) {
			return SceneManager.Active<Component>().FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return FindObjectOfType(typeof(T)) as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes, and no OnEnable or OnDisable is sent. A behaviour that never woke
		/// gets Awake in the next frame, just before Start, while Unity sends it on activation.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour) SceneManager.Added(c as MonoBehaviour);
			return c;
		}

		internal GameObject Clone (Dictionary<Object, Object> map) {
			var c = new GameObject(name) { tag = tag, active = active };
			map[this] = c;
			map[transform] = c.transform;
			c.transform.localPosition = transform.localPosition;
			c.transform.rotation = transform.rotation;
			c.transform.localScale = transform.localScale;
			foreach (var k in components.Skip(1)) {
				// The components are shallow copies, so a list or array field is shared with the
				// original, whereas Unity's Instantiate copies serialized lists and arrays.
				var n = k.Copy();
				n.gameObject = c;
				c.components.Add(n);
				map[k] = n;
			}
			foreach (Transform t in transform) t.gameObject.Clone(map).transform.SetParent(c.transform);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone();
		}
	}

	/// <summary>
	/// The position follows the parent's position plus a local offset; the parent's rotation and
	/// scale are not applied.
	/// </summary>
	public class Transform : Component, IEnumerable<Transform> {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public Vector3 position {
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// The local position is kept, so the object moves with its new parent; Unity's SetParent
		/// keeps the world position by default.
		/// </summary>
		public void SetParent (Transform p) {
			if (parent) parent.children.Remove(this);
			parent = p;
			if (p) p.children.Add(this);
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>
		/// Only a direct child with exactly that name is found, while Unity's lookup also takes a
		/// path such as "a/b".
		/// </summary>
		public Transform FindChild (string n) {
			return children.FirstOrDefault(c => c.name == n);
		}

		public void LookAt (Vector3 point) {
			var d = point - position;
			rotation = Quaternion.Euler(-Mathf.Atan2(d.y, new Vector3(d.x, 0, d.z).magnitude), Mathf.Atan2(d.x, d.z), 0);
		}

		public IEnumerator<Transform> GetEnumerator () {
			return children.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator () {
			return GetEnumerator();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal int state; // 0 new, 1 awake, 2 started

		public static void print (object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine(methodName, null);
		}

		/// <summary>
		/// Runs the named method at once up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine (string methodName, object value) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var c = new Coroutine { owner = this, name = methodName, routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }) };
			SceneManager.coroutines.Add(c);
			c.Resume();
			return c;
		}

		/// <summary>
		/// Stops every coroutine of that name on this behaviour; one that stops itself runs on to its
		/// next yield.
		/// </summary>
		public void StopCoroutine (string methodName) {
			foreach (var c in SceneManager.coroutines.Where(c => c.owner == this && c.name == methodName)) c.stopped = true;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double resumeAt;
		internal bool stopped;

		internal void Resume () {
			if (!routine.MoveNext()) {
				stopped = true;
				return;
			}
			var w = routine.Current as WaitForSeconds;
			resumeAt = Time.now + (w != null ? w.seconds : 0);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute (string header) { }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene registered under that name replaces the loaded one at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			SceneManager.pending = name;
		}

		public static void OpenURL (string url) {
			Debug.Log("Application.OpenURL: " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory for this run only, whereas Unity's PlayerPrefs persist between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt (string key) {
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static float GetFloat (string key) {
			object v;
			return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static void SetFloat (string key, float value) {
			prefs[key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear();
		}
	}

	public enum KeyCode { None, Space, K, P, U, X, RightArrow, LeftArrow }

	/// <summary>
	/// The host presses keys and moves the mouse; a key pressed is down for the next frame.
	/// </summary>
	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static void PressKey (KeyCode key) {
			down.Add(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		/// <summary>
		/// A key is down for one frame only, so GetKey answers like GetKeyDown; in Unity, GetKey
		/// stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) {
			return down.Contains(key);
		}
	}

	public static class Time {
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range (int min, int max) {
			return min < max ? random.Next(min, max) : min;
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		internal static float Atan2 (float y, float x) {
			// Gives degrees, while Unity's Mathf.Atan2 gives radians.
			return (float)(System.Math.Atan2(y, x) * 180 / System.Math.PI);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine(message);
		}

		public static void LogError (object message) {
			System.Console.WriteLine("Error: " + message);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		/// <summary>
		/// Any index other than 0 or 1 gives z, while Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			var m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString () {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// Euler angles in degrees, applied z, then x, then y.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (double x, double y, double z, double w) {
			// The components are normalised on the way in, while Unity's constructor stores them
			// as given.
			var n = System.Math.Sqrt(x * x + y * y + z * z + w * w);
			this.x = (float)(x / n);
			this.y = (float)(y / n);
			this.z = (float)(z / n);
			this.w = (float)(w / n);
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler (float x, float y, float z) {
			double r = System.Math.PI / 360, cx = System.Math.Cos(x * r), sx = System.Math.Sin(x * r);
			double cy = System.Math.Cos(y * r), sy = System.Math.Sin(y * r), cz = System.Math.Cos(z * r), sz = System.Math.Sin(z * r);
			return new Quaternion(cz * cy * sx + cx * sy * sz, cz * cx * sy - cy * sx * sz, cx * cy * sz - cz * sx * sy, cx * cy * cz + sx * sy * sz);
		}

		public Vector3 eulerAngles {
			get {
				var ex = System.Math.Asin(System.Math.Max(-1, System.Math.Min(1, 2 * (w * x - y * z)))) * 180 / System.Math.PI;
				return new Vector3(Degrees((float)ex), Degrees(Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float a) {
			return (a % 360 + 360) % 360;
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = System.Math.Max(0, System.Math.Min(1, t));
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = dot < 0 ? -1 : 1, wa = 1 - t, wb = t;
			dot *= s;
			if (dot < 0.9995) {
				var th = System.Math.Acos(dot);
				wa = System.Math.Sin((1 - t) * th) / System.Math.Sin(th);
				wb = System.Math.Sin(t * th) / System.Math.Sin(th);
			}
			wb *= s;
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0); } }
	}

	public struct GradientColorKey {
		public Color color;
		public float time;

		public GradientColorKey (Color col, float time) {
			color = col;
			this.time = time;
		}
	}

	public struct GradientAlphaKey {
		public float alpha, time;

		public GradientAlphaKey (float alpha, float time) {
			this.alpha = alpha;
			this.time = time;
		}
	}

	/// <summary>
	/// Evaluate blends linearly between the keys around t; with no keys it gives white.
	/// </summary>
	public class Gradient {
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

		public void SetKeys (GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) {
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate (float time) {
			var c = Blend(colorKeys.Select(k => new KeyValuePair<float, float[]>(k.time, new[] { k.color.r, k.color.g, k.color.b })), time, 3);
			return new Color(c[0], c[1], c[2], Blend(alphaKeys.Select(k => new KeyValuePair<float, float[]>(k.time, new[] { k.alpha })), time, 1)[0]);
		}

		static float[] Blend (IEnumerable<KeyValuePair<float, float[]>> keys, float t, int n) {
			var k = keys.OrderBy(p => p.Key).ToList();
			var i = k.FindLastIndex(p => p.Key <= t);
			if (k.Count == 0) return Enumerable.Repeat(1f, n).ToArray();
			if (i < 0 || i == k.Count - 1) return k[System.Math.Max(i, 0)].Value;
			var f = (t - k[i].Key) / (k[i + 1].Key - k[i].Key);
			return k[i].Value.Zip(k[i + 1].Value, (a, b) => a + (b - a) * f).ToArray();
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor (string propertyName, Color color) {
			colors[propertyName] = color;
		}

		public Color GetColor (string propertyName) {
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : default(Color);
		}
	}

	/// <summary>
	/// Made here with a plain constructor, while Unity creates sprites through Sprite.Create.
	/// </summary>
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Renderer : Component {
		public Material material;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Debug.Log("AudioSource.PlayOneShot: " + clip.name);
		}
	}

	public class WheelCollider : Component {
		public float suspensionDistance;
	}

	/// <summary>
	/// An axis-aligned box of that size, centred on its object.
	/// </summary>
	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour {
		public static Camera main { get { return SceneManager.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		public Ray ScreenPointToRay (Vector3 position) {
			// The screen position is added to the camera's position as a world offset, and the ray
			// runs along the camera's forward with no projection, unlike Unity.
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.forward);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>
		/// The nearest box collider of an active object that the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			var d = direction * (1 / direction.magnitude);
			foreach (var box in SceneManager.Active<BoxCollider>()) {
				var c = box.transform.position;
				float near = 0, far = hitInfo.distance;
				for (int a = 0; a < 3; a++) {
					float lo = c[a] - box.size[a] / 2 - origin[a], hi = c[a] + box.size[a] / 2 - origin[a];
					if (d[a] == 0) {
						if (lo > 0 || hi < 0) far = -1;
					} else {
						near = System.Math.Max(near, System.Math.Min(lo / d[a], hi / d[a]));
						far = System.Math.Min(far, System.Math.Max(lo / d[a], hi / d[a]));
					}
				}
				// A ray that starts inside a box hits it at distance 0, while Unity's raycast does
				// not report a collider that contains the ray's origin.
				if (near <= far) hitInfo = new RaycastHit { transform = box.transform, distance = near };
			}
			return hitInfo.transform;
		}
	}

	public class LocalUser {
		public bool authenticated { get; private set; }

		public void Authenticate (System.Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}

	/// <summary>
	/// The sign-in and leaderboard service: nobody is signed in until Authenticate is called, and
	/// the scores reported while signed in are kept by board.
	/// </summary>
	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportScore (long score, string board, System.Action<bool> callback) {
			if (localUser.authenticated) scores[board] = score;
			callback(localUser.authenticated);
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener (UnityAction call) {
			calls.Add(call);
		}

		public void Invoke () {
			foreach (var call in calls) call();
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// The scene register and the player loop: the host registers each scene's builder, loads the
	/// first scene and steps the frames.
	/// </summary>
	public static class SceneManager {
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pending;
		static bool loading;

		public static void Register (string name, System.Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Replaces the loaded scene at once: every object goes with its coroutines, the new scene
		/// is built, then every active behaviour gets Awake.
		/// </summary>
		public static void LoadScene (string name) {
			// The scene is replaced within this call, while Unity's SceneManager.LoadScene
			// completes in the next frame.
			objects.Clear();
			coroutines.Clear();
			pending = null;
			Application.loadedLevelName = name;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (var b in Active<MonoBehaviour>()) Send(b, 1, "Awake");
		}

		/// <summary>
		/// One frame: Start for behaviours that have not started, Update, the coroutines whose wait
		/// is over, then a pending scene load.
		/// </summary>
		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			var live = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in live) {
				if (b.state == 0) Send(b, 1, "Awake");
				if (b.state == 1) Send(b, 2, "Start");
			}
			// Only Awake, Start and Update are sent, while Unity also calls OnEnable, FixedUpdate
			// and LateUpdate.
			foreach (var b in live) Send(b, 2, "Update");
			foreach (var c in coroutines.ToList()) {
				if (!c.stopped && c.owner.gameObject.activeInHierarchy && Time.now >= c.resumeAt - 1e-4) c.Resume();
			}
			coroutines.RemoveAll(c => c.stopped);
			Input.down.Clear();
			if (pending != null) LoadScene(pending);
		}

		internal static List<T> Active<T> () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		internal static void Added (MonoBehaviour b) {
			if (!loading && b.gameObject.activeInHierarchy) Send(b, 1, "Awake");
		}

		static void Send (MonoBehaviour b, int state, string message) {
			b.state = state;
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			try {
				if (m != null) m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
