/*
 * Contract for receiving OnNotify calls that carry PageViewModelEventArgs.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public interface IViewModelObserver
    {
        void OnNotify(PageViewModelEventArgs args);
    }
}
