/*
 * Describes a factory that builds or refreshes views from JSON for the UI types it lists, reports
 * focused and unfocused sizes, and takes focus and click notifications.
 */
using System.Drawing;

namespace Tizen.TV.Service.CoBA2.BPI.Library
{
    public interface IViewFactory<ViewType> where ViewType : class
    {
        string[] GetSupportedUiTypes();
        bool CanCreateView(string json);
        ViewType CreateOrUpdateView(string json, ViewType oldView);
        Size? GetUnfocusedSize(string json);
        Size? GetFocusedSize(string json);
        void OnFocused(ViewType view);
        void OnUnfocused(ViewType view);
        void OnClicked(ViewType view);
    }
}
