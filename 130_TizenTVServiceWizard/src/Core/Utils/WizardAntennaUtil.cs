/*
 * Maps the TV's configured broadcast region, and for some regions its configured country, to one
 * digital TV standard family: ATSC, DVB or ISDB. GetDTVStandard reads the region integer from
 * FSConfigAdapter and casts it to SystemInfoRegionE. An invalid region returns Invalid at once.
 * Most regions map straight to a family, a handful are decided by the country setting, and every
 * other region falls back to DVB.
 */
using Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core.Utils
{
    internal class WizardAntennaUtil
    {
        /// <summary>
        /// The numbers are set explicitly, and Invalid (0) is the failure result that callers get
        /// back.
        /// </summary>
        public enum  TVStandardType
        {
            Invalid=0,
            ATSC=1,
            DVB=2,
            ISDB=3
        };
        
        /// <summary>
        /// Returns Invalid only when the region, or the country for a mixed region, reads as
        /// invalid. Otherwise it returns exactly one of ATSC, ISDB or DVB.
        /// </summary>
        public static WizardAntennaUtil.TVStandardType GetDTVStandard()
        {
            WizardAntennaUtil.TVStandardType eDtvType = WizardAntennaUtil.TVStandardType.Invalid;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SYS_REGION_KIND, out int iregionKind);
            // The cast has no range check, so an integer with no named enum member still reaches
            // the switch and lands in the default branch, giving DVB.
            SystemInfoRegionE eSystemInfoRegionE = (SystemInfoRegionE) iregionKind;

            if (eSystemInfoRegionE == SystemInfoRegionE.Invalid)
            {
                FSLogger.Error("invalid region kind");
                return WizardAntennaUtil.TVStandardType.Invalid;
            }

            switch (eSystemInfoRegionE)
            {
                // ATSC
                case SystemInfoRegionE.US:
                case SystemInfoRegionE.CA:
                case SystemInfoRegionE.KR:
                    eDtvType = WizardAntennaUtil.TVStandardType.ATSC;
                    break;

                // ISDB
                case SystemInfoRegionE.AR:
                case SystemInfoRegionE.CL:
                case SystemInfoRegionE.CR:
                case SystemInfoRegionE.EC:
                case SystemInfoRegionE.PY:
                case SystemInfoRegionE.PE:
                case SystemInfoRegionE.UY:
                case SystemInfoRegionE.VE:
                    eDtvType = WizardAntennaUtil.TVStandardType.ISDB;
                    break;

                // DVB
                case SystemInfoRegionE.Europe:
                case SystemInfoRegionE.Australia:
                case SystemInfoRegionE.NewZealand:
                    eDtvType = WizardAntennaUtil.TVStandardType.DVB;
                    break;

                // The standard in these regions depends on the country: Japan or Peru gives ISDB,
                // TaiwanROC gives ATSC, and any other valid country gives DVB. For example, region
                // Asia with country Japan yields ISDB.
                case SystemInfoRegionE.Brazil:
                case SystemInfoRegionE.Philippines:
                case SystemInfoRegionE.India:
                case SystemInfoRegionE.Asia:
                case SystemInfoRegionE.Taiwan:
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SYS_COUNTRY, out int iCountryKind);
                    SystemInfoCountryE eSystemInfoCountryKind = (SystemInfoCountryE)iCountryKind;

                    if (SystemInfoCountryE.Invalid == eSystemInfoCountryKind)
                    {
                        FSLogger.Error("invalid country");
                        eDtvType = WizardAntennaUtil.TVStandardType.Invalid;
                    }
                    else if ((SystemInfoCountryE.Japan == eSystemInfoCountryKind) ||
                        (SystemInfoCountryE.Peru == eSystemInfoCountryKind))
                    {
                        eDtvType = WizardAntennaUtil.TVStandardType.ISDB;
                    }
                    else if (SystemInfoCountryE.TaiwanROC == eSystemInfoCountryKind)
                    {
                        eDtvType = WizardAntennaUtil.TVStandardType.ATSC;
                    }
                    else
                    {
                        eDtvType = WizardAntennaUtil.TVStandardType.DVB;
                    }
                    break;

                // Any region not listed above, including unnamed values, is treated as DVB.
                default:
                    eDtvType = WizardAntennaUtil.TVStandardType.DVB;
                    break;
            }
            // Reached on every path except the early invalid-region return, so an invalid country
            // is logged both as an error and here as Invalid.
            FSLogger.Info(string.Format("eDTVtype: {0}", eDtvType));
            return eDtvType;
        }

    }
}
