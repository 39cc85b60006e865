/*
 * Contract for receiving OnNotify calls that carry PageModelEventArgs.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public interface IModelObserver
    {
        void OnNotify(PageModelEventArgs args);
    }
}
