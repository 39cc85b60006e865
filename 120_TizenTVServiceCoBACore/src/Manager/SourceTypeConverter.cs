/*
 * Converts between HDMI source types and 1-based port numbers, and answers whether a given HDMI
 * port is configured as micro HDMI. Port mapping is a fixed switch over HDMI1 to HDMI8; anything
 * else maps to 0 or SourceType.Undefined. The micro HDMI check turns a port into a single bit
 * (port n becomes 2^(n-1)) and tests it against a per-port bit sum read from system configuration.
 * Both configuration values and the per-source bits are cached in static fields after the first
 * successful computation.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Config;
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public static class SourceTypeConverter
    {
        /// <summary>
        /// Returns 1 to 8 for HDMI1 to HDMI8 and 0 for any other source type, logging the invalid
        /// case; 0 is the sentinel that GetHdmiBitValue tests with &gt; 0.
        /// </summary>
        public static int GetHdmiPortIndex(SourceType sourceType)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            int HdmiPortIndex = 0;
            switch (sourceType)
            {
    
                case SourceType.HDMI1:
                    HdmiPortIndex = 1;
                    break;
                case SourceType.HDMI2:
                    HdmiPortIndex = 2;
                    break;
                case SourceType.HDMI3:
                    HdmiPortIndex = 3;
                    break;
                case SourceType.HDMI4:
                    HdmiPortIndex = 4;
                    break;
                case SourceType.HDMI5:
                    HdmiPortIndex = 5;
                    break;
                case SourceType.HDMI6:
                    HdmiPortIndex = 6;
                    break;
                case SourceType.HDMI7:
                    HdmiPortIndex = 7;
                    break;
                case SourceType.HDMI8:
                    HdmiPortIndex = 8;
                    break;
                default:
                    FSLogger.DebugC("Invalid HDMI Source Type %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(sourceType));
                    break;
            }
            return HdmiPortIndex;
        }

        /// <summary>
        /// The inverse of GetHdmiPortIndex: 1 to 8 give HDMI1 to HDMI8, and any other index,
        /// including 0, gives SourceType.Undefined.
        /// </summary>
        public static SourceType GetHdmiSourceType(int portIndex)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            SourceType sourceType = SourceType.Undefined;
            switch (portIndex)
            {
                case 1:
                    sourceType = SourceType.HDMI1;
                    break;
                case 2:
                    sourceType = SourceType.HDMI2;
                    break;
                case 3:
                    sourceType = SourceType.HDMI3;
                    break;
                case 4:
                    sourceType = SourceType.HDMI4;
                    break;
                case 5:
                    sourceType = SourceType.HDMI5;
                    break;
                case 6:
                    sourceType = SourceType.HDMI6;
                    break;
                case 7:
                    sourceType = SourceType.HDMI7;
                    break;
                case 8:
                    sourceType = SourceType.HDMI8;
                    break;
                default:
                    FSLogger.DebugC("Invalid HDMI Port Index %d1", portIndex);
                    break;
            }
            return sourceType;
        }

        /// <summary>
        /// Null means not yet read; these are set only after a successful configuration read.
        /// </summary>
        static bool? isReplacedWithMicroHdmi = null;
        static int? bitSumOfReplacedWithMicroHdmi = null;
        static Dictionary<SourceType, int> mapHdmiBit = new Dictionary<SourceType, int>();
        /// <summary>
        /// Reads the feature flag on first use and caches it. On an exception it returns false
        /// without caching, so the read is retried on the next access.
        /// </summary>
        public static bool IsReplacedWithMicroHdmi
        {
            get
            {
                if (isReplacedWithMicroHdmi == null)
                {
                    try
                    {
                        isReplacedWithMicroHdmi = system_info.GetCustomBoolean("com.quavilor/featureconf/hdmi.replace_with_mirco_hdmi");
                        FSLogger.DebugC("[hdmi.replace_with_mirco_hdmi => %s1]", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, isReplacedWithMicroHdmi.Value ? "T" : "F");
                    }
                    catch(Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[IsReplaedWithMicroHdmi] - %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ex.Message);
                        return false;
                    }
                }
                return isReplacedWithMicroHdmi.Value;
            }
        }
        /// <summary>
        /// Uses the same caching scheme for the per-port bit sum, where a set bit n-1 marks HDMI
        /// port n. A failed read returns 0, meaning no port, and is retried on the next access.
        /// </summary>
        public static int GetBitSumOfReplacedWithMicroHdmi
        {
            get
            {
                if (bitSumOfReplacedWithMicroHdmi == null)
                {
                    try
                    {
                        bitSumOfReplacedWithMicroHdmi = system_info.GetCustomInt("com.quavilor/featureconf/hdmi.replace_with_micro_hdmi_by_port");
                        FSLogger.DebugC("[hdmi.replace_with_micro_hdmi_by_port => %d1]", bitSumOfReplacedWithMicroHdmi.Value);
                    }
                    catch(Exception ex)
                    {
                        FSLogger.ErrorC("Exception:[GetBitSumOfReplacedWithMicroHdmi] - %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ex.Message);
                        return 0;
                    }
                }
                return bitSumOfReplacedWithMicroHdmi.Value;
            }
        }
        /// <summary>
        /// True only for an HDMI source whose bit is set in the bit sum. Example with bit sum 5
        /// (binary 101): HDMI1 has bit 1, so it is true; HDMI2 has bit 2, and 5 &amp; 2 = 0, so it
        /// is false; HDMI3 has bit 4, so it is true. A non-HDMI source has bit value 0 and is
        /// rejected before the mask test.
        /// </summary>
        public static bool CheckReplacedWithMicroHdmi(SourceType sourceType)
        {
            int HdmiSourceBitValue = GetHdmiBitValue(sourceType);
            return HdmiSourceBitValue != 0 && (GetBitSumOfReplacedWithMicroHdmi & HdmiSourceBitValue) == HdmiSourceBitValue;
        }
        /// <summary>
        /// Computes 2^(port-1) once per HDMI source and keeps it, e.g. HDMI4 gives port 4 and bit
        /// 8, HDMI8 gives 128. Non-HDMI sources are never cached, so they return 0 and repeat the
        /// port lookup and its log on every call.
        /// </summary>
        static int GetHdmiBitValue(SourceType sourceType)
        {
            if (!mapHdmiBit.ContainsKey(sourceType))
            {
                int hdmiPortIndex = GetHdmiPortIndex(sourceType);
                if(hdmiPortIndex > 0)
                {
                    mapHdmiBit.Add(sourceType, (int) Math.Pow(2, hdmiPortIndex - 1));
                }
            }
            return mapHdmiBit.ContainsKey(sourceType) ? mapHdmiBit[sourceType] : 0;
        }
    }
}
