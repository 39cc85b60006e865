/*
 * Provides the quick-settings Edit entry. Selecting it finds the last visible child of the first
 * setting layer and asks the extension instance to open a menu for that child's node. While a
 * remaining-count is above zero, each selection also shows a hint toast and spends one from the
 * count. The count is loaded from a cache file in the constructor and written back on a background
 * task after each decrement, so it carries over to later instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public class CompSettingEdit : Component
    {
        public static readonly string CLASS_ID = "s/setting.layer.edit";
        /// <summary>
        /// Remaining number of hint toasts. ReadCount sets it before first use and falls back to 5
        /// when the cache file cannot be read or parsed.
        /// </summary>
        private int popupCount = 0;
        /// <summary>
        /// One-line text file that holds popupCount as an invariant-culture integer.
        /// </summary>
        private readonly string COUNT_PATH = DB.PATH_DATA + ".countCache";

        public CompSettingEdit(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("");
            LaunchAppOnSelect = false;
            m_control = new ComponentControl(this);
            Elements = new Element []{
                            new CompSettingEditElement(this),
                        };
            CurrentElement = Elements[0];

            // Loads the stored count here so the first OnSelected already sees the persisted
            // value.
            this.ReadCount();
        }


        ~CompSettingEdit()
        {

        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingEdit(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
        }

        public override void OnShow()
        {
            FSLogger.DebugC("CompEdit OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.DebugC("CompEdit OnPrepare");
            base.OnPrepare();
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            FSLogger.ErrorC("%s1 Selected", ID);

            List<Component> topLayer = new List<Component>();
            AppListManager.GetInstance().GetComponents(CompSettingLayer.CLASS_ID, ref topLayer);

            if (topLayer == null || topLayer.Count == 0)
            {
                FSLogger.ErrorC("%Fail to get layer");
                return;
            }

            // Copying into a new list means the Reverse below reorders only this copy.
            List<Component> childrenComponent = new List<Component>(topLayer[0].ChildAll());

            if (childrenComponent == null || childrenComponent.Count == 0)
            {
                FSLogger.ErrorC("%No child");
                return;
            }

            // The scan starts from the last child, so the first visible one found is the last
            // visible child in the original order. For example, children A (visible), B (visible),
            // C (hidden) select B.
            childrenComponent.Reverse();
            Component focusedComp = null;
            foreach (Component c in childrenComponent)
            {
                FSLogger.Debug(c.ID ?? "");
                if (c.Visible == false)
                {
                    FSLogger.ErrorC("%s1 visible false", c.ID);
                    continue;
                }

                focusedComp = c;
                break;
            }

            if (focusedComp == null)
            {
                FSLogger.ErrorC("No visible item");
                return;
            }

            FSLogger.DebugC("%d1", popupCount);
            // Each selection while the count is positive spends one toast. A stored 3 gives toasts
            // on the next three selections, then none.
            if (popupCount > 0)
            {
                popupCount--;

                // The new count is written off the calling thread. A failed write is only logged,
                // so the next construction reads whatever value the file still holds, or 5.
                FSParallelThread.Task(o =>
                {
                    this.SaveCount();
                    return null;
                }, null, false, 5000);

                ToastPopup confirmPopup = new ToastPopup(ResourceSettingHelper.Text("TV_SID_HOME_CCJAN_EDIT_LIST_PRESS_HOLD_SELECT_BUTTON"), ToastPopup.Type.Toast, ToastPopup.Position.Bottom, 5000);
                confirmPopup.Show();
            }

            FSLogger.ErrorC(focusedComp.ID);
            BPIFactory.GetExtInstance()?.RequestMenu(focusedComp.Node);
            Singleton<KPILogger>.GetInstance().SetExtraReference("editbutton");
            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            return "Edit";
        }

        public override string ContentType()
        {
            return "settings";
        }

        public override string AcceleratorSectionInfo()
        {
            return "Quick Settings";
        }

        public override string AcceleratorType()
        {
            return "function";
        }

        private void ReadCount()
        {
            try
            {
                using (FSStreamReader reader = new FSStreamReader(COUNT_PATH))
                {
                    // A missing file, an empty file (a null line) or non-numeric text throws here
                    // and goes to the catch below.
                    this.popupCount = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
            }catch(Exception e)
            {
                // Without a readable stored value, the hint is shown on the next five selections.
                this.popupCount = 5;
                FSLogger.DebugC("Exception :%s1", e.Message);
            }
        }

        private void SaveCount()
        {
            try
            {
                using (FSStreamWriter writer = new FSStreamWriter(COUNT_PATH))
                {
                    writer.WriteLine(this.popupCount.ToString());
                }
            }catch(Exception e)
            {
                FSLogger.DebugC("Exception :%s1", e.Message);
            }
        }
    };
}
