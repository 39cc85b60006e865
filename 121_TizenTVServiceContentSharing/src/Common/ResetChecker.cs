/*
 * Detects whether a factory or service reset happened since the last recorded run by comparing two
 * reset counters read from vconf with the copies saved in a history file. Callers check with
 * CheckReset and then record the current counters with UpdateHistory, so the next check sees no
 * change until a counter grows again.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.Common;
using System.Globalization;

namespace Tizen.TV.Service.ContentSharing.Common {
 internal partial class
 ResetChecker
 {
    private static string HistoryFile = "/home/owner/share/.coss-reset";
    private static string FactoryResetVconf = "db/factory/factory_reset_count";
    private static string ServiceResetVconf = "db/factory/service_reset_count";

    private bool LegacyMode = false;

    public ResetChecker()
    {
      var ret = Vconf.GetInt(FactoryResetVconf, out int factoryResetCount);
      FSLogger.Info($"[CoSS] ret = {ret}, factoryResetCount = {factoryResetCount}");
    }

    public bool CheckReset()
    {
      FSLogger.Info($"[CoSS] CheckReset LegacyMode:{LegacyMode}");
      bool result = false;
      if (LegacyMode) {
        result = CheckLegacyReset();
      } else {
        // With no history file, as on the first run or after a failed read or write deleted it, a
        // reset is reported.
        if (!FSFile.Exists(HistoryFile)) {
          FSLogger.Error($"[CoSS] History File not exist. return true");
          return true;
        }
        using (FSStreamReader reader = new FSStreamReader(HistoryFile)) {
          try {
            // The factory count is on the first line and the service count on the second, the
            // order UpdateHistory writes them; a missing or non-numeric line throws into the
            // catch.
            int historyFactory = int.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            int historyService = int.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            Vconf.GetInt(FactoryResetVconf, out int vconfFactory);
            Vconf.GetInt(ServiceResetVconf, out int vconfService);
            FSLogger.Info($"[CoSS] FactoryReset => History : {historyFactory}, Vconf : {vconfFactory}");
            FSLogger.Info($"[CoSS] ServiceReset => History : {historyService}, Vconf : {vconfService}");
            // For example, history 3 and 0 against vconf 4 and 0 reports a reset; equal or smaller
            // counters report none.
            if (vconfFactory > historyFactory) {
              result = true;
            } else if (vconfService > historyService) {
              result = true;
            }
          } catch (Exception e) {
            // A corrupt file is deleted and false is returned, so the next check finds no file and
            // reports a reset.
            FSFile.Remove(HistoryFile);
            FSLogger.Exception(e);
          }
        }
      }
      return result;
    }

    public void UpdateHistory()
    {
      FSLogger.Info($"[CoSS] IsReset UpdateHistory:{LegacyMode}");
      if (LegacyMode) {
        UpdateLegacyReset();
      } else {
        try {
          Vconf.GetInt(FactoryResetVconf, out int vconfFactory);
          Vconf.GetInt(ServiceResetVconf, out int vconfService);
          using (FSStreamWriter writer = new FSStreamWriter(HistoryFile)) {
            writer.WriteLine(vconfFactory.ToString());
            writer.WriteLine(vconfService.ToString());
          }
        } catch (Exception e) {
          // Deleting the file after a failed write makes the next CheckReset report a reset
          // instead of reading a partial record.
          FSFile.Remove(HistoryFile);
          FSLogger.Exception(e);
        }
      }
    }

    private void UpdateLegacyReset()
    {
    }

    /// <summary>
    /// The legacy mode keeps no history (UpdateLegacyReset stores none), so no reset is seen.
    /// </summary>
    private bool CheckLegacyReset()
    {
      return false;
    }
  }
}
