// The engine's part: loads the boot scene, runs frames, delivers a user's taps and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Only queues the scene: Engine.Frame builds it at the end of a frame, so Run must follow before
/// anything is on the screen.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("StartHUD");
		Run(0.5f);
	}

	public static void Run(float seconds)
	{
		// The frame count is seconds times targetFrameRate, rounded up by the loop test: 0.5 s at
		// 30 frames per second is 15 frames, at 25 it is 13.
		for (int i = 0; i < seconds * Application.targetFrameRate; i++)
		{
			Engine.Frame();
		}
	}

	// Taps the visible object of that name, runs half a second and prints the screen.
	public static string Line(string name)
	{
		// Only objects whose whole chain of parents is active are searched, depth first with
		// parents before children, so of two visible objects with one name, such as Back, the
		// earlier in the tree wins.
		GameObject go = Visible().Select(v => v.go).FirstOrDefault(g => g.name == name);
		if (go is null)
		{
			Console.WriteLine($"Nothing called '{name}' is on the screen.");
		}
		else if (go.GetComponent<Toggle>() is Toggle toggle)
		{
			// Every sibling is set, so only the tapped toggle ends on; the isOn setter fires
			// onValueChanged only for those whose value changes.
			for (int i = 0; i < go.transform.parent.childCount; i++)
			{
				Toggle other = go.transform.parent.GetChild(i).GetComponent<Toggle>();
				other.isOn = other == toggle;
			}
		}
		else if (go.GetComponent<CardControl>() is CardControl card)
		{
			card.touchDown();
		}
		else
		{
			go.GetComponent<Button>()?.onClick.Invoke();
		}
		Run(0.5f);
		return Screen();
	}

	// Each visible object that shows something, and the cards of a board in rows.
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("----\n");
		foreach (var (go, depth) in Visible())
		{
			string indent = new string(' ', depth * 2);
			if (go.GetComponent<GridLayoutGroup>() != null)
			{
				// Cards are grouped into rows by the first letter of their names, the row letter
				// that Scenes gives them; each shows its sprite name padded to nine characters.
				foreach (var row in Children(go).GroupBy(c => c.name[0]))
				{
					screen.AppendLine(indent + string.Join(" ", row.Select(c => $"{c.name}:{c.GetComponent<Image>().sprite.name,-9}")));
				}
			}
			else if (go.transform.parent?.GetComponent<GridLayoutGroup>() == null)
			{
				string shown = (go.GetComponent<Text>()?.text ?? go.GetComponent<Image>()?.sprite?.name)?.Trim().Replace("\n", "\n  " + indent);
				Toggle toggle = go.GetComponent<Toggle>();
				string state = toggle is null ? "" : toggle.isOn ? " (on)" : " (off)";
				// A button with no text or sprite still prints, as [name].
				if (shown != null || state != "" || go.GetComponent<Button>() != null)
				{
					screen.AppendLine(indent + (shown == null ? $"[{go.name}]{state}" : $"{go.name}: {shown}"));
				}
			}
		}
		return screen.ToString();
	}

	static IEnumerable<GameObject> Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject);

	static IEnumerable<(GameObject go, int depth)> Visible() => Engine.roots.ToList().SelectMany(r => Visible(r, 0));

	static IEnumerable<(GameObject go, int depth)> Visible(GameObject go, int depth) => go.activeSelf
		? Children(go).SelectMany(c => Visible(c, depth + 1)).Prepend((go, depth))
		: Enumerable.Empty<(GameObject, int)>();
}
