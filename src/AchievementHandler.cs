/*
 * Keeps the game's achievements as serializable local data and mirrors unlocks to Steam user stats
 * when the Steam client is running. Local state is the achievements list built by
 * GenerateAchievements. Steam state is the private m_Achievements array, which OnUserStatsReceived
 * fills after InitSteamStuff has requested stats and registered callbacks. UnlockAchievement and
 * SyncLocalAchievementWithSteam write to Steam only once steamStatsRetrieved is true, and then
 * only raise storeStatSuccess, so Update must be called regularly for StoreStats to run. Lookups
 * that miss call PatchAchievements, which rebuilds the list from the current defaults and keeps
 * earlier unlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using Steamworks;

public class AchievementHandler
{
	/// <summary>
	/// Set from the running app ID in InitSteamStuff; both stats callbacks compare against it and
	/// ignore results for any other game.
	/// </summary>
	[XmlIgnore]
	private CGameID m_GameID;
	/// <summary>
	/// The three Callback fields hold the registrations made in InitSteamStuff for as long as this
	/// handler lives.
	/// </summary>
	[XmlIgnore]
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	[XmlIgnore]
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;
	[XmlIgnore]
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	/// <summary>
	/// True means a StoreStats call is still pending; it is raised after SetAchievement calls and
	/// cleared by Update once StoreStats returns true.
	/// </summary>
	private bool storeStatSuccess;
	/// <summary>
	/// Public so it is serialized with the handler. Its order matches m_Achievements, and it stays
	/// null after the parameterless constructor until something assigns it.
	/// </summary>
	public List<Achievement> achievements;
	/// <summary>
	/// Guards InitSteamStuff so callbacks are registered once; it stays false while
	/// RequestCurrentStats fails, so later calls try again.
	/// </summary>
	[XmlIgnore]
	private bool hasSteamStuffInit;
	/// <summary>
	/// Set only by OnUserStatsReceived on an OK result, and gates every write to Steam.
	/// </summary>
	private bool steamStatsRetrieved;

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor; this one leaves achievements null,
	/// so the list must be assigned before any lookup or count.
	/// </summary>
	public AchievementHandler ()
	{
		InitSteamStuff ();
	}

	/// <summary>
	/// The bool is ignored; it only selects the overload that builds the default, all-locked list.
	/// </summary>
	public AchievementHandler (bool nothing)
	{
		achievements = GenerateAchievements ();
		InitSteamStuff ();
	}

	/// <summary>
	/// Builds a fresh, all-locked list of 19 entries. SyncLocalAchievementWithSteam pairs entries
	/// by index, so the order here must match m_Achievements, and a new achievement must be added
	/// to both.
	/// </summary>
	public List<Achievement> GenerateAchievements()
	{
		List<Achievement> tempAchievements = new List<Achievement> ();
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_TRUE_END, "True End", 
			"Unlocked all other Achievements", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_A_NEW_BEGINNING, "A New Beginning", 
			"Completed the Prologue", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR, "To the Next Floor", 
			"Advanced to the second floor", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_LILY_WAIT_UP, "Lily, Wait Up!", 
			"Formed a contract with Lily", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_ILL_SAVE_YOU_NIXI, "I'll Save You, Nixi!", 
			"Save Nixi", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_ANOTHER_INCARNATE, "Another Incarnate!?", 
			"Successfully escorted the new Incarnate", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_I_WONT_LET_YOU_DOWN, "I Won't Let You Down", 
			"Find the medicine and save the Rebellion Leader", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_DEFENDED_REBELLION, "Defended Rebellion", 
			"Successfully defended the Rebellions from the Pandemoniums", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_WELCOME_TO_PANDEMONIUM, "Welcome to Pandemonium", 
			"Successfully invaded Pandemonium", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_BATTLE_OF_PANDEMONIUM, "Battle of Pandemonium", 
			"Successfully conquered Pandemonium", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_GOOD_FIGHT_WEREWOLF, "Good Fight Werewolf", 
			"Defeat the Werewolf in Pandemonium", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_GOOD_FIGHT_SNAKE_QUEEN, "Good Fight Snake Queen", 
			"Defeat the Snake Queen in Pandemonium", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_FAREWELL_TRAITOR, "Farewell Traitor", 
			"Defeat the traitor in Pandemonium", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_DANCING_WITH_THE_ELF_GUARDIAN, "Dancing with the Elf Guardian", 
			"Defeat the Elf Guardian in the Tower of Incarnation", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_DANCING_WITH_THE_FIRE_GUARDIAN, "Dancing with the Fire Guardian", 
			"Defeat the Fire Guardian in the Tower of Incarnation", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_DANCING_WITH_THE_DEMON_GOD, "Dancing with the Demon God", 
			"Defeat the Demon God in the Tower of Incarnation", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_ULTIMATE_BEING, "Ultimate Being", 
			"Level 99 on 5 or more characters.", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_THE_TRUTH_UNVEILED, "The Truth Unveiled",
			"Beat the game and discovered the truth behind the Demon Civil War", false));
		tempAchievements.Add (new Achievement(Achievement.AchievementName.ACH_UNVISITED_FLOOR, "Unvisited Floor", 
			"Advanced to the eleventh floor", false));

		return tempAchievements;
	}

	/// <summary>
	/// Rebuilds achievements from the current defaults and copies each unlock across by matching
	/// name. Entries in the old list that are missing from the defaults are dropped.
	/// </summary>
	public void PatchAchievements()
	{
		List<Achievement> patchedAchievements = GenerateAchievements ();

		int achCount = NumberOfAchUnlocked ();
		int cnt = 0;

		for (int i = 0; i < patchedAchievements.Count; i++)
		{
			// Stops once every unlock from the old list has been copied. For example, with 3
			// unlocked old entries the outer loop ends right after the third match.
			if (cnt == achCount) {
				break;
			}

			for (int j = 0; j < achievements.Count; j++)
			{
				if (achievements [j].isUnlocked && patchedAchievements [i].achievementName.Equals (achievements [j].achievementName)) {
					patchedAchievements [i].isUnlocked = true;
					cnt++;
					break;
				}
			}

		}

		// Replaces the old list, so existing references to it no longer see later changes.
		achievements = new List<Achievement> (patchedAchievements);
	}

	/// <summary>
	/// Retries StoreStats every frame it is called until Steam accepts it.
	/// </summary>
	public void Update()
	{
		if (storeStatSuccess && SteamManager.Initialized) {
			// The result is inverted into the field: true clears the pending flag, false keeps it
			// set so the next Update tries again.
			bool storeStatSuccess = SteamUserStats.StoreStats ();
			this.storeStatSuccess = !storeStatSuccess;
		}		
	}

	/// <summary>
	/// Marks one achievement unlocked locally, derives True End, and pushes both to Steam when
	/// stats are loaded.
	/// </summary>
	public void UnlockAchievement(Achievement.AchievementName achName)
	{
		Achievement temp = GetAchievement(achName);
		// A name missing from a saved list means the list predates the defaults, so it is patched
		// and looked up again.
		if (temp == null) {
			PatchAchievements ();
			temp = GetAchievement (achName);
		}
		// An already unlocked achievement changes nothing and sends nothing to Steam.
		if (!temp.isUnlocked) {
			temp.isUnlocked = true;

			// All but one unlocked unlocks True End. With 19 entries, reaching 18 unlocked sets
			// ACH_TRUE_END, bringing the total to 19.
			if (NumberOfAchUnlocked () == achievements.Count - 1) {
				GetAchievement (Achievement.AchievementName.ACH_TRUE_END).isUnlocked = true;
			}

			if (SteamManager.Initialized)
			{
				// Stats arrive later through OnUserStatsReceived, so an unlock made before then is
				// recorded only locally; SyncLocalAchievementWithSteam can push it afterwards.
				InitSteamStuff();

				if (steamStatsRetrieved)
				{
					Achievement_t steamAch = GetSteamAchievement(achName);
					steamAch.m_bAchieved = true;
					// The Steam API name is the enum member's name from ToString, so enum names
					// must equal the achievement API names configured on Steam.
					SteamUserStats.SetAchievement(steamAch.m_eAchievementID.ToString());

					// Applies the same all-but-one rule to the Steam mirror, counted over
					// m_Achievements rather than the local list.
					if (NumberOfSteamAchUnlocked () == m_Achievements.Length - 1) {
						Achievement_t trueEnd = GetSteamAchievement(Achievement.AchievementName.ACH_TRUE_END);
						trueEnd.m_bAchieved = true;
						SteamUserStats.SetAchievement (trueEnd.m_eAchievementID.ToString ());
					}
						
					// Leaves the actual upload to Update.
					storeStatSuccess = true;
				}
			}
		}
	}

	/// <summary>
	/// Reads one unlock flag, patching the list first if the name is missing.
	/// </summary>
	public bool IsAchievementUnlocked(Achievement.AchievementName achievementName)
	{
		Achievement temp = GetAchievement (achievementName);
		if (temp == null) {
			PatchAchievements ();
			temp = GetAchievement (achievementName);
		}
		return temp.isUnlocked;
	}

	/// <summary>
	/// Linear search by achievementNameEnumID; returns null when absent, and callers respond by
	/// patching.
	/// </summary>
	public Achievement GetAchievement(Achievement.AchievementName achievementName)
	{
		for(int i = 0; i < achievements.Count; i++)
		{
			if (achievements [i].achievementNameEnumID == achievementName) {
				return achievements [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the array's own instance, so setting m_bAchieved on the result updates
	/// m_Achievements; returns null if absent.
	/// </summary>
	private Achievement_t GetSteamAchievement(Achievement.AchievementName achievementName)
	{
		for(int i = 0; i < m_Achievements.Length; i++)
		{
			if (m_Achievements [i].m_eAchievementID == achievementName) {
				return m_Achievements [i];
			}
		}

		return null;
	}

	public int NumberOfAchUnlocked()
	{
		int cnt = 0;

		foreach(Achievement achievement in achievements)
		{
			if (achievement.isUnlocked == true) {
				cnt++;
			}
		}

		return cnt;
	}

	/// <summary>
	/// Rounds up. For example, 1 of 19 unlocked gives 5.26, reported as 6; 19 of 19 gives 100. An
	/// empty list divides 0 by 0 and yields NaN.
	/// </summary>
	public float GetAchievementCompletionPercent()
	{
		return Mathf.Ceil((float)NumberOfAchUnlocked()/(float)achievements.Count * 100);
	}

	/// <summary>
	/// Requests the current user stats and, only if the request is accepted, records the game ID
	/// and registers the three stats callbacks.
	/// </summary>
	public void InitSteamStuff()
	{
		if (SteamManager.Initialized && !hasSteamStuffInit)
		{
			if (SteamUserStats.RequestCurrentStats())
			{
				m_GameID = new CGameID(SteamUtils.GetAppID());
				m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
				m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
				m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
				hasSteamStuffInit = true;
			}
		}
	}

	/// <summary>
	/// Pushes every local unlock that the Steam mirror lacks, then flags a store for Update.
	/// </summary>
	public void SyncLocalAchievementWithSteam()
	{
		if (SteamManager.Initialized)
		{
			InitSteamStuff();

			if (steamStatsRetrieved)
			{
				int counter = 0;

				foreach(Achievement localAch in achievements)
				{
					// Pairs local and Steam entries by position, which relies on both lists
					// sharing the order of GenerateAchievements.
					if (localAch.isUnlocked && !m_Achievements [counter].m_bAchieved) {
						m_Achievements [counter].m_bAchieved = true;
						SteamUserStats.SetAchievement (m_Achievements [counter].m_eAchievementID.ToString ());
					}
					counter++;
				}
				storeStatSuccess = true;
			}
		}
	}

	/// <summary>
	/// ResetAllStats(true) clears achievements as well as stats. Re-requesting stats lets
	/// OnUserStatsReceived reload m_Achievements, while the local list keeps its unlocks.
	/// </summary>
	public void DeleteStats()
	{
		SteamUserStats.ResetAllStats (true);
		SteamUserStats.RequestCurrentStats ();
	}

	/// <summary>
	/// Counts only what the mirror array holds, which is what was loaded from Steam or set by this
	/// class.
	/// </summary>
	public int NumberOfSteamAchUnlocked()
	{
		int cnt = 0;

		for (int i = 0; i < m_Achievements.Length; i++)
		{
			if (m_Achievements [i].m_bAchieved == true) {
				cnt++;
			}
		}

		return cnt;
	}

	/// <summary>
	/// This function is called when the Steam client receives stats data. We want to do some
	/// initialization when we get the stats data, so we know if the user has unlocked any of
	/// the achievements.
	/// </summary>
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if (!SteamManager.Initialized)
		{
			return;
		}

		// see if this callback was for us
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (pCallback.m_eResult == EResult.k_EResultOK)
			{
				steamStatsRetrieved = true;

				// load achievements
				foreach (Achievement_t ach in m_Achievements)
				{
					// The out argument writes Steam's unlock state straight into the entry's
					// field. The display name and description replace the constructor text only
					// when that read succeeds.
					bool bRet = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (bRet)
					{
						ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					}
				}

			}
		}
	}

	/// <summary>
	/// Called when the callback system for Steam has fired the OnUserStatsStored event. Setting the
	/// achievement can cause this event to occur as well, which is why it's okay that we call the
	/// OnUserStatsStored() function when we set the achievement on the server in the UnlockAchievement()
	/// function.
	/// </summary>
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// see if this callback was for us
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (pCallback.m_eResult == EResult.k_EResultInvalidParam)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				UserStatsReceived_t userReceived = new UserStatsReceived_t();
				userReceived.m_eResult = EResult.k_EResultOK;
				userReceived.m_nGameID = (ulong)m_GameID;
				// The built struct carries this game's ID and an OK result, so the checks in
				// OnUserStatsReceived pass and m_Achievements is re-read from Steam.
				OnUserStatsReceived(userReceived);
			}
		}
	}

	/// <summary>
	/// Called when the steam callback tells us we've got something
	/// </summary>
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
	}

	/// <summary>
	/// A class rather than a struct, so entries fetched from m_Achievements are shared references
	/// and changes to them persist in the array.
	/// </summary>
	private class Achievement_t
	{
		public Achievement.AchievementName m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
		/// </summary>
		/// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
		/// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
		/// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
		public Achievement_t(Achievement.AchievementName achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}

	/// <summary>
	/// Mirror of Steam's achievement state, in the same order as GenerateAchievements. It starts
	/// all locked until OnUserStatsReceived loads it.
	/// </summary>
	private Achievement_t[] m_Achievements = new Achievement_t[] {
		new Achievement_t(Achievement.AchievementName.ACH_TRUE_END, "True End", "Unlocked all other Achievements"),
		new Achievement_t(Achievement.AchievementName.ACH_A_NEW_BEGINNING, "A New Beginning", "Completed the Prologue"),
		new Achievement_t(Achievement.AchievementName.ACH_TO_THE_NEXT_FLOOR, "To the Next Floor", "Advanced to the second floor"),
		new Achievement_t(Achievement.AchievementName.ACH_LILY_WAIT_UP, "Lily, Wait Up!", "Formed a contract with Lily"),
		new Achievement_t(Achievement.AchievementName.ACH_ILL_SAVE_YOU_NIXI, "I'll Save You, Nixi!", "Save Nixi"),
		new Achievement_t(Achievement.AchievementName.ACH_ANOTHER_INCARNATE, "Another Incarnate!?", "Successfully escorted the new Incarnate"),
		new Achievement_t(Achievement.AchievementName.ACH_I_WONT_LET_YOU_DOWN, "I Won't Let You Down", "Find the medicine and save the Rebellion Leader"),
		new Achievement_t(Achievement.AchievementName.ACH_DEFENDED_REBELLION, "Defended Rebellion", "Successfully defended the Rebellions from the Pandemoniums"),
		new Achievement_t(Achievement.AchievementName.ACH_WELCOME_TO_PANDEMONIUM, "Welcome to Pandemonium", "Successfully invaded Pandemonium"),
		new Achievement_t(Achievement.AchievementName.ACH_BATTLE_OF_PANDEMONIUM, "Battle of Pandemonium", "Successfully conquered Pandemonium"),
		new Achievement_t(Achievement.AchievementName.ACH_GOOD_FIGHT_WEREWOLF, "Good Fight Werewolf", "Defeat the Werewolf in Pandemonium"),
		new Achievement_t(Achievement.AchievementName.ACH_GOOD_FIGHT_SNAKE_QUEEN, "Good Fight Snake Queen", "Defeat the Snake Queen in Pandemonium"),
		new Achievement_t(Achievement.AchievementName.ACH_FAREWELL_TRAITOR, "Farewell Traitor", "Defeat the traitor in Pandemonium"),
		new Achievement_t(Achievement.AchievementName.ACH_DANCING_WITH_THE_ELF_GUARDIAN, "Dancing with the Elf Guardian", "Defeat the Elf Guardian in the Tower of Incarnation"),
		new Achievement_t(Achievement.AchievementName.ACH_DANCING_WITH_THE_FIRE_GUARDIAN, "Dancing with the Fire Guardian", "Defeat the Fire Guardian in the Tower of Incarnation"),
		new Achievement_t(Achievement.AchievementName.ACH_DANCING_WITH_THE_DEMON_GOD, "Dancing with the Demon God", "Defeat the Demon God in the Tower of Incarnation"),
		new Achievement_t(Achievement.AchievementName.ACH_ULTIMATE_BEING, "Ultimate Being", "Level 99 on 5 or more characters."),
		new Achievement_t(Achievement.AchievementName.ACH_THE_TRUTH_UNVEILED, "The Truth Unveiled", "Beat the game and discovered the truth behind the Demon Civil War"),
		new Achievement_t(Achievement.AchievementName.ACH_UNVISITED_FLOOR, "Unvisited Floor", "Advanced to the eleventh floor")
	};
}
