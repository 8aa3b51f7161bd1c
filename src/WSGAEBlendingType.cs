/// <summary>
/// Two blending modes, implicitly numbered: ADD is 0 and NORMAL is 1.
/// </summary>
public enum WSGAEBlendingType
{
    ADD,
    NORMAL
}
