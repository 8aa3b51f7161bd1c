/// <summary>
/// Two source kinds, implicitly numbered: FileSource is 0, SolidSource is 1.
/// </summary>
public enum WSGAESourceType
{
    FileSource,
    SolidSource
}
