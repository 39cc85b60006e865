/*
 * Declares the plugin-allocating delegate and a factory contract that fills a VIVVersionManager.
 */
namespace Tizen.TV.Service.VIV
{
    public delegate ViewPlugin DelegateFork(ViewPlugin parent, string instanceId);

    public interface IVIVFactory
    {
        bool GetVIV(ref VIVVersionManager vvm);
    }
}
