// Stand-in for the Unity engine (not Unity's code): the player loop that the host drives. It loads
// scenes from a table of builders, runs frames (Start, Update, coroutines, LateUpdate, destroys,
// scene loads), sends messages by name and clones hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<Object> destroyQueue = new HashSet<Object>(ReferenceEqualityComparer.Instance);
		internal static bool building;
		internal static string pendingScene;
		internal static int frameCount;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The scene builders by scene name, as Unity's build settings would list them.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Where everything the scripts log or throw is printed.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		public static GameObject[] RootObjects { get { return roots.FindAll(r => !r.destroyed).ToArray(); } }

		/// <summary>Back to nothing loaded: no objects, time 0, PlayerPrefs read again on next use.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				DestroyNow(root);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			AudioListener.pause = false;
			Application.loadedLevelName = "";
		}

		/// <summary>Loads a scene now: unkept root objects go, the builder runs, then Awake.</summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!Scenes.TryGetValue(name, out builder))
			{
				Output("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in roots.ToArray())
				if (!root.keptOnLoad)
					DestroyNow(root);
			Application.loadedLevelName = name;
			building = true;
			try
			{
				builder();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject root in roots.ToArray())
				Awaken(root);
		}

		/// <summary>One frame of dt seconds of unscaled time.</summary>
		public static void Frame(float dt = 0.02f)
		{
			// This loop never calls FixedUpdate, unlike Unity's player loop, which calls it on
			// fixed steps; scripts' FixedUpdate methods therefore never run here.
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			foreach (GameObject root in roots.ToArray())
				MoveBodies(root);
			Call("Update");
			foreach (Coroutine c in coroutines.ToArray())
				Resume(c);
			Call("LateUpdate");
			foreach (Object o in new List<Object>(destroyQueue))
				DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static void MoveBodies(GameObject go)
		{
			if (go.destroyed || !go.activeSelf)
				return;
			Rigidbody body = go.GetComponent<Rigidbody>();
			if (body != null)
				go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
			foreach (Transform child in go.transform.children.ToArray())
				MoveBodies(child.gameObject);
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.awoken && !b.started && Live(b))
					{
						b.started = true;
						any = true;
						Invoke(b, "Start", null, false);
					}
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b))
					Invoke(b, message, null, false);
		}

		/// <summary>Awake for every behaviour of an active object and its active children that has not had it.</summary>
		internal static void Awaken(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b)
					Awaken(b);
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed)
				return;
			b.awoken = true;
			Invoke(b, "Awake", null, false);
		}

		static MethodInfo Method(Type type, string name, int arity)
		{
			string key = type.FullName + ":" + name + ":" + arity;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == arity)
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on one behaviour; an IEnumerator result runs as a coroutine. False when it has no such method.</summary>
		static bool Invoke(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Method(b.GetType(), name, hasArg ? 1 : 0);
			if (m == null)
				return false;
			object[] args = null;
			if (hasArg)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (arg != null && !p.IsInstanceOfType(arg))
					arg = Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture);
				args = new object[] { arg };
			}
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator routine)
					StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		/// <summary>Prints an exception as Unity's console would, and the frame goes on.</summary>
		internal static void Report(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Output(e.GetType().Name + ": " + e.Message + (where.Length > 0 ? "\n  " + where : ""));
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed)
						received |= Invoke(b, name, arg, hasArg);
			if (!received)
				Output("Error: SendMessage " + name + " has no receiver!");
		}

		/// <summary>What physics would report: OnCollisionEnter or OnTriggerEnter on each script of go.</summary>
		public static void Report(GameObject go, string message, object info)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && Live(b))
					Invoke(b, message, info, true);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Output("Error: Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frameCount;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here, and any other yielded value resumes it
			// on the next frame. In Unity, yielding a Coroutine waits until that coroutine
			// finishes.
			c.resumeAt = wait == null ? -1 : Time.time + wait.seconds;
		}

		static void Resume(Coroutine c)
		{
			if (!coroutines.Contains(c))
				return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				coroutines.Remove(c);
				return;
			}
			if (c.frame == frameCount || (c.resumeAt >= 0 && Time.time < c.resumeAt))
				return;
			Step(c);
		}

		internal static void StopCoroutines(GameObject go)
		{
			coroutines.RemoveAll(c => IsUnder(c.owner.transform, go.transform));
		}

		static bool IsUnder(Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parent)
				if (t == ancestor)
					return true;
			return false;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components)
					Forget(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (o is Component comp)
			{
				if (comp is Transform)
				{
					DestroyNow(comp.gameObject);
					return;
				}
				Forget(comp);
				comp.gameObject.components.Remove(comp);
			}
			else
				o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				coroutines.RemoveAll(r => r.owner == b);
			}
		}

		/// <summary>Instantiate: a copy of the whole hierarchy, with references inside it pointing at the copy.</summary>
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (!source)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is MonoBehaviour script)
					Remap(script, map);
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (!building)
				Awaken(copy);
			return (T)map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActiveQuietly(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component cc = c.CloneTo(copy);
					copy.components.Add(cc);
					if (cc is MonoBehaviour b)
						behaviours.Add(b);
					map[c] = cc;
				}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed)
				{
					GameObject childCopy = CloneObject(child.gameObject, map);
					roots.Remove(childCopy);
					childCopy.transform.SetParentQuietly(copy.transform);
				}
			return copy;
		}

		static void Remap(MonoBehaviour script, Dictionary<Object, Object> map)
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(script);
					Object target;
					if (value is Object o && map.TryGetValue(o, out target))
						field.SetValue(script, target);
					else if (value is Array array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out target))
								copy.SetValue(target, i);
						field.SetValue(script, copy);
					}
				}
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal float resumeAt = -1;
		internal int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
