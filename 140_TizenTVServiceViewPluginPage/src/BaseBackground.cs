using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// BaseBackground
    /// </summary>
    internal class BaseBackground
    {
        /// <summary>
        /// bgScrollView
        /// </summary>
        protected BaseScrollView bgScrollView = null;

        /// <summary>
        /// BaseBackground
        /// </summary>
        /// <param name="bgScrollView"></param>
        public BaseBackground(BaseScrollView bgScrollView)
        {
            // Derived backgrounds add and remove their layers through this scroll view's
            // background layout.
            this.bgScrollView = bgScrollView;
        }

        /// <summary>
        /// OnHighContrastChanged
        /// </summary>
        public virtual void OnHighContrastChanged() { }

        /// <summary>
        /// Every virtual method here does nothing or returns "none" (null, or -1), so a derived
        /// type overrides only what it supports.
        /// </summary>
        public virtual void SetDim(bool isDim) { }

        /// <summary>
        /// GetBackgroundLayer
        /// </summary>
        /// <param name="index"></param>
        public virtual Layout GetBackgroundLayer(int index)
        {
            // By default there are no layers, so every index gives null.
            return null;
        }

        /// <summary>
        /// GetCount
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual int GetCount(View view)
        {
            // Returns -1 when the view is not a known layer.
            return -1;
        }

        /// <summary>
        /// Destroy
        /// </summary>
        public virtual void Destroy() { }

        /// <summary>
        /// UpdateBackgroundScrollType
        /// </summary>
        /// <param name="bgIndex"></param>
        /// <param name="layerHeight"></param>
        /// <param name="scrollType"></param>
        /// <param name="scrollOffset"></param>
        public virtual void UpdateBackgroundScrollType(int bgIndex, int layerHeight, string scrollType, float scrollOffset) { }

        /// <summary>
        /// UpdateLayerBackground
        /// </summary>
        /// <param name="layerList"></param>
        public virtual void UpdateLayerBackground(IReadOnlyList<TileViewModel> layerList, bool isDim = false)
        { }
    }
}
