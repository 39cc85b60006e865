/*
 * Provides a quick-settings entry that launches another app with a multiview entry point when its
 * single element is selected. The element is built in the constructor unless the cache is in use,
 * in which case UpdateByOnShow builds it on the first show and then clears useCache. Visibility is
 * read once, at construction, from a custom boolean feature key. On selection, if the game bar
 * reports that minimap zoom is open, a dimmed message box is shown instead of launching. Choosing
 * Continue asks the game bar to close the zoom, and the callback launches the app only when the
 * close result is 1.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.GameBar;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingMV : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.multiview";
        /// <summary>
        /// Handed to RequestCloseMinimapZoom; it is built once in the constructor, so every
        /// Continue press passes the same callback.
        /// </summary>
        private GameBarAPI.MinimapZoomClosedCallBack closeCB;

        public CompSettingMV(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // With the cache in use, Elements stays unset here and is built later by
            // UpdateByOnShow.
            if (useCache == false)
            {
                Elements = new Element[] { new MVElement(this) };
                CurrentElement = Elements[0];
            }
            // Visible is fixed at construction; a failed feature read yields false and hides the
            // entry.
            Visible = IsMultiviewSupport();

            // closeCB starts null, so += leaves a delegate holding only this method.
            closeCB += MinimapZoomCloseCallback;
        }

        ~CompSettingMV()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.Debug("CompSettingMV Alloc");
            return new CompSettingMV(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "Multiview";
        }

        override public void OnSelected(Element element)
        {
            FSLogger.Debug("CompSettingMV OnSelected");
            // Base handling runs before the zoom check chooses between the message box and an
            // immediate launch.
            base.OnSelected(element);

            if (IsMinimapZoomMode()) // Minimap zoom popup opened
            {
                FSLogger.Error("Minimap Zoom Mode");
                ShowMsgBox();
            }
            else
            {
                LaunchMV();
            }
        }

        public override bool WantToMaintainLastFocus()
        {
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CALLER_APP_ID);
            FSLogger.Debug("CallerAppId: " + callerAppId);
            // Only this exact caller id keeps the last focus; any other value, null included,
            // returns false.
            if (callerAppId == "org.tizen.menu")
            {
                return true;
            }
            else
                return false;
        }

        public override void UpdateByOnShow()
        {
            // On the first show after a cached construction, the element is built and refreshed
            // here, then useCache is cleared so later shows skip this block.
            if (useCache)
            {
                Elements = new Element[] { new MVElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            useCache = false;
            base.UpdateByOnShow();
        }

        override public string AcceleratorInfo()
        {
            return "MS";
        }

        public override string ContentType()
        {
            return "settings";
        }

        override public string  AcceleratorSectionInfo()
        {
            return "Quick Settings";
        }

        private static bool IsMultiviewSupport()
        {
            bool retVal = false;
            // Any exception from the config read is logged and treated as unsupported.
            try
            {
                string key = "com.quavilor/featureconf/multiview.support";
                retVal = system_info.GetCustomBoolean(key);
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
            }
            return retVal;
        }

        private void ShowMsgBox()
        {
            // Continue starts the close-zoom request; Close has no handler, so it only dismisses
            // the box and nothing is launched.
            List<MessageBox.Button> buttons = new List<MessageBox.Button>()
            {
                new MessageBox.Button(ResourceMV.Text(ResourceMV.TextType.MSGBOX_CONTINUE), OnContinueSelected),    // Continue
                new MessageBox.Button(ResourceMV.Text(ResourceMV.TextType.MSGBOX_CLOSE), null)                      // Close
            };

            string title = ResourceMV.Text(ResourceMV.TextType.MSGBOX_TITLE);
            string text = ResourceMV.Text(ResourceMV.TextType.MSGBOX_CONTENTS);
            MessageBox msgBox = new MessageBox(title, text, buttons, 0, DimType.DIMMED);
            msgBox.Show();
        }

        private void LaunchMV()
        {
            Dictionary<string, string> param = new Dictionary<string, string> { { "entry_point", "multiview_key" } };
            Tizen.TV.Service.CoBA.Core.Util.AppLauncher.LaunchApp("com.quavilor.tv.csfs", param, false);
            // Runs after the launch call on both paths, the direct selection and the zoom-close
            // callback.
            KPIManager.SendSelect(this);
        }

        private bool IsMinimapZoomMode()
        {
            bool zoomed;

            // A nonzero return means the status read failed; false is returned, so selection falls
            // through to launching directly.
            if (GameBarAPI.Instance().GetMinimapZoomStatus(out zoomed) == 0)
            {
                return zoomed;
            }
            else
            {
                FSLogger.Error("Fail to get minimap zoom status");
                return false;
            }
        }

        private void MinimapZoomCloseCallback(int ret)
        {
            // Only 1 counts as a successful close; any other value logs an exception and nothing
            // is launched.
            if (ret == 1)
            {
                LaunchMV();
            }
            else
            {
                FSLogger.Exception(new Exception("Fail to close minimap zoom"));
            }
        }

        private void OnContinueSelected()
        {
            // Exceptions from the request are logged and swallowed, so Continue then has no
            // further effect.
            try
            {
                GameBarAPI.Instance().RequestCloseMinimapZoom(closeCB);
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex.Message);
            }
        }
    }
}
