/// <summary>
/// Serializable record of one achievement that pairs an AchievementName id with a display name, a
/// description and an unlock flag. Nothing here links the id to the two strings or ever changes the
/// flag.
/// </summary>
[System.Serializable]
public class Achievement
{
	public enum AchievementName
	{
		ACH_TRUE_END, 
		ACH_A_NEW_BEGINNING, 
		ACH_TO_THE_NEXT_FLOOR, 
		ACH_LILY_WAIT_UP,
		ACH_ILL_SAVE_YOU_NIXI,
		ACH_ANOTHER_INCARNATE,
		ACH_I_WONT_LET_YOU_DOWN,
		ACH_DEFENDED_REBELLION,
		ACH_WELCOME_TO_PANDEMONIUM,
		ACH_BATTLE_OF_PANDEMONIUM,
		ACH_GOOD_FIGHT_WEREWOLF,
		ACH_GOOD_FIGHT_SNAKE_QUEEN,
		ACH_FAREWELL_TRAITOR,
		ACH_DANCING_WITH_THE_ELF_GUARDIAN,
		ACH_DANCING_WITH_THE_FIRE_GUARDIAN,
		ACH_DANCING_WITH_THE_DEMON_GOD,
		ACH_ULTIMATE_BEING,
		ACH_THE_TRUTH_UNVEILED,
		ACH_UNVISITED_FLOOR,
	};
	public AchievementName achievementNameEnumID;
    public string achievementName;
    public string achievementDescription;
    public bool isUnlocked;

    /// <summary>
    /// Leaves every field at its default: the id is ACH_TRUE_END (the first enum value, 0), both
    /// strings are null and isUnlocked is false.
    /// </summary>
    public Achievement()
    {
    }

    public Achievement(AchievementName achievementNameEnumID_, string achievementName_, string description_, bool isUnlocked_)
    {
        this.achievementNameEnumID = achievementNameEnumID_;
        this.achievementName = achievementName_;
        this.achievementDescription = description_;
        this.isUnlocked = isUnlocked_;
    }
}
