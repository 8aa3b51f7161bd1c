using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start. Loads the title scene, then reads one key name a line from standard input (a KeyCode
/// name such as Return, Z, X, Escape, UpArrow; "RightArrow*90" holds the key for 90 frames; "wait 60"
/// runs 60 frames), presses it, runs frames until the screen settles and prints the screen. End of
/// input quits the game.
/// </summary>
public static class Program
{
	const int SETTLE_FRAMES = 20;
	const int MAX_FRAMES = 900;

	public static void Main(string[] args)
	{
		EngineHost.LogWriter = Console.Error;
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("title");
		Console.WriteLine(Settle());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			if (!Feed(line))
			{
				Console.WriteLine("? unknown key: " + line);
				continue;
			}
			Console.WriteLine("> " + line);
			Console.WriteLine(Settle());
		}
		EngineHost.Quit();
	}

	/// <summary>
	/// Feeds one typed line to the engine's input; false when the key name is unknown.
	/// </summary>
	public static bool Feed(string line)
	{
		string[] parts = line.Split(new char[] { '*', ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int frames = parts.Length > 1 && int.TryParse(parts[1], out frames) ? frames : 1;
		if (parts[0] == "wait")
		{
			EngineHost.RunFrames(frames);
			return true;
		}
		KeyCode key;
		if (!Enum.TryParse(parts[0], true, out key))
		{
			return false;
		}
		if (frames > 1)
		{
			EngineHost.HoldKey(key, frames);
			EngineHost.RunFrames(frames);
		}
		else
		{
			EngineHost.PressKey(key);
		}
		return true;
	}

	/// <summary>
	/// Runs frames until no tween moves and the screen has not changed for a while, and returns it.
	/// </summary>
	public static string Settle()
	{
		string screen = PrintScreen();
		int same = 0;
		for (int i = 0; i < MAX_FRAMES && same < SETTLE_FRAMES; i++)
		{
			EngineHost.RunFrame();
			string next = PrintScreen();
			same = next == screen && DG.Tweening.DOTween.TotalPlayingTweens() == 0 ? same + 1 : 0;
			screen = next;
		}
		return screen;
	}

	/// <summary>
	/// The current menu, its highlighted index and every visible text, top to bottom.
	/// </summary>
	public static string PrintScreen()
	{
		string header = "[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]";
		Menu menu = CurrentMenu();
		if (menu != null)
		{
			header += " " + menu.GetType().Name + " index " + menu.MenuIndex;
		}
		IEnumerable<string> texts = VisibleTexts()
			.OrderByDescending(t => Math.Round(t.transform.position.y, 1))
			.ThenBy(t => t.transform.position.x)
			.Select(t => "  " + WSGUtility.RemoveInlineInitial(t.text).Replace("\n", " / "));
		return header + Environment.NewLine + string.Join(Environment.NewLine, texts);
	}

	public static Menu CurrentMenu()
	{
		GameObject controller = GameObject.Find("MenuController");
		Menu menu = controller == null ? null : controller.GetComponent<MenuController>().CurrentMenu;
		if (menu == null || !menu.gameObject.activeInHierarchy)
		{
			GameObject title = GameObject.Find("_titleScreenManager");
			menu = title == null ? null : title.GetComponent<TitleScreenManager>().popupMenu;
		}
		if (menu == null || !menu.gameObject.activeInHierarchy)
		{
			GameObject titleMenu = GameObject.Find("Title Menu");
			menu = titleMenu == null ? null : titleMenu.GetComponent<Menu>();
		}
		return menu != null && menu.gameObject.activeInHierarchy ? menu : null;
	}

	public static IEnumerable<tk2dTextMesh> VisibleTexts()
	{
		foreach (GameObject go in EngineHost.GameObjects)
		{
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			Renderer renderer = go.GetComponent<Renderer>();
			if (text != null && go.activeInHierarchy && (renderer == null || renderer.enabled) && !string.IsNullOrEmpty(text.text))
			{
				yield return text;
			}
		}
	}
}
