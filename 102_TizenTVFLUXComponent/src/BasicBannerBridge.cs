/*
 * Feeds a banner from a plain list of components. GetItemCount reports the list size, and
 * BindBannerItem resizes the given BannerItem to ItemSize2D and attaches the component at that
 * index to its ItemArea. UnbindBannerItem detaches that component again, and the focus callbacks
 * do nothing. AddItem and InsertItem skip null and already-listed components, so each component
 * appears at most once.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component {
    internal class BasicBannerBridge : BannerBridge{
        List<ComponentBase> itemList;

        public override void BindBannerItem(int index, BannerItem BannerItem) {
            BannerItem.SizeWidth = itemSize.Width;
            BannerItem.SizeHeight = itemSize.Height;
            BannerItem.ItemArea.Attach(itemList[index], true);
            // The name is the index in brackets, e.g. " [ 3 ]" for index 3.
            BannerItem.Name = " [ " + index + " ]";
        }

        public override int GetItemCount() {
            return itemList.Count;
        }

        public override void UnbindBannerItem(int index, BannerItem BannerItem) {
            BannerItem.ItemArea.Detach(itemList[index]);
        }

        public override void FocusGainedBannerItem(int index, BannerItem bannerItem) {
        }

        public override void FocusLostBannerItem(int index, BannerItem bannerItem) {
        }

        internal BasicBannerBridge() {
            itemList = new List<ComponentBase>();
            itemList.Clear();
        }

        Size2D itemSize = new Size2D();

        internal Size2D ItemSize2D {
            get {
                return itemSize;
            }
            set {
                itemSize = value;
            }
        }

        internal void AddItem(ComponentBase item) {
            if(item != null && !itemList.Contains(item)) {
                itemList.Add(item);
            }
        }

        internal void InsertItem(int index, ComponentBase item) {
            if(item != null && !itemList.Contains(item)) {
                itemList.Insert(index, item);
            }
        }

        internal void RemoveItem(ComponentBase item) {
            itemList.Remove(item);
            // Besides leaving the list, the component is unparented from whatever view holds it.
            item.Unparent();
        }

        internal void Clear() {
            itemList.Clear();
            itemList = null;
        }
    }
}
