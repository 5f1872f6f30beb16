// Example host: plays Unity's part for the scene of Scene.cs. Typed lines on standard input become the player's
// touch controls, UI button presses, calls from the game's other code and frames; it prints what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using ZENVOVIK;

namespace Example
{
	public class Host
	{
		/// <summary>
		/// Help text, printed once at startup and again for any line that matches no command.
		/// </summary>
		private const string COMMANDS = "commands: axis NAME VALUE | press NAME | release NAME | frames N | " +
			"call OBJECT METHOD [ARGS] | set OBJECT MEMBER VALUE | pref KEY VALUE | show";

		/// <summary>
		/// The whole scene is built as soon as a Host is constructed, so every command works on
		/// that one scene.
		/// </summary>
		public readonly Scene scene = Scene.Build();

		public static void Main()
		{
			var host = new Host();
			Console.WriteLine("ZENVOVIK example host. " + COMMANDS);
			string line;
			// The loop runs until standard input ends, when ReadLine returns null.
			while ((line = Console.ReadLine()) != null)
			{
				// Any exception from a command is printed as "error: " plus its message, and the
				// loop goes on. A missing argument (for example "axis X" with no value) or an
				// unknown name therefore ends only that line, not the host.
				try
				{
					host.Run(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e.Message);
				}
			}
		}

		public void Run(string line)
		{
			// The line is split into at most three words, so the third keeps the rest of the line.
			// For example "call player Hit 1,0,2 5" gives "call", "player" and "Hit 1,0,2 5".
			string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			// A line of one word goes to default. So "show" works on its own, and a command typed
			// without its argument prints the help text.
			switch (words.Length > 1 ? command : "")
			{
				case "axis":
					// The invariant culture makes "0.5" parse the same whatever the machine's
					// locale.
					CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
					break;

				case "press":
					CrossPlatformInputManager.SetButtonDown(words[1]);
					break;

				case "release":
					CrossPlatformInputManager.SetButtonUp(words[1]);
					break;

				case "frames":
					// "frames 3" steps the engine loop three times. Zero or a negative count steps
					// none.
					for (int i = int.Parse(words[1]); i > 0; i--)
					{
						EngineLoop.Step();
					}
					break;

				case "call":
				case "set":
					// args[0] is the member name and any further words are its arguments.
					string[] args = words.Length > 2 ? words[2].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
					// A pedestrian's name is looked up first. Any other word is taken as a type
					// name in the ZENVOVIK namespace, with a null target, so only static members
					// can be reached that way. GetType with true throws if there is no such type.
					object target = scene.pedestrians.GetValueOrDefault(words[1]);
					Type type = target?.GetType() ?? typeof(Pedestrian).Assembly.GetType("ZENVOVIK." + words[1], true);
					if (command == "call")
					{
						// This takes the first public method with that name and that number of
						// parameters, so of two overloads with the same count only the first found
						// is used.
						MethodInfo method = type.GetMethods().First(m => m.Name == args[0] && m.GetParameters().Length == args.Length - 1);
						object[] values = method.GetParameters().Select((p, i) => Parse(args[i + 1], p.ParameterType)).ToArray();
						// A void method returns null and prints "done".
						Console.WriteLine(words[1] + "." + args[0] + " -> " + (method.Invoke(target, values) ?? "done"));
					}
					else
					{
						// This takes the first member with that name. Anything that is not a
						// property is cast as a field.
						MemberInfo member = type.GetMember(args[0]).First();
						if (member is PropertyInfo property)
						{
							property.SetValue(target, Parse(args[1], property.PropertyType));
						}
						else
						{
							((FieldInfo)member).SetValue(target, Parse(args[1], ((FieldInfo)member).FieldType));
						}
					}
					break;

				case "pref":
					// The value is stored as an int if it parses as one, else as a float, else as
					// a string. So "3" stores an int and "3.5" stores a float.
					if (int.TryParse(words[2], out int number))
					{
						PlayerPrefs.SetInt(words[1], number);
					}
					else if (float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
					{
						PlayerPrefs.SetFloat(words[1], real);
					}
					else
					{
						PlayerPrefs.SetString(words[1], words[2]);
					}
					break;

				default:
					if (command == "show")
					{
						Show();
					}
					else
					{
						Console.WriteLine(COMMANDS);
					}
					break;
			}
		}

		//vectors are typed x,y,z
		private static object Parse(string text, Type type)
		{
			// A Vector3 is typed "x,y,z", for example "1,0,2". Enums are parsed by member name,
			// and anything else through Convert.ChangeType with the invariant culture.
			if (type == typeof(Vector3))
			{
				float[] v = text.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private void Show()
		{
			foreach (Pedestrian p in scene.pedestrians.Values)
			{
				// The heading is Atan2(x, z) in degrees: 0 faces +z and 90 faces +x. A forward
				// vector of (1,0,0) prints 90.
				Vector3 f = p.transform.forward;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
					"{0}: at {1} facing {2:F0} | {3} {4} {5} | {6} | life {7:F1}{8}{9}",
					p.name, p.transform.position, Math.Atan2(f.x, f.z) * 180 / Math.PI, p.pedState, p.weaponState, p.AIState,
					p.actualAnimationName, p.life, p.alive ? "" : " dead", p.gameObject.activeInHierarchy ? "" : " (hidden)"));
			}
			Console.WriteLine("screens: " + Shown("Canvas") + " | buttons: " + Shown("InteractionButtons") + " | sub buttons: " +
				Shown("SubInteractionButtons") + " | gun image: " + WeaponManager.WEAPON_MANAGER.gunImage.sprite.name);
			// Keys that were never set read as 0.
			Console.WriteLine("cash " + PlayerPrefs.GetInt("Cash") + " | Kill " + PlayerPrefs.GetInt("Kill") + " | EnteredRoofTop " +
				PlayerPrefs.GetInt("EnteredRoofTop") + " | EnteredDanceBar " + PlayerPrefs.GetInt("EnteredDanceBar") +
				" | killed since restart " + PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART);
		}

		//the active UI children of that object
		private string Shown(string parent)
		{
			// Transform enumerates only the direct children, so deeper objects are not listed.
			// Inactive children and children not tagged "UI" are skipped.
			return string.Join(", ", scene.objects[parent].transform.Cast<Transform>()
				.Where(t => t.gameObject.activeSelf && t.CompareTag("UI")).Select(t => t.name));
		}
	}
}
