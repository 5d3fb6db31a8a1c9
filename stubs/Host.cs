// Stand-in for the Unity player's side: the list of objects, the frame loop that calls the scripts,
// and a click by name. Used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static float time;
		internal static readonly List<MonoBehaviour> born = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();

		internal class Invoke
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		// Empties the scene, as when the player quits, before a new one is built.
		public static void Clear()
		{
			objects.Clear();
			born.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			time = 0;
			Input.clicked = null;
			Input.down = false;
		}

		// The button goes down on that object for the next frame only; false when no object has
		// that name.
		public static bool Click(string name)
		{
			Input.clicked = GameObject.Find(name);
			Input.down = Input.clicked != null;
			return Input.down;
		}

		// One frame: Awake on every new behaviour, then Start on each, Update on all whose object is
		// active, then the invokes and coroutines that are due.
		public static void Frame(float deltaTime)
		{
			time += deltaTime;
			var fresh = born.ToList();
			born.Clear();
			foreach (var behaviour in fresh) Call(behaviour, "Awake");
			foreach (var behaviour in fresh)
			{
				Call(behaviour, "Start");
				behaviours.Add(behaviour);
			}
			foreach (var behaviour in behaviours.ToList()) if (behaviour.gameObject.activeSelf) Call(behaviour, "Update");
			Input.down = false;
			foreach (var invoke in invokes.ToList())
				if (invoke.due <= time && invokes.Contains(invoke))
				{
					invoke.due += invoke.rate;
					Call(invoke.target, invoke.method);
				}
			foreach (var waiting in routines.ToList())
				if (waiting.wake <= time)
				{
					routines.Remove(waiting);
					Resume(waiting.routine);
				}
		}

		// Runs frames of the given step for that much frame time, without waiting.
		public static void Run(float seconds, float step = 0.05f)
		{
			for (float run = 0; run < seconds; run += step) Frame(step);
		}

		// Runs the coroutine up to its next yield; WaitForSeconds wakes it after that many seconds.
		internal static void Resume(IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return;
			}
			routines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		// A script's exception is printed and the frame goes on, as in Unity.
		static void Call(MonoBehaviour behaviour, string method)
		{
			var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try
			{
				found?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(behaviour.name + "." + method + ": " + e.InnerException);
			}
		}
	}
}
