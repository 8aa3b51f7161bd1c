/// <summary>
/// Summary of a save slot for display, without the full game state.
/// </summary>
public struct SaveInfo
{
    public int level;
    public Difficulty difficulty;
    public float completionPercent;
    public float playTime;

    public SaveInfo(int level_, Difficulty difficulty_, float completionPercent_, float playTime_)
    {
        this.level = level_;
        this.difficulty = difficulty_;
        this.completionPercent = completionPercent_;
        this.playTime = playTime_;
    }

    /// <summary>
    /// Writes level, difficulty as its enum number, completion and play time, separated by commas.
    /// Floats are written with the invariant culture, so their decimal separator is always a dot.
    /// </summary>
    public string GetSaveInfo()
    {
        return level.ToString() + "," + (int)difficulty + "," + completionPercent.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + playTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
