// Stand-in for the Unity engine and its player loop: only the members that the scripts in src/ use.
// Engine plays the host's part: each Frame moves the clock on, delivers the queued UnitySendMessage
// calls, calls Update on every live behaviour, resumes the coroutines that are due, then clears the touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string persistentDataPath = AppContext.BaseDirectory;
	}

	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad(Object target)
		{
			// There are no scenes to unload.
		}
	}

	public class GameObject : Object
	{
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			Engine.live.Add(component);
			Engine.Send(component, "Awake");
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.live.Select(b => b.gameObject).FirstOrDefault(g => g.name == name);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in Engine.live.Where(b => b.gameObject == this).ToArray())
				Engine.Send(behaviour, methodName, value);
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;

		public void StartCoroutine(string methodName, object value = null)
		{
			Engine.Step(new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)Engine.Send(this, methodName, value) });
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	public class YieldInstruction
	{
		internal float seconds;
	}

	public class WaitForSeconds : YieldInstruction
	{
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		public WaitForSecondsRealtime(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public decimal due;
		}

		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<string[]> messages = new List<string[]>();
		static decimal time;

		public static void Frame(float seconds)
		{
			time += (decimal)seconds;
			string[][] due = messages.ToArray();
			messages.Clear();
			foreach (string[] message in due)
				GameObject.Find(message[0])?.SendMessage(message[1], message[2]);
			foreach (MonoBehaviour behaviour in live.ToArray())
				Send(behaviour, "Update");
			foreach (Routine routine in routines.ToArray())
				if (routine.due <= time && routines.Remove(routine))
					Step(routine);
			Input.touches.Clear();
		}

		public static void Touch(float x, float y)
		{
			Input.touches.Add(new UnityEngine.Touch { phase = TouchPhase.Began, position = new Vector2 { x = x, y = y } });
		}

		public static void Focus(bool hasFocus)
		{
			foreach (MonoBehaviour behaviour in live.ToArray())
				Send(behaviour, "OnApplicationFocus", hasFocus);
		}

		// Runs a coroutine to its next yield and keeps it until the seconds it waits for have passed.
		internal static void Step(Routine routine)
		{
			if (routine.body.MoveNext())
			{
				routine.due = time + (decimal)((routine.body.Current as YieldInstruction)?.seconds ?? 0);
				routines.Add(routine);
			}
		}

		// Calls a behaviour's method by name, whatever its access, as Unity's messages do.
		internal static object Send(MonoBehaviour behaviour, string methodName, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
