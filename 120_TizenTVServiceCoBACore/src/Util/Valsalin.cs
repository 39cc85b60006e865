using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.System.Config;
using Tizen.TV.Security.CA;

namespace Tizen.TV.Service.CoBA.Core.Util
{
 /// <summary>
 /// The Valsalin Feature Class
 /// </summary>
 public sealed class Valsalin
 {
    #region external methods
    /// <summary>
    /// Show Valsalin Popup
    /// </summary>
    /// <returns>the valsalin popup process success/fail</returns>
    public static bool ShowPopup()
    {
        // The privilege check runs outside the try, so anything it throws reaches the caller
        // instead of the fallback below.
        FSPrivilegeUtil.PrivilegeChecker();
        try
        {
            // When the feature is off, this returns false without sending a CA request or touching
            // the launcher window.
            if(IsRunning() == false) return false;
            int country = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_COUNTRY, out country);
            SystemInfoCountryE systemInfoCountry = (SystemInfoCountryE)country;
            FSLogger.Debug("KEY_COUNTRY: " + country +" /systemInfoCountry: " + FSLogger.GetEnumName(systemInfoCountry));
            if (systemInfoCountry != SystemInfoCountryE.Netherlands) FSLogger.Error("Country " + FSLogger.GetEnumName( systemInfoCountry) + " is NOT Support Valsalin");
            FSLogger.Info("Valsalin AskRelease");
            return ValsalinAskRelease();
        }
        catch (Exception e)
        {
            // Only failures in the steps above end up here, because ValsalinAskRelease catches its
            // own exceptions. The window is still hidden and true is returned.
            FSLogger.Error("Failed to Valsalin AskRelease " + e.Message);
            BPIFactory.GetInstance().SetWindowVisible(false, false);
            return true;
        }
    }
    /// <summary>
    /// Check that the launcher needs to do Valsalin. 
    /// </summary>
    /// <returns>True if needs to be Valsalin.</returns>
    public static bool IsRunning()
    {
        FSPrivilegeUtil.PrivilegeChecker();
        int enableTmp;
        bool enable;
        //get boolean value from new config
        if (FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_VALSALIN_ENABLED, out enableTmp) == true)
        {
            // The integer key wins whenever it can be read. Any nonzero value enables the feature,
            // e.g. 2 gives true and 0 gives false.
            FSLogger.Info("Valsalin IntKey " + (enableTmp != (int)0 ? "T" : "F"));
            enable = (enableTmp == (int)0 ? false : true);
            return enable;
        }
        //get boolean value from old config if new config is failed
        else
        {
            // The older boolean key is read only when the integer key cannot be read. If neither
            // can be read, the feature counts as disabled.
            if (FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.ViraConnectEnable, out enable) == true)
            {
                FSLogger.Info("Valsalin BoolKey " + (enable? "T" : "F"));
                return enable;
            }
            else
            {
                FSLogger.Info("No Valsalin Key");
            }
        }

        return false;
    }
     #endregion external methods

    #region private methods
    /// <summary>
    /// Returns true only after SendAskRelease completes and the window is hidden. A null CA handle
    /// or an exception returns false and leaves the window visible.
    /// </summary>
    private static bool ValsalinAskRelease()
    {
        try
        {
            General caGeneral = Tizen.TV.Security.CA.API.GetGeneral();
            if(caGeneral == null) 
            {
                FSLogger.Error("caGeneral is NULL");
                return false;
            }
            // The release is requested before the window is hidden, so if this call throws, the
            // launcher stays visible.
            caGeneral.SendAskRelease();
            BPIFactory.GetInstance().SetWindowVisible(false, false);
            FSLogger.Error("SendAskRelease OK");
            return true;
        }
        catch (Exception e)
        {
            FSLogger.Error("Failed to CA API AskRelease " + e.Message);   
            return false;     
        }
    }
     #endregion private methods
 }
}
