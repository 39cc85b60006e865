/*
 * Builds a live TV row with one element, whose children come from an OnNow cache that calls back
 * into this row when it changes. Run and OnExit toggle a flag so cache callbacks take effect only
 * between them. Each handled update refreshes Recommended PIG layers on preview changes, reloads
 * the children, then refreshes every child except Recent ones.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompLiveTVRow : Component
    {
        public const string CLASS_ID = "s/livetv.row";

        private bool isValid = false;

        public CompLiveTVRow(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // The OnNow callback is bound to this instance, so cache updates land in
            // OnCacheUpdated and are ignored until Run sets isValid.
            m_control = new ComponentControl(this, new CompCacheLiveTVRow(new OnNow(OnCacheUpdated)));

            Elements = new Element[] { new LiveTVRowElement(this) };
            CurrentElement = Elements[0];
        }

        public override void Run(int syncCount = 0)
        {
            FSLogger.DebugC(ID);
            isValid = true;
            // Passes 1 as the sync count whatever argument the caller gave.
            base.Run(1);
        }
		
        public override void OnExit()
        {
            FSLogger.DebugC(ID);
            base.OnExit();
            isValid = false;
        }

        public override void OnShow()
        {
            FSLogger.DebugC("%s1 OnShow", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ID);
            base.OnShow();
            Singleton<ContentKPIManager>.GetInstance().SetGroup(ID);
        }
        public void OnCacheUpdated(object obj)
        {
            using (new CheckTime(String.Format("{0} OnCacheUpdated {1}", ID, isValid)))
            {
                if (!isValid)
                {
                    return;
                }
                OnNow.OnNowUpdateReason updateData = (OnNow.OnNowUpdateReason)obj;
                // The reason is tested as a bit flag, so PreviewUpdate matches even when combined
                // with other reasons.
                if ((updateData & OnNow.OnNowUpdateReason.PreviewUpdate) == OnNow.OnNowUpdateReason.PreviewUpdate)
                {
                    FSLogger.DebugC("Preview is updated");
                    foreach (Component comp in m_control.listComponent)
                    {
                        // Children match by substring of their instance ID, and the as-cast skips
                        // any that are not CompPIGLayer.
                        if (comp.InstanceID.Contains(PIGType.Recommended.ToString()))
                        {
                            (comp as CompPIGLayer)?.UpdateChildList();
                        }
                    }
                }
                
                ReloadChild();

                foreach (Component temp in m_control.listComponent)
                {
                    // Recent children are skipped, while every other child gets its elements and
                    // item refreshed after the reload.
                    if (temp.InstanceID.Contains(PIGType.Recent.ToString()))
                    {
                        continue;
                    }
                    temp.UpdateElements();
                    temp.UpdateItem();
                }
            }
        }

        public override bool WantToFocus(ref int priority)
        {
            priority = 10;

            return true;
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLiveTVRow(parent, instanceId);
        }
    }
}
