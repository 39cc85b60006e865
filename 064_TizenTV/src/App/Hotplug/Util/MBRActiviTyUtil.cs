/*
 * Removes the MBR activity found for a source type and returns the STB count, lowered by one
 * unless that activity's first device is internal video or an STB.
 */
using System;
using Com.Quavilor.TV.Wizard.Hotplug.Text;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Mbr;


namespace Tizen.TV.App.Hotplug.Util
{
    class MBRActivityUtil
    {
        public static int RemoveDeviceInfo(int nSourceType, int nNumOfSTB)
        {
            try
            {
                ActivityInfoUnit activityInfoUnit = null;
                Mbr.GetActivityInfoBySource(nSourceType, out activityInfoUnit);

                FSLogger.Info("nActivityIndex : " + activityInfoUnit?.activityIndex);

                // An activity index of -2 skips both the count change and the removal, while a
                // failed lookup still lets the count drop.
                if (activityInfoUnit == null || (int)activityInfoUnit.activityIndex != -2)
                {

                    // A null unit makes both comparisons true, so it lowers the count too; the
                    // count never goes below zero, so 0 stays 0 and 3 becomes 2.
                    if (activityInfoUnit?.firstDeviceType != MbrDeviceType.INTERNAL_VIDEO && activityInfoUnit?.firstDeviceType != MbrDeviceType.STB)
                    {
                        if (nNumOfSTB > 0)
                            nNumOfSTB--;
                        FSLogger.Info("nNumOfSTB : " + nNumOfSTB);
                    }

                    if (activityInfoUnit != null)
                    {
                        Mbr.RemoveActivity(activityInfoUnit.activityIndex);
                        FSLogger.Info("remove mbr done");
                    }
                }
                return nNumOfSTB;
            }
            catch (Exception)
            {
                FSLogger.Error("Error GetActivityInfoBySource");
                // If RemoveActivity throws, the count returned here has already been lowered.
                return nNumOfSTB;
            }
        }
    }
}
