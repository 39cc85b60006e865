/*
 * Provides the USB storage source component with one element. It marks mount-path entries and
 * non-original copies as duplicates, and it fills the detail view from device size and picture
 * mode.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceUsb : CompSourceBase
    {
        public static readonly string CLASS_ID = "s/source.layer.usb";

        public CompSourceUsb(Component parent, string instanceId, SourceInfo sourceInfo) :
            base(parent, CLASS_ID, instanceId, sourceInfo)
        {
            Elements = new Element[]
            {
                new CompSourceUsbElement(this)
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId) {
            return CreateSourceInstance(typeof(CompSourceUsb), parent, instanceId);
        }

        public override bool IsUsb()
        {
            return true;
        }

        /// <summary>
        /// A non-original component always counts as duplicated. An original one is a duplicate
        /// when its instance ID contains the device path followed by a dot; for example, the path
        /// "abc" matches the ID "abc.1". All other cases are left to the base rule.
        /// </summary>
        public override bool IsDuplicated()
        {
            if (IsOriginalComponent())
            {
                string usbMountPath = SourceInfo.UsbDevicePath + ".";
                if (InstanceID.Contains(usbMountPath))
                {
                    FSLogger.ErrorC("InstaceID : %s1 is mount path", InstanceID);
                    return true;
                }
                return base.IsDuplicated();
            }
            return true;
        }


        public override void DelegateGetDetailInformation(out UsbDetailInfo viewInfo)
        {
            FSLogger.InfoC("DelegateGetDetailInformation() called!!!");

            UsbDetailInfo tempUsbInfo = new UsbDetailInfo();

            long totalSize = 0;
            long freeSize = 0;
            // If the device can't be read, both sizes stay 0, so the view shows zero sizes instead
            // of failing.
            try
            {
                USBInfo usbInfo = new USBInfo(SourceInfo.UsbDevicePath);
                totalSize = usbInfo.TotalSize;
                freeSize = usbInfo.TotalFreeSize;
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception: %s1", e.Message);
            }

            string picMode;
            Picture.GetCurrentPictureMode(out picMode);

            tempUsbInfo.Name = SourceInfo.UsbDeviceName;
            tempUsbInfo.TotalSize = Globals.SizeToString(totalSize);
            // The used size is derived from the other two values; for example, total 1000 and free
            // 400 give 600 before formatting.
            tempUsbInfo.UsedSize = Globals.SizeToString(totalSize - freeSize);
            tempUsbInfo.PictureMode = picMode;

            viewInfo = tempUsbInfo;
        }
    }
}
