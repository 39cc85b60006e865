/*
 * Plain holder for one layout entry's name, key code, text and Sid.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class LayoutItem
    {
        public string Name { get; set; } = "";
        public int KeyCode { get; set; } = 0;
        public string Text { get; set; } = "";
        public string Sid { get; set; } = "";
    }
}
