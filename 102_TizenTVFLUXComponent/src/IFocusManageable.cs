namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Marks a component that moves the focus among its own items (lists, scrolling bases).
    /// </summary>
    public interface IFocusManageable
    {
    }
}
