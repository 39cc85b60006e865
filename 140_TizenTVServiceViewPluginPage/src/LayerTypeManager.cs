/*
 * Maps layer type strings to factory methods and builds layer views on request. The constructor
 * fills the table once. Instance looks up a key and calls the matching factory with the view model
 * and description. Destroy empties the table and drops it.
 */
using System.Collections.Generic;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class LayerTypeManager
    {
        /// <summary>
        /// Signature every registered Alloc factory must match: it takes the view model and
        /// description and returns a new layer view.
        /// </summary>
        private delegate LayerView DelegateFork(MultiLayerViewModel vm, Description description);
        private Dictionary<string, DelegateFork> createLayerDic = new Dictionary<string, DelegateFork>();

        public LayerTypeManager()
        {
            AddLayer();
        }

        private void AddLayer()
        {
            // Dictionary.Add throws on a repeated key, so every TYPE value registered below must
            // be distinct.
            createLayerDic.Clear();
            createLayerDic.Add(DynamicNListLayerView.TYPE, DynamicNListLayerView.Alloc);
            createLayerDic.Add(AppEditNListLayerView.TYPE, AppEditNListLayerView.Alloc);
            createLayerDic.Add(CommonNListLayerView.TYPE, CommonNListLayerView.Alloc);
            createLayerDic.Add(TopNBannerLayerView.TYPE, TopNBannerLayerView.Alloc);
            createLayerDic.Add(BottomNListLayerView.TYPE, BottomNListLayerView.Alloc);
            createLayerDic.Add(SettingNListLayerView.TYPE, SettingNListLayerView.Alloc);
            createLayerDic.Add(SystemCommonNListLayerView.TYPE, SystemCommonNListLayerView.Alloc);
            createLayerDic.Add(SystemEditNListLayerView.TYPE, SystemEditNListLayerView.Alloc);
            createLayerDic.Add(TopFullBannerLayerView.TYPE, TopFullBannerLayerView.Alloc);
            createLayerDic.Add(ThumbnailBannerLayerView.TYPE, ThumbnailBannerLayerView.Alloc);
            createLayerDic.Add(PartialUINListLayerView.TYPE, PartialUINListLayerView.Alloc);
        }

        public LayerView Instance(string key, MultiLayerViewModel vm, Description description)
        {
            DelegateFork delegateFork = null;
            // An unknown key returns null instead of throwing, so callers must check the result.
            if (!createLayerDic.ContainsKey(key))
            {
                return null;
            }
            delegateFork = createLayerDic[key];
            if (delegateFork == null)
            {
                return null;
            }
            return delegateFork(vm, description);
        }

        public void Destroy()
        {
            // The null check makes a second Destroy call do nothing.
            if (createLayerDic != null)
            {
                createLayerDic.Clear();
                createLayerDic = null;
            }
        }
    }
}
