using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA2.BPI.Extension
{
    /// <summary>
    /// The json argument carries the extension entry, such as the objectID parameter in the
    /// example, and every method takes null as its default.
    /// </summary>
    public interface IViewExtension
    {
        /// <summary>
        /// invoked when url is changed
        /// </summary>
        /// <example>
        ///  "ForceNavi": {
        ///      "Resource-Kind": "Menu: Menu Entity Of Force Module",
        ///      "Resource-ID": "ForceNaviExt",
        ///      "View-Type": "Extension",
        ///      "Parameter": {
        ///          "objectID": "obj.1000001.extension.template_ForceNavieXt.slot1"
        ///      }
        ///  }
        /// </example>
        View Create(View parent, string json = null);
        /// <summary>
        /// Show, Update, Hide and Destroy act on the view returned by Create and take the same
        /// optional json.
        /// </summary>
        void Show(string json = null);
        void Update(string json = null);
        void Hide(string json = null);
        void Destroy(string json = null);
        string Doxygen();
    }
}
