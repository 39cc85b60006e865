/*
 * Contract for handling a ViewEvent and its arguments, returning a bool.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public interface IViewListener
    {
        bool OnViewEvent(ViewEvent e, ViewEventArgs param);
    }
}
