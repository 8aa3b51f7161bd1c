using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does (the same scene set-up, the title scene, frames) with its own
/// save folder, and feeds typed keys to it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "demon-rebellion-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
		EngineHost.Reset();
		EngineHost.LogWriter = TextWriter.Null;
		Scenes.Register();
		SceneManager.LoadScene("title");
		Program.Settle();
	}

	/// <summary>
	/// Types each line as the start reads it and returns the screen after the last.
	/// </summary>
	protected string Keys(params string[] lines)
	{
		string screen = null;
		foreach (string line in lines)
		{
			Assert.True(Program.Feed(line), line);
			screen = Program.Settle();
		}
		return screen;
	}

	protected static PlayerData Data { get { return PlayerController.Instance.playerData; } }

	protected static Menu CurrentMenu { get { return Program.CurrentMenu(); } }

	/// <summary>
	/// Title → New Game → a difficulty, through the title's own menus, until the prologue hands over
	/// to the town menu.
	/// </summary>
	protected void NewGame()
	{
		Keys("Return", "Return");
		ToTownMenu();
	}

	/// <summary>
	/// Confirms through the chats (a story chat plays on each arrival at the plaza) until the town
	/// menu opens.
	/// </summary>
	protected void ToTownMenu()
	{
		for (int i = 0; i < 60 && !(CurrentMenu is TownMenu); i++)
		{
			Keys("Z");
		}
		Assert.IsType<TownMenu>(CurrentMenu);
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Exceptions);
		EngineHost.Reset();
		if (Directory.Exists(SaveFolder))
		{
			Directory.Delete(SaveFolder, true);
		}
	}
}
