/// <summary>
/// Sorting layer names, unlike the GameObject layer numbers in GameObjectConstants.Layers.
/// </summary>
public static class Layers
{
    public const string UI = DemonRebellionStatic.UI_SORT_LAYER;
}
