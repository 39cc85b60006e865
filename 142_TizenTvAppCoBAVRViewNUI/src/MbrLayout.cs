/*
 * Reads the virtual remote layout from the Mbr service and turns each unit into a LayoutItem in a
 * shared button list. GetMbrLayoutInfo checks MBR mode, calls GetVirtualRemoteInfo, copies the
 * layout name and default focus, then checks each unit and rebuilds the list. GetVirtualRemoteInfo
 * also starts an online device update when the service asks for a codeset update and none is
 * already running. It uses the MbrKeyCodeUpdate flag for this, and only that class's listener
 * clears the flag. Missing info and bad unit data are reported to the caller as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class MbrLayout
    {
        public string name { get; set; } = "";
        public string defaultFocus { get; set; } = "";
        static MbrLayout instance;
        /// <summary>
        /// buttonList returns this same list, so callers holding it see it rebuilt in place by
        /// GetMbrLayoutInfo.
        /// </summary>
        List<LayoutItem> btnList = new List<LayoutItem>();
        public List<LayoutItem> buttonList
        {
            get
            {
                return btnList;
            }
        }

        public MbrLayout()
        {
        }

        VirtualRemoteInfo GetVirtualRemoteInfo()
        {
            CommLogger.Error("GetVirtualRemoteInfo START");
            VirtualRemoteInfo  virtualRemoteInfo = null;
            
            // A failure inside the Mbr call is only logged here. The info then stays null, and the
            // check below turns that into an exception, so the caller gets an exception either
            // way.
            try
            {
                Mbr.GetVirtualRemoteInfo(out virtualRemoteInfo);
            }
            catch (Exception)
            {
                CommLogger.Error("Error Mbr side!!");
            }

            if (null == virtualRemoteInfo)
            {
                throw new Exception( "Error: Get Wrong Virtualremote info from Mbr side!!");
            }

            // A size below 1 is only logged at this point. GetMbrLayoutInfo then returns false
            // when the size is 0.
            if (false == (1 <= virtualRemoteInfo.virtualRemoteInfoSize))
            {
                CommLogger.Error(string.Format("Error: Mbr Side give wrong Layout Info, virtualRemoteInfo.virtualRemoteInfoSize {0}, {1}!!", virtualRemoteInfo.virtualRemoteInfoLayoutName, virtualRemoteInfo.virtualRemoteInfoSize));
            }

            CommLogger.Error(string.Format("Condtion: {0},{1}",
                                            virtualRemoteInfo.virtualRemoteInfoNeedUpdateCodeset, 
                                            MbrKeyCodeUpdate.Instance.IsUpdatingDevice));

            // The flag is set before the update call so that later layout fetches don't start a
            // second update. It stays true even if the call throws, until an OnlineUpdated event
            // resets it.
            if ((true == virtualRemoteInfo.virtualRemoteInfoNeedUpdateCodeset) &&
                (false == MbrKeyCodeUpdate.Instance.IsUpdatingDevice))
            {
                MbrKeyCodeUpdate.Instance.IsUpdatingDevice = true;
                try
                {
                    Mbr.UpdateCurrentDeviceFromOnline();
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message ?? "");
                }
            }
            CommLogger.Error("GetVirtualRemoteInfo END");
            return virtualRemoteInfo;
        }

        public bool GetMbrLayoutInfo()
        {
            // When not in MBR mode, name, defaultFocus and buttonList are left untouched and keep
            // their earlier values.
            if (!MbrCheck.IsMbrMode())
            {
                CommLogger.Error("Not Supported MBR");
                return false;
            }
            else
            {
                CommLogger.Error(ViewTypes.realPadType ?? "");

                VirtualRemoteInfo virtualRemoteInfo = null;

                // Exceptions from GetVirtualRemoteInfo are not caught here and pass to the caller.
                virtualRemoteInfo = GetVirtualRemoteInfo();

                name = virtualRemoteInfo.virtualRemoteInfoLayoutName;
                defaultFocus = virtualRemoteInfo.virtualRemoteInfoDefaultFocusUnitName;

                CommLogger.Error("VirtualRemote Info: " + name + ", " + defaultFocus);
                CommLogger.Error("virtualRemoteInfoSize " + virtualRemoteInfo.virtualRemoteInfoSize.ToString());
                CommLogger.Error("virtualRemoteInfoNeedUpdate " + virtualRemoteInfo.virtualRemoteInfoNeedUpdateLayout.ToString());
                CommLogger.Error("virtualRemoteInfoNeedUpdateCodeset " + virtualRemoteInfo.virtualRemoteInfoNeedUpdateCodeset.ToString());

                // This returns before the list is cleared, so the buttons from an earlier
                // successful read remain.
                if (0 == virtualRemoteInfo.virtualRemoteInfoSize)
                {
                    CommLogger.Error("virtualRemoteInfo.virtualRemoteInfoSize is 0!");
                    return false;
                }

                // Clearing happens before validation. If a unit fails, the exception leaves only
                // the units before it: a bad unit at index 2 leaves 2 items.
                buttonList.Clear();
                for (int i = 0; i < virtualRemoteInfo.virtualRemoteInfoSize; i++)
                {
                    // Every unit must have a name, including divider units.
                    if (string.IsNullOrEmpty(virtualRemoteInfo.virtualRemoteInfoUnit[i].name))
                    {
                        throw new Exception( string.Format("Error: Mbr Side give wrong button name, {0}!!", i));
                    }
                    

                    // Only Divider units may lack translated text and SID. Every other unit needs
                    // both.
                    if (string.IsNullOrEmpty(virtualRemoteInfo.virtualRemoteInfoUnit[i].translated) &&
                        (virtualRemoteInfo.virtualRemoteInfoUnit[i].name != ResourceDef.Divider))
                    {
                        throw new Exception(string.Format("Error: Mbr Side give wrong translated, {0}, {1}!!", i, virtualRemoteInfo.virtualRemoteInfoUnit[i].name));
                    }

                    if (string.IsNullOrEmpty(virtualRemoteInfo.virtualRemoteInfoUnit[i].SID) &&
                        (virtualRemoteInfo.virtualRemoteInfoUnit[i].name != ResourceDef.Divider))
                    {
                        throw new Exception(string.Format("Error: Mbr Side give wrong SID, {0}, {1}!!", i, virtualRemoteInfo.virtualRemoteInfoUnit[i].name));
                    }

                    AddButton(virtualRemoteInfo.virtualRemoteInfoUnit[i].name,
                              virtualRemoteInfo.virtualRemoteInfoUnit[i].keyCode,
                              virtualRemoteInfo.virtualRemoteInfoUnit[i].translated,
                              virtualRemoteInfo.virtualRemoteInfoUnit[i].SID);
                }
                return true;
            }
        }

        /// <summary>
        /// Buttons are appended in unit order, so the list keeps the order the service gave.
        /// </summary>
        void AddButton(string name, int keyCode, string text, string sid)
        {
            LayoutItem layoutItems = new LayoutItem
            {
                Name = name,
                KeyCode = keyCode,
                Text = text,
                Sid = sid
            };

            btnList.Add(layoutItems);
        }

        /// <summary>
        /// The instance is created on first access. The public constructor can still make separate
        /// instances, each with its own list.
        /// </summary>
        public static MbrLayout Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MbrLayout();
                }
                return instance;
            }
        }
    }
}
