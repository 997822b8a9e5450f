// The run: loads MainMenuScene and carries out typed commands (touches, keys, waits, moves, show) in frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Session
	{
		readonly bool editor;
		/// <summary>
		/// The fingers that are currently down, in the order they were pressed; drag moves the last
		/// one.
		/// </summary>
		readonly List<int> held = new List<int>();
		/// <summary>
		/// The last point given to each finger, used by release; entries are never removed.
		/// </summary>
		readonly Dictionary<int, Vector2> fingerAt = new Dictionary<int, Vector2>();
		/// <summary>
		/// Finger ids only increase, so no two touches in a run share an id.
		/// </summary>
		int nextFinger;

		/// <summary>With editor, the platform is the Windows editor and touches also feed the mouse.</summary>
		public Session(bool editor = false)
		{
			this.editor = editor;
			// The engine is reset before scenes are registered and the first scene is loaded, so a
			// new Session starts from an empty state.
			EngineHost.Reset();
			EngineHost.Platform = editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
			Scenes.Register();
			Application.LoadLevel("MainMenuScene");
		}

		/// <summary>Runs one command; false when the run has ended (quit, or the game quit).</summary>
		public bool Execute(string line)
		{
			// A null separator splits on any whitespace; an empty line runs nothing and only
			// reports whether the game has quit.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return !EngineHost.QuitRequested;
			// Everything after the command word, spaces kept, so an object name such as "Main
			// Camera" survives for tap and press.
			string rest = line.Trim().Substring(words[0].Length).Trim();
			float[] numbers;
			switch (words[0])
			{
				case "quit":
					return false;
				case "tap":
					Tap(rest);
					break;
				case "press":
					// Two numbers mean screen coordinates; otherwise the rest is taken as an
					// object name, without a "bad number" message. So "press PlayButton" presses
					// that object.
					if (words.Length == 3 && Numbers(words, 1, 2, out numbers, false))
						Press(new Vector2(numbers[0], numbers[1]));
					else
					{
						Vector2? point = ScreenPoint(rest);
						if (point.HasValue)
							Press(point.Value);
					}
					break;
				case "drag":
					if (words.Length != 3)
						Say("usage: drag X Y");
					else if (Numbers(words, 1, 2, out numbers, true))
						Drag(new Vector2(numbers[0], numbers[1]));
					break;
				case "release":
					Release();
					break;
				case "key":
				case "keydown":
				case "keyup":
					Key(words);
					break;
				case "wait":
					if (words.Length != 2)
						Say("usage: wait SECONDS");
					else if (Numbers(words, 1, 1, out numbers, true))
					{
						// A negative time is reported, and the loop below then runs no frames.
						if (numbers[0] < 0)
							Say("bad number: " + words[1]);
						// Frames = seconds / FrameTime, rounded away from zero: with 0.02 s
						// frames, "wait 0.05" gives 2.5 and so runs 3 frames.
						for (int i = (int)Math.Round(numbers[0] / EngineHost.FrameTime, MidpointRounding.AwayFromZero); i > 0; i--)
							Frame();
					}
					break;
				case "move":
				case "velocity":
					Place(words);
					break;
				case "show":
					Show();
					break;
				default:
					Say("unknown command: " + words[0]);
					break;
			}
			return !EngineHost.QuitRequested;
		}

		void Frame()
		{
			// Once the game has asked to quit, the remaining frames of a wait are skipped.
			if (!EngineHost.QuitRequested)
				EngineHost.Step();
		}

		static void Say(string text)
		{
			Console.WriteLine(text);
		}

		/// <summary>Parses words[first..] (count of them) as numbers; says so when one is bad.</summary>
		static bool Numbers(string[] words, int first, int count, out float[] numbers, bool complain)
		{
			numbers = new float[count];
			for (int i = 0; i < count; i++)
				if (!float.TryParse(words[first + i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
				{
					if (complain)
						Say("bad number: " + words[first + i]);
					return false;
				}
			return true;
		}

		static GameObject Find(string name)
		{
			// An empty name gives null without a search. GameObject.Find sees only active objects,
			// so children of a hidden dialog are reported as not found.
			GameObject g = name.Length == 0 ? null : GameObject.Find(name);
			if (!g)
				Say("not found: " + name);
			return g;
		}

		/// <summary>The object's screen point through HudCamera, or null (said) when it is missing or off screen.</summary>
		static Vector2? ScreenPoint(string name)
		{
			GameObject g = Find(name);
			GameObject hud = g ? GameObject.Find("HudCamera") : null;
			if (!g || !hud)
				return null;
			Vector3 p = hud.GetComponent<Camera>().WorldToScreenPoint(g.transform.position);
			// Edges count as on screen. For example, the main menu's buttons at x 7 are refused
			// until they move into view.
			if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height)
			{
				Say(name + " is off screen at " + Format(p.x) + " " + Format(p.y));
				return null;
			}
			return new Vector2(p.x, p.y);
		}

		void Tap(string name)
		{
			Vector2? point = ScreenPoint(name);
			if (!point.HasValue)
				return;
			// A tap uses a fresh finger that never enters held: Began in one frame, Ended in the
			// next.
			int finger = nextFinger++;
			Touch(finger, TouchPhase.Began, point.Value, true, false);
			Frame();
			Touch(finger, TouchPhase.Ended, point.Value, false, true);
			Frame();
		}

		void Press(Vector2 point)
		{
			int finger = nextFinger++;
			held.Add(finger);
			Touch(finger, TouchPhase.Began, point, true, false);
			Frame();
		}

		void Drag(Vector2 point)
		{
			if (held.Count == 0)
			{
				Say("no finger is held");
				return;
			}
			// Only the most recently pressed finger moves, and without mouse down or up.
			Touch(held[held.Count - 1], TouchPhase.Moved, point, false, false);
			Frame();
		}

		void Release()
		{
			// All held fingers end at their last points in one shared frame.
			foreach (int finger in held)
				Touch(finger, TouchPhase.Ended, fingerAt[finger], false, true);
			held.Clear();
			Frame();
		}

		void Touch(int finger, TouchPhase phase, Vector2 point, bool down, bool up)
		{
			fingerAt[finger] = point;
			EngineHost.FeedTouch(finger, phase, point);
			if (editor)
				EngineHost.FeedMouse(point, down, up);
		}

		void Key(string[] words)
		{
			KeyCode key;
			if (words.Length != 2)
				Say("usage: " + words[0] + " K");
			else if (!Enum.TryParse(words[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
				Say("unknown key: " + words[1]);
			else
			{
				// "key" presses and releases in two frames; "keydown" and "keyup" each do one half
				// in a single frame.
				if (words[0] != "keyup")
				{
					EngineHost.FeedKey(key, true);
					Frame();
				}
				if (words[0] != "keydown")
				{
					EngineHost.FeedKey(key, false);
					Frame();
				}
			}
		}

		/// <summary>move / velocity NAME X Y Z: the name may hold spaces ("Main Camera").</summary>
		static void Place(string[] words)
		{
			float[] v;
			if (words.Length < 5)
			{
				Say("usage: " + words[0] + " NAME X Y Z");
				return;
			}
			// The last three words are the vector; every word between them and the command is the
			// name.
			if (!Numbers(words, words.Length - 3, 3, out v, true))
				return;
			// The name words are rejoined with single spaces, so "move Main   Camera 0 1 -10"
			// finds "Main Camera".
			GameObject g = Find(string.Join(" ", words, 1, words.Length - 4));
			if (!g)
				return;
			if (words[0] == "move")
				g.transform.position = new Vector3(v[0], v[1], v[2]);
			else if (g.GetComponent<Rigidbody>())
				g.GetComponent<Rigidbody>().velocity = new Vector3(v[0], v[1], v[2]);
			else
				Say(g.name + " has no Rigidbody");
		}

		static void Show()
		{
			Say("scene " + Application.loadedLevelName);
			// Unity returns only active objects here, so hidden dialogs and their buttons are not
			// listed.
			foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
			{
				StringBuilder s = new StringBuilder(Path(g.transform) + " " + Format(g.transform.position));
				TextMesh mesh = g.GetComponent<TextMesh>();
				GUIText guiText = g.GetComponent<GUIText>();
				if (mesh || guiText)
					s.Append(" text \"" + ((mesh ? mesh.text : guiText.text) ?? "").Replace("\n", "\\n") + "\"");
				SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
				if (sprite && sprite.sprite)
					s.Append(" sprite " + sprite.sprite.name);
				string scale = Format(g.transform.localScale);
				// The scale is printed only when it differs from (1, 1, 1) after rounding to two
				// decimals.
				if (scale != "(1.00, 1.00, 1.00)")
					s.Append(" scale " + scale);
				AudioSource audio = g.GetComponent<AudioSource>();
				if (audio)
					s.Append(audio.isPlaying ? " audio playing" : " audio stopped");
				Renderer renderer = g.GetComponent<Renderer>();
				if (renderer && renderer.material)
					s.Append(" material " + renderer.material.name);
				WheelCollider wheel = g.GetComponent<WheelCollider>();
				if (wheel)
					s.Append(" motor " + Format(wheel.motorTorque) + " brake " + Format(wheel.brakeTorque) + " steer " + Format(wheel.steerAngle)
						+ " stiffness " + Format(wheel.forwardFriction.stiffness) + "/" + Format(wheel.sidewaysFriction.stiffness));
				Animation animation = g.GetComponent<Animation>();
				if (animation && animation.isPlaying)
					s.Append(" animation playing");
				Say(s.ToString());
			}
			Say("PlayerPrefs:" + string.Concat(EngineHost.PlayerPrefsValues.Select(p => " " + p.Key + "=" + p.Value)));
		}

		static string Path(Transform t)
		{
			// Builds the path from the root down, for example "ExitDialoge/YesButton".
			return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
		}

		static string Format(float f)
		{
			// At most two decimals, with no trailing zeros: 2 gives "2" and 1.456 gives "1.46".
			return f.ToString("0.##", CultureInfo.InvariantCulture);
		}

		static string Format(Vector3 v)
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
		}
	}
}
