/*
 * Turns one typed command line at a time into engine calls or UI actions. Start hands the scene
 * list and builder to Engine and loads index 0. Execute picks a branch by the first word and reads
 * the rest as arguments. Object arguments are resolved through Named, which reports a missing
 * name. Click and Hold then act on the controls that Scenes wired, and Show prints the active
 * hierarchy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a run: starts at build index 0 and turns the player's typed commands into
/// taps, held buttons, keys, swipes, contacts and simulated time. Simulated time stands still
/// between commands.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Engine.scenes = Scenes.names;
		Engine.build = Scenes.Build;
		Engine.Load(0);
	}

	public static void Execute(string line, TextWriter output)
	{
		// Runs of spaces count as one, so "click   Play" reads like "click Play"; a blank line
		// gives no words and does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		try
		{
			switch (words[0])
			{
				case "wait":
					// The invariant culture makes "0.5" parse the same everywhere. An absent
					// argument throws IndexOutOfRangeException, and a bad number throws
					// FormatException; both are caught at the end.
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "click":
					// Named prints the message for a missing name, and Click then returns quietly
					// on null, so only one line is printed.
					Click(Named(words[1], output), words[1], output);
					break;
				case "down":
				case "up":
					// "down" selects slot 0 of the pair stored in Scenes.holds, and "up" selects
					// slot 1.
					Hold(Named(words[1], output), words[0] == "down", words[1], output);
					break;
				case "key":
				case "keyup":
					KeyCode key;
					// The name must match a KeyCode member as spelled, such as "Space" or
					// "UpArrow".
					if (!Enum.TryParse(words[1], out key))
					{
						output.WriteLine("no key " + words[1]);
					}
					else if (words[0] == "key")
					{
						Engine.Press(key);
					}
					else
					{
						Engine.Release(key);
					}
					break;
				case "swipe":
					Engine.Swipe(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "touch":
				case "leave":
					// Both names are looked up before the check, so each missing one prints its
					// own line.
					GameObject a = Named(words[1], output);
					GameObject b = Named(words[2], output);
					if (a != null && b != null)
					{
						if (words[0] == "touch")
						{
							Engine.Touch(a, b);
						}
						else
						{
							Engine.Leave(a, b);
						}
					}
					break;
				case "show":
					if (words.Length > 1)
					{
						GameObject shown = Named(words[1], output);
						if (shown != null)
						{
							Show(shown, 0, output);
						}
					}
					else
					{
						// With no name given, each active root is printed. An inactive root and
						// its whole subtree are left out.
						foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf))
						{
							Show(root, 0, output);
						}
					}
					break;
				case "prefs":
					foreach (var pref in Engine.Prefs)
					{
						output.WriteLine(pref.Key + " = " + pref.Value);
					}
					break;
				default:
					output.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			// A command lacked words[1] or words[2].
			output.WriteLine("missing a value: " + line);
		}
		catch (FormatException)
		{
			output.WriteLine("not a number: " + line);
		}
	}

	static GameObject Named(string name, TextWriter output)
	{
		// Gives null when nothing matches, and the caller decides what to skip.
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			output.WriteLine("nothing named " + name);
		}
		return found;
	}

	static void Click(GameObject target, string name, TextWriter output)
	{
		if (target == null)
		{
			return;
		}
		// An interactable Toggle changes isOn, and any other control has its onClick listeners
		// invoked.
		Selectable control = target.GetComponent<Selectable>();
		if (control == null)
		{
			output.WriteLine(name + " is not a button");
		}
		else if (!control.interactable)
		{
			output.WriteLine(name + " is not interactable");
		}
		else if (control is Toggle toggle)
		{
			// A grouped toggle is only ever set on, as a radio button, so clicking the one already
			// on leaves it on. A loose toggle flips.
			toggle.isOn = toggle.group != null || !toggle.isOn;
		}
		else
		{
			((Button)control).onClick.Invoke();
		}
	}

	static void Hold(GameObject target, bool down, string name, TextWriter output)
	{
		UnityAction[] calls;
		if (target == null)
		{
			return;
		}
		// Only buttons that Scenes.Hold registered for the current scene are found here.
		if (!Scenes.holds.TryGetValue(target, out calls))
		{
			output.WriteLine(name + " is not a hold button");
			return;
		}
		calls[down ? 0 : 1]();
	}

	/// <summary>One line per active object, with what a player would see of it.</summary>
	static void Show(GameObject go, int depth, TextWriter output)
	{
		// Two spaces of indent per level of depth.
		StringBuilder line = new StringBuilder(new string(' ', 2 * depth)).Append(go.name);
		// Each component adds at most one annotation, from the first branch it matches. A disabled
		// Toggle is also a Selectable, so it prints " [ ]" and not " disabled".
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text text)
			{
				line.Append(" \"").Append(text.text).Append('"');
			}
			else if (c is Image image)
			{
				// A disabled image adds " hidden". A partial fill prints with two decimals, for
				// example 0.5 gives " fill=0.50".
				line.Append(image.enabled ? "" : " hidden").Append(image.fillAmount == 1 ? "" : " fill=" + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
				line.Append(image.sprite == null ? "" : " sprite=" + image.sprite.name);
			}
			else if (c is Toggle toggle)
			{
				line.Append(toggle.isOn ? " [x]" : " [ ]");
			}
			else if (c is Selectable control && !control.interactable)
			{
				line.Append(" disabled");
			}
			else if (c is Renderer renderer && renderer.material != null)
			{
				line.Append(" material=").Append(renderer.material.name);
			}
			else if (c is AudioSource audio && audio.clip != null)
			{
				line.Append(" audio=").Append(audio.clip.name).Append(audio.volume == 1 ? "" : " volume=" + audio.volume.ToString("F2", CultureInfo.InvariantCulture)).Append(audio.isPlaying ? " playing" : " stopped").Append(audio.mute ? " muted" : "");
			}
			else if (c is Animator animator && animator.lastTrigger != null)
			{
				line.Append(" anim=").Append(animator.lastTrigger);
			}
			else if (c is RectTransform rect && (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0))
			{
				line.Append(" at=").Append(rect.anchoredPosition);
			}
		}
		// The test uses the local position but prints the world position. A child at its parent's
		// origin prints no pos, even when the parent at (10,0,0) has moved.
		if (go.transform.localPosition.magnitude > 0)
		{
			line.Append(" pos=").Append(go.transform.position);
		}
		// w is 1 only for the identity rotation, so any turn prints the Euler angles.
		if (go.transform.rotation.w != 1)
		{
			line.Append(" rot=").Append(go.transform.eulerAngles);
		}
		output.WriteLine(line);
		// Recurses one level deeper, only into children that are active themselves.
		for (int i = 0; i < go.transform.childCount; i++)
		{
			if (go.transform.GetChild(i).gameObject.activeSelf)
			{
				Show(go.transform.GetChild(i).gameObject, depth + 1, output);
			}
		}
	}
}
