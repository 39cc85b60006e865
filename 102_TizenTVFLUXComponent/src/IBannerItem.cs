namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A banner item that holds a button; the banner makes that button unfocusable so focus stays
    /// on the item.
    /// </summary>
    public interface IBannerItem
    {
        ButtonBase GetButton();
    }
}
