/*
 * Decides which function service, channel service and preview-database key back a live TV layer
 * for a given input source. GetBindedService first resets the three outputs to Unknown, Unknown
 * and null. It then passes them by reference to a source-specific binder, and sources without a
 * case keep those defaults. The RF and HDMI binders read the provider source type, the selected
 * MVPD, the IP-control setting and the default-disclaimer state, and they try an operator-specific
 * rule before a general one. Only exact string matches on those settings select the PdbLiveTV
 * channel service; the usual fallback is ContextAware.
 */
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class LiveTVLayer
    {
        public static void GetBindedService(LiveTVParameter param, out FuncService funcService, out ChannelService chService, out string pdbKey)
        {
            // These defaults are the result for any source the switch does not handle. Each binder
            // overwrites only what its own branch sets.
            funcService = FuncService.Unknown;
            chService = ChannelService.Unknown;
            pdbKey = null;

            switch (param.Source)
            {
                case ParamSource.TVPlus:
                    BindServiceTVPlus(ref funcService, ref chService, ref pdbKey);
                    break;
                case ParamSource.RF:
                    BindServiceRFSource(param, ref funcService, ref chService, ref pdbKey);
                    break;
                case ParamSource.HDMI:
                    BindServiceHDMISource(param, ref funcService, ref chService, ref pdbKey);
                    break;
                case ParamSource.AV:
                // AV and COMP share one binding and leave pdbKey null.
                case ParamSource.COMP:
                    funcService = FuncService.Mbr;
                    chService = ChannelService.ContextAware;
                    break;
            }
        }

        public static bool IsDataServiceListSupported()
        {
            // Reads a custom boolean feature flag from system info; the value is only logged and
            // returned.
            bool supported = system_info.GetCustomBoolean("com.quavilor/featureconf/broadcasting.support_ginga_ncl");
            FSLogger.Debug($"[support] {supported}");
            return supported;
        }

        private static void BindServiceRFSource(LiveTVParameter param, ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            string selectedMVPD;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MVPD_SELECTED_MVPD, out selectedMVPD);

            // A TVKey operator takes precedence: when its info is returned, the general RF rule
            // below is skipped entirely.
            if (CheckServiceTVKeyCase(selectedMVPD, ref funcService, ref chService, ref pdbKey))
            {
                //do nothing.
            }
            else
            {
                SourceManager.GetInstance().GetProviderSourceType(out SourceType msoSource);
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MVPD_IP_CONTROL, out string ipControl);
                bool defaultDisclaimer = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
                FSLogger.Info($"<<<< {param.Source}.{param.HdmiPort} : [MSO Source] {msoSource}, [selected_mvpd] {selectedMVPD} [ipControl] {ipControl} [defaultDisclaimer] {defaultDisclaimer} >>>>");

                funcService = FuncService.TvApp;
                // All four conditions must hold to get PdbLiveTV. For example, an RF provider with
                // default disclaimer and RF IP control but selected MVPD livetv_mbr_1 falls
                // through to ContextAware.
                if (msoSource == SourceType.Rf && defaultDisclaimer == true && ipControl == "RF" && selectedMVPD == "livetv_antenna")
                {
                    chService = ChannelService.PdbLiveTV;
                    pdbKey = selectedMVPD;
                }
                else
                {
                    chService = ChannelService.ContextAware;
                }
            }
        }

        private static bool CheckServiceTVKeyCase(string selectedMVPD, ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            // Returns true whenever operator info is returned, whatever the selected MVPD is. The
            // three out values are not used here.
            if (Singleton<TVKeyManager>.GetInstance().GetTVKeyOperatorInfo(out string uriScheme, out string operatorId, out string keyUrl))
            {
                FSLogger.Info($"TVKey operator is enabled. [selected_mvpd] {selectedMVPD} ");

                funcService = FuncService.TvKey;
                if (selectedMVPD == "livetv_tvkey")
                {
                    chService = ChannelService.PdbLiveTV;
                    pdbKey = "livetv_tvkey";
                }
                else
                {
                    chService = ChannelService.ContextAware;
                }
                return true;
            }

            return false;
        }

        private static void BindServiceTVPlus(ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            funcService = FuncService.TvApp;
            chService = ChannelService.PdbTVPlus;

            // Only a digital country code of 0 leads to the web app lookup. Any other code keeps
            // PdbTVPlus with the null key set by GetBindedService.
            if (LiveTVUtil.GetDigitalCountryCode() == 0)
            {
                pdbKey = "";
                // The store ID is a fixed literal. When that app is installed, its package ID
                // becomes the key and the layer combines the web app with the preview database.
                ApplicationInfo appInfo = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId("3201608010239");
                if (appInfo != null)
                {
                    chService = ChannelService.WebAppAndPdbTVPlus;
                    pdbKey = appInfo.PackageId;
                }
                else
                {
                    chService = ChannelService.PdbTVPlus;

                    pdbKey = null;
                }
            }
            FSLogger.Info($"TVPlus Channel Layer {chService} / {pdbKey}");
        }

        private static void BindServiceHDMISource(LiveTVParameter param, ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            SourceManager.GetInstance().GetProviderSourceType(out SourceType msoSource);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MVPD_IP_CONTROL, out string ipControl);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MVPD_SELECTED_MVPD, out string selectedMVPD);
            bool defaultDisclaimer = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
            FSLogger.Info($"<<<< {param.Source}.{param.HdmiPort} : [MSO Source] {msoSource}, [selected_mvpd] {selectedMVPD} [ipControl] {ipControl} [defaultDisclaimer] {defaultDisclaimer} >>>>");

            // The MVPD rule runs first, and the MBR rule runs only when it returns false.
            if (CheckServiceMVPDCase(param, msoSource, ipControl, selectedMVPD, ref funcService, ref chService, ref pdbKey))
            {
            }
            else
            {
                CheckServiceMbrCase(param, msoSource, ipControl, selectedMVPD, defaultDisclaimer, ref funcService, ref chService, ref pdbKey);
            }
        }

        private static bool CheckServiceMVPDCase(LiveTVParameter param, SourceType msoSource, string ipControl, string selectedMVPD, ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            // Applies only when the provider source type equals the parameter's source type.
            // Otherwise it returns false and the MBR rule decides.
            if (msoSource == param.SourceType)
            {
                switch (selectedMVPD)
                {
                    // MVPD channel
                    case "livetv_twc":
                        {
                            FSLogger.Info($"Exceptional Case [TWC] force to set function & channel service");
                            if (ipControl == "MBR")
                            {
                                funcService = FuncService.Mbr;
                                chService = ChannelService.PdbLiveTV;
                                pdbKey = selectedMVPD;
                            }
                        }
                        // Returns true even when IP control is not MBR, which leaves the outputs
                        // as they were before the call and skips the MBR rule. For livetv_twc with
                        // IP control set to IP, the result stays Unknown, Unknown and null.
                        return true;
                    // IP channel
                    case "livetv_dish":
                    case "livetv_directv":
                        {
                            FSLogger.Info($"Exceptional Case [Dish or DirecTV] force to set function & channel service");
                            if (ipControl == "IP")
                            {
                                funcService = FuncService.Http;
                                chService = ChannelService.PdbLiveTV;
                                pdbKey = selectedMVPD;
                            }
                        }
                        // Dish and DirecTV follow the same pattern: only IP control of IP binds
                        // Http with the MVPD as key, yet true is returned in every case.
                        return true;
                    default: break;
                }
            }

            return false;
        }

        private static void CheckServiceMbrCase(LiveTVParameter param, SourceType msoSource, string ipControl, string selectedMVPD, bool defaultDisclaimer, ref FuncService funcService, ref ChannelService chService, ref string pdbKey)
        {
            // The function service is Mbr whether or not the conditions below hold.
            funcService = FuncService.Mbr;
            // The selected MVPD must name this HDMI port: with HdmiPort 2 only livetv_mbr_2
            // matches, and livetv_mbr_1 gives ContextAware.
            if (msoSource == param.SourceType && defaultDisclaimer == true && ipControl == "MBR" && selectedMVPD == $"livetv_mbr_{param.HdmiPort}")
            {
                chService = ChannelService.PdbLiveTV;
                pdbKey = selectedMVPD;
            }
            else
            {
                chService = ChannelService.ContextAware;
            }
        }
    }
}
