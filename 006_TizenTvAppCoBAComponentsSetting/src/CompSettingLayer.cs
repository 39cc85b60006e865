/*
 * Builds the quick settings row and its trailing edit layer. The row's cache asks the region's
 * LayerListCreator for the default list and hands it to CompSettingListManager. It then uses the
 * manager's current list when that list is not empty, and always appends CompSettingEditLayer
 * last. The constructor registers the row with the list manager. Show and hide toggle
 * CompSettingCommon.ShowState, and moves are passed to the manager. The edit layer's cache holds
 * only CompSettingEdit.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// The quick-settings row: its children are the region's layer list, in the order the user saved
    /// (CompSettingListManager), then the edit layer; a move in the row is saved and the row reloads in
    /// the new order.
    /// </summary>
    public class CompSettingLayer : Component
    {
        private class CompSettingLayerCache : ComponentCache
        {
            public override bool GetItems(out string[] items)
            {
                List<string> defaultList = new LayerListFactory().LayerListCreatorInstance().ComponentList();
                // The default list is passed to the manager on every GetItems call, before the
                // current list is read.
                CompSettingListManager.GetInstance().SetDefaultList(defaultList);
                List<string> currentList = CompSettingListManager.GetInstance().GetCurrentList();
                // A null or empty current list falls back to the defaults. For example, with
                // defaults [A, B] and no current list, items becomes [A, B,
                // CompSettingEditLayer.CLASS_ID]. Append returns a new sequence, so neither list
                // gains the edit layer entry.
                items = (currentList == null || currentList.Count == 0 ? defaultList : currentList).Append(CompSettingEditLayer.CLASS_ID).ToArray();
                return true;
            }
        }

        public static readonly string CLASS_ID = "s/setting.layer";

        public CompSettingLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompSettingLayerCache());
            Elements = new Element[] { new CompSettingLayerElement(this) };
            CurrentElement = Elements[0];
            // Registers this instance with the list manager as soon as it is built.
            CompSettingListManager.GetInstance().SetLayerComponent(this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingLayer(parent, instanceId);
        }

        public override void OnShow()
        {
            // ShowState is set before base.OnShow runs and cleared before base.OnHide runs, so
            // code reached from the base handlers already sees the new state.
            CompSettingCommon.ShowState = true;
            base.OnShow();
        }

        public override void OnHide()
        {
            CompSettingCommon.ShowState = false;
            base.OnHide();
        }

        public override void OnMove(int from, int to)
        {
            FSLogger.DebugC("OnMove from:%d1, to:%d2", from, to);
            // Unlike the show and hide handlers, OnMove does not call the base method; it only
            // passes the two indexes to UpdateCurrentList.
            CompSettingListManager.GetInstance().UpdateCurrentList(from, to);
        }
    }

    public class CompSettingLayerElement : Element
    {
        public CompSettingLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            // The layer element's JSON takes no input from this element.
            UIJson = ResourceSettingLayer.Data();
        }
    }

    /// <summary>
    /// The row's last item, a separator layer that holds its Edit tile.
    /// </summary>
    public class CompSettingEditLayer : Component
    {
        private class CompSettingEditLayerCache : ComponentCache
        {
            public override bool GetItems(out string[] items)
            {
                items = new string[] { CompSettingEdit.CLASS_ID };
                return true;
            }
        }

        public static readonly string CLASS_ID = "s/setting.layer.editlayer";

        public CompSettingEditLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompSettingEditLayerCache());
            Elements = new Element[] { new CompSettingEditLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingEditLayer(parent, instanceId);
        }
    }

    public class CompSettingEditLayerElement : Element
    {
        public CompSettingEditLayerElement(Entity parent, string json = null) : base(parent, json)
        {
        }

        public override void Update()
        {
            // The edit layer element likewise builds its JSON from ResourceEditLayer with no
            // inputs.
            UIJson = ResourceEditLayer.Data();
        }
    }
}
