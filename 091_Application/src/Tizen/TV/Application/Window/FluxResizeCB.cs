namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// Called with the virtual screen's new size (VirtualScreenLinker.SetVirtualScreenFluxResizeCallback).
    /// </summary>
    public delegate void FluxResizeCB(int width, int height, bool followRatio);
}
