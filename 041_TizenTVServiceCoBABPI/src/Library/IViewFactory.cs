/*
 * Builds views of the UI types it lists from JSON. CreateOrUpdateView makes a new view or
 * refreshes the old one passed in, and focus and click events are reported back to the factory.
 */
using System.Drawing;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA.BPI.Library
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
