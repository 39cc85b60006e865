/*
 * Lets a plug-in view be created under a parent and then driven through show, update, hide and
 * destroy, each optionally given JSON.
 */
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA.BPI.Extension
{
    public interface IViewExtension
    {
        View Create(View parent, string json = null);
        void Show(string json = null);
        void Update(string json = null);
        void Hide(string json = null);
        void Destroy(string json = null);
        string Doxygen();
    }
}
