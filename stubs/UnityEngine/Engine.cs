// Stand-in for the engine's player loop (Unity cannot be had here). It builds the scenes that the
// host registers, runs the life cycle (Awake, Main, Start, then FixedUpdate, Update, LateUpdate
// and coroutines at their yields each frame) in virtual time that the host advances, and swaps
// the scene at the end of the frame that asked for LoadLevel. Physics, rendering and sound are
// not simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static readonly List<string> Errors = new List<string>();
		public static bool quitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>Every object of the scene, active or not, as the editor sees them.</summary>
		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }
		internal static string dataPath = ".";
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		internal static int frame;
		internal static double time;

		/// <summary>Starts afresh: no scene, no coroutine, time 0, PlayerPrefs read from dataPath.</summary>
		public static void Reset(string folder)
		{
			Directory.CreateDirectory(folder);
			dataPath = folder;
			objects.Clear();
			coroutines.Clear();
			scenes.Clear();
			Errors.Clear();
			pendingLevel = null;
			quitRequested = false;
			frame = 0;
			time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Screen.width = 1280;
			Screen.height = 720;
			SystemInfo.graphicsMemorySize = 512;
			SystemInfo.supportsGyroscope = false;
			Input.gyro.enabled = false;
			Input.gyro.attitude = Quaternion.identity;
			QualitySettings.SetQualityLevel(5);
			PlayerPrefs.Load(Path.Combine(folder, "playerprefs.txt"));
		}

		public static void Register(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < scenes.Count ? scenes[index].Key : index.ToString();
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}

		/// <summary>Replaces the scene at once with the objects the host builds for that name.</summary>
		public static void Load(string name)
		{
			foreach (GameObject gameObject in objects.ToArray())
				Object.Destroy(gameObject);
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = scenes.FindIndex(scene => scene.Key == name);
			if (Application.loadedLevel >= 0)
				scenes[Application.loadedLevel].Value();
			Wake();
		}

		/// <summary>Runs whole frames until that much real time has passed.</summary>
		public static void Advance(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quitRequested; i--)
				Frame();
		}

		public static void Frame()
		{
			Wake();
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Resume(c => c.wait is WaitForFixedUpdate && c.frame < frame);
			}
			Each("Update");
			Resume(c => (c.wait == null && c.frame < frame) || (c.wait is WaitForSeconds && time >= c.until - 0.0001));
			Each("LateUpdate");
			Resume(c => c.wait is WaitForEndOfFrame);
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		/// <summary>Awake, then Main, then Start for every script of an active object that has not had them.</summary>
		static void Wake()
		{
			MonoBehaviour[] fresh = Behaviours().Where(b => !b.awoken).ToArray();
			foreach (MonoBehaviour behaviour in fresh)
			{
				behaviour.awoken = true;
				Invoke(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in fresh)
				Invoke(behaviour, "Main");
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.enabled && b))
			{
				behaviour.started = true;
				Invoke(behaviour, "Start");
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && behaviour)
					Invoke(behaviour, message);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutines.Contains(coroutine))
					continue;
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
					coroutines.Remove(coroutine);
				else if (due(coroutine) && !Step(coroutine))
					coroutines.Remove(coroutine);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			if (Step(coroutine))
				coroutines.Add(coroutine);
			return coroutine;
		}

		static bool Step(Coroutine coroutine)
		{
			try
			{
				if (!coroutine.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = frame;
			if (coroutine.wait is WaitForSeconds)
				coroutine.until = time + ((WaitForSeconds)coroutine.wait).seconds;
			return true;
		}

		/// <summary>
		/// Calls a method by name, as the engine and SendMessage do: the one that takes these
		/// arguments, or else one that takes none. An IEnumerator it returns runs as a coroutine.
		/// </summary>
		public static object Invoke(object target, string name, params object[] args)
		{
			MethodInfo method = Method(target.GetType(), name, args.Length) ?? Method(target.GetType(), name, 0);
			if (method == null)
				return null;
			object result = null;
			try
			{
				result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			if (result is IEnumerator && target is MonoBehaviour)
				return StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			return result;
		}

		public static MethodInfo Method(Type type, string name, int count)
		{
			string key = type.FullName + "." + name + "/" + count;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
				methods[key] = method;
			}
			return method;
		}

		static void Report(Exception e)
		{
			string line = e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim();
			Errors.Add(line);
			Console.WriteLine(line);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
	}

	/// <summary>Waits in scaled time: nothing waits out while Time.timeScale is 0.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
