/// <summary>
/// Rows of the escape-from-battle popup, in the order its buttons are built.
/// </summary>
public static class EscapeOptions
{
    public enum Options
    {
        NO,
        YES
    }
}
