using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine's part of the game: what each scene and each Resources prefab holds (in Unity this
/// lives in the scene and prefab files). The start and the tests register it the same way.
/// </summary>
public static class Scenes
{
	public static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

	public static void Register()
	{
		EngineHost.RegisterPrefab("Prefabs/DataManager", BuildDataManager);
		EngineHost.RegisterPrefab("Prefabs/WSAudioManager", BuildAudioManager);
		EngineHost.RegisterPrefab("Prefabs/VFX/Death_v004b", go => go.AddComponent<SkillVFX>());

		EngineHost.RegisterScene("title", () => {
			BuildGUICamera();
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/DataManager")).name = "DataManager";
			new GameObject("PlayerController").AddComponent<PlayerController>();
			new GameObject("_titleScreenManager").AddComponent<TitleScreenManager>();
		});
		EngineHost.RegisterScene("town", BuildEventScene);
		EngineHost.RegisterScene("world_map", BuildEventScene);
		EngineHost.RegisterScene("battle_map", BuildEventScene);
		EngineHost.RegisterScene("elf_floor", () => {
			BuildGUICamera();
			new GameObject("TowerController").AddComponent<TowerController>();
		});
	}

	static void BuildGUICamera()
	{
		GameObject cam = new GameObject("GUICamera", typeof(Camera), typeof(tk2dCamera));
		cam.tag = "GUICamera";
	}

	static void BuildEventScene()
	{
		BuildGUICamera();
		new GameObject("EventManager").AddComponent<EventManager>();
	}

	/// <summary>
	/// The prefab holds the eight data files, parsed once as the editor did when it saved the prefab.
	/// </summary>
	static void BuildDataManager(GameObject go)
	{
		DataManager dataManager = go.AddComponent<DataManager>();
		dataManager.classDataFile = LoadText("ClassData.txt");
		dataManager.skillDataFile = LoadText("SkillData.txt");
		dataManager.itemDataFile = LoadText("ItemData.txt");
		dataManager.convoDataFile = LoadText("ConvoData.txt");
		dataManager.portraitDataFile = LoadText("PortraitData.txt");
		dataManager.questDataFile = LoadText("QuestData.txt");
		dataManager.combatEntriesDataFile = LoadText("CombatEntriesData.txt");
		dataManager.gameTermsEntriesDataFile = LoadText("GameTermsData.txt");
		dataManager.ReloadAllData();
	}

	static TextAsset LoadText(string fileName)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(DataFolder, fileName)));
	}

	/// <summary>
	/// Missing art and sound are blank placeholders: one silent clip per sound name.
	/// </summary>
	static void BuildAudioManager(GameObject go)
	{
		WSAudioManager audioManager = go.AddComponent<WSAudioManager>();
		audioManager.bgmAudioClips = BlankClips(typeof(WSAudioManager.BgmAudioName));
		audioManager.sfxClips = BlankClips(typeof(WSAudioManager.SfxAudioName));
	}

	static AudioClip[] BlankClips(Type names)
	{
		Array values = Enum.GetValues(names);
		AudioClip[] clips = new AudioClip[(int)values.GetValue(values.Length - 1) + 1];
		foreach (object value in values)
		{
			clips[(int)value] = AudioClip.Create(value.ToString(), 1, 1, 44100, false);
		}
		return clips;
	}
}
