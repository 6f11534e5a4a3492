// The host's part of play: starts the engine stand-in on a scene and delivers what a player and
// the editor do, one command a line (see README.md). The example and the tests both go through it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Run returns this text for help and adds it to every unknown command. Each form here matches
	/// one case in Run, chosen by the command word and its word count.
	/// </summary>
	public const string Help = "press OBJ | release OBJ | doubleclick OBJ | enter OBJ TRIGGER | exit OBJ TRIGGER | "
		+ "call OBJ COMPONENT METHOD [ARGS] | set OBJ COMPONENT FIELD VALUE | get OBJ COMPONENT FIELD | "
		+ "destroy OBJ [COMPONENT] | wait SECONDS | pref KEY | scene | device WIDTH HEIGHT MEGABYTES | tilt X Y Z | quit";

	public static void Start(string dataFolder, string scene)
	{
		Engine.Reset(dataFolder);
		Scenes.Register();
		Engine.Load(scene);
	}

	/// <summary>An object of the scene by name, active or not, as the editor finds it.</summary>
	public static GameObject Object(string name)
	{
		// Active objects sort first because false sorts before true, and OrderBy keeps the scene
		// order otherwise. So if several objects share a name, an active one wins over an earlier
		// inactive one. An unknown name throws an exception, and Run turns it into an error line.
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
			?? throw new ArgumentException("no object " + name + " in " + Application.loadedLevelName);
	}

	public static T Get<T>(string name) where T : Component
	{
		return Object(name).GetComponent<T>();
	}

	static object Target(string name, string component)
	{
		if (component == "GameObject")
			return Object(name);
		return Object(name).GetComponent(component) ?? throw new ArgumentException("no " + component + " on " + name);
	}

	static MemberInfo Member(object target, string name)
	{
		// Public fields are tried before public properties. The cast lets the two kinds of result
		// share one ?? chain.
		return (MemberInfo)target.GetType().GetField(name) ?? target.GetType().GetProperty(name)
			?? throw new ArgumentException("no field " + name + " on " + target.GetType().Name);
	}

	static object Parse(string text, Type type)
	{
		if (type == typeof(Vector3))
		{
			// A vector is written X,Y,Z with no spaces, for example 0,90,0. Fewer than three
			// numbers throws an exception, and extra numbers are ignored.
			float[] v = text.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Show(object value)
	{
		// Arrays are shown element by element, so an array holding 10 and 20 reads 10, 20. Null
		// shows as an empty string.
		return value is Array ? string.Join(", ", ((Array)value).Cast<object>().Select(Show)) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static string Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return "(none)";
		float value = PlayerPrefs.GetFloat(key, float.NaN);
		// The stored type is tried in turn. A non-null string wins, then a float that is not the
		// NaN default, and otherwise the key is read as an int.
		return PlayerPrefs.GetString(key, null) ?? (float.IsNaN(value) ? PlayerPrefs.GetInt(key).ToString() : Show(value));
	}

	/// <summary>
	/// Runs one command and says what came of it; a wrong command gets a message. A name with
	/// spaces goes in double quotes.
	/// </summary>
	public static string Run(string line)
	{
		// Words are quoted runs or runs of non-space characters, with the quotes removed. press
		// "Main Camera" gives the two words press and Main Camera.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (w.Length == 0)
			return "";
		try
		{
			object target;
			MemberInfo member;
			// The key joins the command word with the word count, as in set/5. A command with too
			// few or too many words falls through to the unknown-command reply.
			switch (w[0] + "/" + w.Length)
			{
				case "press/2":
				case "release/2":
					Object(w[1]).SendMessage("OnPress", w[0] == "press");
					return (w[0] == "press" ? "pressed " : "released ") + w[1];
				case "doubleclick/2":
					Object(w[1]).SendMessage("OnDoubleClick");
					return "double-clicked " + w[1];
				case "enter/3":
				case "exit/3":
					// The message goes to the trigger, the third word, and carries the first
					// object's collider. enter Player TriggerPZ makes TriggerPZ receive
					// OnTriggerEnter with Player's BoxCollider.
					Object(w[2]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit",
						Object(w[1]).GetComponent<Collider>() ?? throw new ArgumentException(w[1] + " has no collider"));
					return w[1] + " " + w[0] + "s " + w[2];
				case "set/5":
					target = Target(w[1], w[2]);
					member = Member(target, w[3]);
					if (member is FieldInfo)
						((FieldInfo)member).SetValue(target, Parse(w[4], ((FieldInfo)member).FieldType));
					else
						((PropertyInfo)member).SetValue(target, Parse(w[4], ((PropertyInfo)member).PropertyType));
					return w[1] + "." + w[2] + "." + w[3] + " = " + w[4];
				case "get/4":
					target = Target(w[1], w[2]);
					member = Member(target, w[3]);
					return w[3] + " = " + Show(member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target));
				case "destroy/2":
				case "destroy/3":
					// Two words destroy the whole object. Three words destroy the named component,
					// or the object itself when the component given is GameObject.
					UnityEngine.Object.Destroy(w.Length == 2 ? Object(w[1]) : (UnityEngine.Object)Target(w[1], w[2]));
					return "destroyed " + string.Join(" ", w.Skip(1));
				case "wait/2":
					Engine.Advance(float.Parse(w[1], CultureInfo.InvariantCulture));
					return "time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ", scene " + Application.loadedLevelName;
				case "pref/2":
					return w[1] + " = " + Pref(w[1]);
				case "scene/1":
					return "scene " + Application.loadedLevelName;
				case "device/4":
					Screen.width = int.Parse(w[1], CultureInfo.InvariantCulture);
					Screen.height = int.Parse(w[2], CultureInfo.InvariantCulture);
					SystemInfo.graphicsMemorySize = int.Parse(w[3], CultureInfo.InvariantCulture);
					// The new screen and memory values are set before the scene starts again, so
					// its scripts see them when they start.
					Engine.Load(Application.loadedLevelName);
					return "scene " + Application.loadedLevelName + " started again on a " + w[1] + "x" + w[2] + " screen with " + w[3] + " MB";
				case "tilt/4":
					Vector3 angles = (Vector3)Parse(string.Join(",", w.Skip(1)), typeof(Vector3));
					Input.gyro.attitude = Quaternion.Euler(angles.x, angles.y, angles.z);
					return "gyro attitude " + angles;
				case "help/1":
					return Help;
			}
			if (w[0] == "call" && w.Length >= 4)
			{
				target = Target(w[1], w[2]);
				// The method is found by its name and its number of arguments. Each argument word
				// is then parsed to the type of its parameter, so words 4 and 5 fill a method's
				// two parameters.
				MethodInfo method = Engine.Method(target.GetType(), w[3], w.Length - 4)
					?? throw new ArgumentException("no method " + w[3] + " with " + (w.Length - 4) + " arguments on " + w[2]);
				object[] args = method.GetParameters().Select((p, i) => Parse(w[4 + i], p.ParameterType)).ToArray();
				object result = Engine.Invoke(target, w[3], args);
				// A null or Coroutine result adds nothing to the reply. Any other result is shown
				// after a colon.
				return "called " + w[3] + (result == null || result is Coroutine ? "" : ": " + Show(result));
			}
			return "unknown command: " + line + " (" + Help + ")";
		}
		catch (Exception e)
		{
			// Every failure, from an unknown name to a badly written number, becomes one error
			// line.
			return "error: " + e.Message;
		}
	}
}
