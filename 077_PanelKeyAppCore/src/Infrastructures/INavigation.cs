/*
 * Switches pages by name and opens or closes a timed toast.
 */
namespace PanelKeyApp.Core.Infrastructures
{
    public interface INavigation
    {
        void SwitchTo(string pageName);
        void OpenToast(string text, uint durationInSeconds);
        void CloseToast();
    }
}
