/*
 * Plain holder pairing a group index and an item index with one object.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class BindItemInfo
    {
        public int groupIndex = 0;
        public int itemIndex = 0;
        public object obj = null;
    }
}
