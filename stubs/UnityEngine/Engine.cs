// Stand-in for the Unity engine (not the engine itself): its player loop, game time and key
// input. Engine is the one part that the host calls.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		/// <summary>
		/// Drops the objects of the scene before and starts game time again.
		/// </summary>
		public static void NewScene()
		{
			behaviours.Clear();
			Time.time = 0;
		}

		/// <summary>
		/// One frame: Start where due, Update on active objects, due invocations, then the clock.
		/// The keys given are down for this frame only.
		/// </summary>
		public static void RunFrame(float deltaTime, params KeyCode[] keysDown)
		{
			Input.keysDown = keysDown;
			MonoBehaviour[] frame = behaviours.ToArray();
			foreach (MonoBehaviour behaviour in frame)
			{
				if (behaviour.gameObject.activeSelf && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in frame)
			{
				if (behaviour.gameObject.activeSelf)
				{
					Call(behaviour, "Update");
				}
			}
			foreach (MonoBehaviour behaviour in frame)
			{
				behaviour.RunDueInvocations();
			}
			Time.time += deltaTime;
			Input.keysDown = new KeyCode[0];
		}

		internal static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null)
			{
				return;
			}
			behaviours.Add(behaviour);
			if (behaviour.gameObject.activeSelf)
			{
				Call(behaviour, "Awake");
				Call(behaviour, "OnEnable");
			}
		}

		// Magic methods may be private, as in Unity.
		internal static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(behaviour, null);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
		Menu
	}

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return System.Array.IndexOf(keysDown, key) >= 0;
		}
	}
}
