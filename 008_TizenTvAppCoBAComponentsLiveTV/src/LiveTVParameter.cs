/*
 * Turns a LiveTV source string into a parameter object and maps that source to a platform
 * SourceType. ResolveSourceValue fills the fields in a fixed order: ParseSource sets Source first,
 * and the HDMI port, MBR index and TVKey id are then derived from the string and that Source. The
 * SourceType property and GetSourceType both map a source to a SourceType, but only GetSourceType
 * maps TVPlus and TVKey to TV, and only the property maps RVU to Mvdp.
 */
using System;
using System.Globalization;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    ///  The Structure for LiveTV's parameter
    /// </summary>
    public class LiveTVParameter
    {
        public ParamSource Source = ParamSource.Unknown;
        public int HdmiPort = 0;

        /// <summary>
        /// -1 means no MBR activity index; it stays so unless the source is HDMI and the value
        /// contains a slash.
        /// </summary>
        public int MbrIndex = -1;

        public string MVPDName = null;

        public string TVKeyID = null;

        public SourceType SourceType
        {
            get
            {
                switch (this.Source)
                {
                    case ParamSource.RF:
                        return SourceType.TV;
                    case ParamSource.AV:
                        return SourceType.AV;
                    case ParamSource.COMP:
                        return SourceType.COMP;
                    case ParamSource.HDMI:
                        return SourceTypeConverter.GetHdmiSourceType(this.HdmiPort);
                    case ParamSource.RVU:
                        return SourceType.Mvdp;
                    default:
                        return SourceType.Undefined;
                }
            }
        }

        public static void ResolveSourceValue(string value, ref LiveTVParameter param)
        {
            FSLogger.InfoC("value : %s1", value);

            // Must run before the lines below, since each of them tests param.Source.
            param.Source = ParseSource(value);
            // The port is the single character after "HDMI", so "HDMI2/3" gives port 2;
            // ParseSource only returns HDMI for values of at least five characters, so index 4
            // exists.
            param.HdmiPort = (param.Source == ParamSource.HDMI) ? int.Parse(value.Substring(4, 1), NumberStyles.Any, CultureInfo.InvariantCulture) : 0;
            // For "HDMI2/3" the text after the last slash gives index 3.
            param.MbrIndex = ParseMbrActivityIndex(value, param);
            // The id is the text from index 6 on, so "TVKEY:abc" gives "abc"; Math.Min makes a
            // bare "TVKEY" give an empty string instead of throwing.
            param.TVKeyID = (param.Source == ParamSource.TVKey) ? value.Substring(Math.Min(6, value.Length)) : null;
        }

        public static ParamSource ParseSource(string value)
        {
            // Prefix checks are case-insensitive and need at least one character past the prefix,
            // so a bare "AV" or "HDMI" falls through to Unknown.
            if (value.Length >= 3 && value.Substring(0, 2).ToUpperInvariant().Equals("AV"))
            {
                return ParamSource.AV;
            }

            if (value.Length >= 5 && value.Substring(0, 4).ToUpperInvariant().Equals("COMP"))
            {
                return ParamSource.COMP;
            }

            if (value.Length >= 5 && value.Substring(0, 4).ToUpperInvariant().Equals("HDMI"))
            {
                return ParamSource.HDMI;
            }

            if (value.Length >= 5 && value.Substring(0, 5).ToUpperInvariant().Equals("TVKEY"))
            {
                return ParamSource.TVKey;
            }

            // These sources must match the whole value, with nothing appended.
            switch (value.ToUpperInvariant())
            {
                case "RF":
                    return ParamSource.RF;
                case "TVPLUS":
                    return ParamSource.TVPlus;
                case "RVU":
                    return ParamSource.RVU;
                default:
                    return ParamSource.Unknown;
            }
        }

        private static int ParseMbrActivityIndex(string value, LiveTVParameter param)
        {
            return (CanHaveMbrActivityIndex(param) && value.Contains("/"))
                ? int.Parse(value.Substring(value.LastIndexOf("/", StringComparison.InvariantCulture) + 1), NumberStyles.Number, CultureInfo.InvariantCulture)
                : -1;
        }

        private static bool CanHaveMbrActivityIndex(LiveTVParameter param)
        {
            // ParseSource never returns HDMI2 or HDMI3, so through ResolveSourceValue only HDMI
            // reaches true.
            return param.Source switch
            {
                ParamSource.HDMI or ParamSource.HDMI2 or ParamSource.HDMI3 => true,
                _ => false,
            };
        }

        public static SourceType GetSourceType(ParamSource paramSource, int hdmiPort)
        {
            switch (paramSource)
            {
                case ParamSource.RF:
                case ParamSource.TVPlus:
                case ParamSource.TVKey:
                    return SourceType.TV;
                case ParamSource.AV:
                    return SourceType.AV;
                case ParamSource.COMP:
                    return SourceType.COMP;
                case ParamSource.HDMI:
                    return SourceTypeConverter.GetHdmiSourceType(hdmiPort);
                default:
                    // RVU also lands here and becomes Undefined, unlike in the SourceType
                    // property.
                    FSLogger.ErrorC("Not supported source %s1", FSLogger.GetEnumName(paramSource));
                    return SourceType.Undefined;
            }
        }
    }
}
