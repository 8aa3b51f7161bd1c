/// <summary>
/// Two layer kinds, implicitly numbered: FOOTAGE is 0, COMPOSITION is 1.
/// </summary>
public enum WSGAELayerType
{
    FOOTAGE,
    COMPOSITION
}
