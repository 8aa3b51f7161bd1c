/// <summary>
/// GameObject layer numbers (gameObject.layer); Unity's built-in UI layer is 5.
/// </summary>
public static class GameObjectConstants
{
    public enum Layers
    {
        Default = 0,
        UI = DemonRebellionStatic.GAMEOBJECT_UI_LAYER
    }
}
