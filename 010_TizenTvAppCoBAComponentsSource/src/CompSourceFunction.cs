/*
 * Selecting a function entry under an HDMI source sends a remote-control key to the connected
 * device through the Mbr service. CompSourceFunction owns a single CompSourceFunctionElement,
 * which builds its preview UI JSON from the instance ID. OnSelected may change the source first,
 * then reads the current activity info to pick the target device type. It then parses the instance
 * ID into a Type value and sends that value as an MbrKeyIndex. Titles and accelerator text come
 * from the grandparent HDMI component and the parent function layer.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System.Mbr;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceFunction : Component
    {
        /// <summary>
        /// Class ID passed to the base constructor for every instance of this component.
        /// </summary>
        public static readonly string CLASS_ID = "s/source.func_layer.function";

        public CompSourceFunction(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            // Holds exactly one element, so CurrentElement below always points at Elements[0].
            Elements = new Element[]
            {
                new CompSourceFunctionElement(this, instanceId)
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSourceFunction(parent, instanceId);
        }
        /// <summary>
        /// FunctionType matches these names against the instance ID without regard to case, and the
        /// numeric value is cast straight to MbrKeyIndex. Some names share a value, such as
        /// UHDBDDiscMenu and SoundMode at 61, so both send the same key.
        /// </summary>
        public enum Type
        {
            Unknown = -1,
            UHDBDPlayDisc = 79,
            UHDBDDiscMenu = 61,
            UHDBDTitleMenu = 47,
            UHDBDTools = 48,
            UHDBDSettings = 46,
            UHDBDConnectedDevice = 74,
            UHDBDOpenCloseTray = 44,
            UHDBDPower = 10,
            Record = 21,
            Source = 33,
            SoundMode = 61,
            DiskTray = 44,
            Tools = 48,
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            MbrDeviceType deviceType = MbrDeviceType.None;

            // When the grandparent is not an HDMI component, deviceType stays None and the key is
            // still sent with None as the target.
            CompSourceHdmi pHdmi = Parent.Parent as CompSourceHdmi;

            if (pHdmi != null)
            {
                bool doChange = true;

                CompSourceElementBase pBase = pHdmi.CurrentElement as CompSourceElementBase;
                // A source change is skipped only while the HDMI element is in the LaunchApp
                // state.
                if (pBase != null)
                {
                    if (pBase.currentSourceState == CurrentSourceState.LaunchApp)
                    {
                        doChange = false;
                    }
                }

                if (doChange)
                {
                    pHdmi.DoSourceChange();
                }

                // need to check for exception when calling CEC APIs
                ActivityInfoUnit infoUnit = null;
                try
                {
                    // A false return from the timeout wrapper, or a null infoUnit, is turned into
                    // an exception. The catch then logs it and returns, so no key is sent.
                    if (false == FSTimeoutCall.Run(delegate (object o)
                    {
                        Mbr.GetCurrentActivityInfo(out infoUnit);
                    }) || null == infoUnit)
                    {
                        throw new InvalidOperationException("Timeout - Mbr.GetCurrentActivityInfo");
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.ErrorC("Cannot get Activity Info - Exception: %s1", ex.Message);
                    return;
                }

                SourceMbrActivityMode mode;

                mode = pHdmi.SourceInfo.MbrActivityMode;

                mode = SourceManager.GetInstance().MbrActivityMode(pHdmi.SourceInfo); 

                // The mode decides which device in the activity receives the key.
                switch (mode)
                {
                    case SourceMbrActivityMode.MBR_ACTIVITY_MODE_DEFAULT:
                    case SourceMbrActivityMode.MBR_ACTIVITY_MODE_TV_EXIST:
                    case SourceMbrActivityMode.MBR_ACTIVITY_MODE_DISPLAY_EXIST:
                        deviceType = (MbrDeviceType)(infoUnit.firstDeviceType);
                        break;

                    // For example, if firstDeviceType is TV, the key goes to secondDeviceType.
                    // Otherwise it goes to firstDeviceType.
                    case SourceMbrActivityMode.MBR_ACTIVITY_MODE_TV_SECOND_DEVICE:
                    case SourceMbrActivityMode.MBR_ACTIVITY_MODE_DISPLAY_SECOND_DEVICE:
                        // If first device is TV, set second device
                        bool isFirstDeviceTV = ((MbrDeviceType)(infoUnit.firstDeviceType) == MbrDeviceType.TV);
                        deviceType = (MbrDeviceType)(isFirstDeviceTV ? infoUnit.secondDeviceType : infoUnit.firstDeviceType);
                        break;

                    // Any other mode logs an error and returns before a key is sent.
                    default:
                        FSLogger.ErrorC("Invalid MBR Device Type");
                        return;
                }
            }

            // For example, an instance ID of "tools" parses to Tools, which is 48.
            Type functionType = FunctionType(this.InstanceID);

            if (functionType == Type.Unknown)
            {
                FSLogger.ErrorC("Invalid FunctionType: [%s1]", this.InstanceID);
                return;
            }
            else
            {
                try
                {
                    FSLogger.InfoC("Send Key [%s1] to [%s2]", FSLogger.GetEnumName(functionType), FSLogger.GetEnumName(deviceType));

                    // A timeout here is only logged, and the BPI pause below still runs.
                    if (false == FSTimeoutCall.Run(delegate (object o)
                    {
                        Mbr.SendKeyIndex((MbrKeyIndex)functionType, deviceType, false);
                    }))
                    {
                        FSLogger.ErrorC("Timeout - Mbr.SendKeyIndex");
                    }

                    BPIFactory.GetInstance().Pause();
                }
                catch (InvalidOperationException error)
                {
                    FSLogger.ErrorC("Invalid Operation Exception: %s1", error.Message);
                }
                catch (Exception error)
                {
                    FSLogger.ErrorC("Exception: %s1", error.Message);
                }
                FSLogger.InfoC("OnSelected() called!!! KEY:%s1", this.InstanceID);
            }
        }

        public override string ContentInfo()
        {
            CompSourceHdmi pHdmi = Parent.Parent as CompSourceHdmi;
            // Falls back to the layer's default title when there is no HDMI grandparent.
            return pHdmi != null ? pHdmi.Title() : CompSourceFuncLayerElement.DefaultTitle;
        }
        public override string ContentType()
        {
            return "source";
        }

        public override string AcceleratorSectionInfo()
        {
            CompSourceFuncLayer pLayer = Parent as CompSourceFuncLayer;
            // The section title comes from the parent layer, not from the HDMI component used by
            // ContentInfo.
            return pLayer != null ? pLayer.Title() : CompSourceFuncLayerElement.DefaultTitle;
        }
        public override string AcceleratorInfo()
        {
            // Accelerator info is the same text as the section info.
            return AcceleratorSectionInfo();
        }
        public override string AcceleratorType()
        {
            return "function";
        }

        public static Type FunctionType(string instanceID)
        {
            try
            {
                // Enum.Parse also accepts numeric strings, so "21" gives Record, and a number with
                // no named member yields that raw value instead of Unknown.
                return (Type)Enum.Parse(typeof(Type), instanceID, true);
            }
            catch (Exception error)
            {
                // Null, empty or unmatched IDs make Enum.Parse throw, and the error is logged and
                // returned as Unknown.
                FSLogger.ErrorC("Exception: %s1", error.Message);
                return Type.Unknown;
            }
        }
    }

    class CompSourceFunctionElement : Element
    {
        /// <summary>
        /// Holds the instance ID and is used only to build the resource key.
        /// </summary>
        string functionKey;

        public string title;

        public CompSourceFunctionElement(Entity entity, string instanceID)
            : base(entity)
        {
            functionKey = instanceID;
        }

        public override void Update()
        {
            // For example, an instance ID of "Tools" looks up the preview resource "FUNC_Tools".
            UIJson = ResourceSource.SourceLauncherPreview(ResourceKeyForFunction(functionKey));
            FSLogger.DebugC(UIJson);

            // The extracted title is kept in the public title field.
            title = CompSourceCommon.ExtractTitle(functionKey, UIJson, functionKey);
        }

        private string ResourceKeyForFunction(string functionType)
        {
            return "FUNC_" + functionType;
        }
    }
}
