/// <summary>
/// Builds a full-screen dimming overlay: a sliced white-square sprite on the Dim sort layer, tinted
/// DIM_COLOR (black at about 56% alpha), sized 1920 by 1080 from its lower-left corner.
/// </summary>
public static class DemonRebellionUtility
{
    public static WSGSlicedSprite CreateDimSprite()
    {
        WSGSlicedSprite dim = WSGSpriteManager.CreateSlicedSprite();
        dim.gameObject.name = "DimmedSlicedSprite";
        dim.Init(DemonRebellionStatic.WHITESQUARE_SLICE_SPRITE,
            true, UnityEngine.Vector3.zero, DemonRebellionStatic.DIM_SORT_LAYER,
            0, DemonRebellionStatic.DIM_COLOR, 0);
        dim.SetDimensions(1920, 1080, tk2dBaseSprite.Anchor.LowerLeft);

        dim.SetBorder(1, 1, 1, 1, false);

        return dim;
    }
}
