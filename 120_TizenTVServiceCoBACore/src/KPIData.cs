/*
 * Turns one home-screen interaction, described by the public fields, into an event name, a
 * category code and a description string. Callers set the fields and then call GetEventInformation
 * with a TcNameType. That method picks the name and code and hands off to one builder per event
 * kind. Each builder joins "key=value;" pairs through Combine and appends the sign-in flag from
 * DefaultDescription. It then drops the final ';' and wraps the text in braces. A few builders
 * also read live data from Vdb, LauncherListManager and SourceManager, and some return a null
 * description instead of throwing.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// The builders only read the fields and never write them, so one filled instance can be
    /// serialized more than once, or under several event kinds, with the same result.
    /// </summary>
    internal class KPIData
    {
        /// <summary>
        /// Only GetEventInformation maps these values to output. SHOW_PIG, VW_SHOW_PIG and NONE
        /// have no case there, so they produce the name "NONE", the category "NONE" and an empty
        /// description.
        /// </summary>
        public enum TcNameType
        {
            SELECT_LAUNCHER = 0,
            SELECT_MOVE,
            DEL_LAUNCHER,
            SELECT_ADDTOHOME,
            SELECT_MAXPOP,
            DISABLE_TVPLUS,
            IMPRESSION_MEDIA,
            SELECT_PIG,
            VW_SELECT_PIG,
            SHOW_PIG,
            VW_SHOW_PIG,
            CONTENT_CLICK_HOME,
            VW_CONTENT_CLICK_HOME,
            CONTENT_IMPRESSION_HOME,
            VW_CONTENT_IMPRESSION_HOME,
            GROUP_IMPRESSION_HOME,
            LANDING_MEDIA,
            LANDING_SIDEBAR,
            SELECT_ICON,
            SELECT_SHORTCUT,
            VW_SELECT_SHORTCUT,
            MENU,
            VW_MENU,
            NONE,
        }

        public TcNameType TcName = TcNameType.NONE;
        /// <summary>
        /// Emitted as "inref" by ShowMedia, HideMedia, SelectIcon, SelectShortcut and HideMenu.
        /// Unless a caller overwrites it, those events carry "inref=shkey".
        /// </summary>
        public string InReference = "shkey";
        public string ExtraReference = null;
        public string BarReference = null;

        /// <summary>
        /// Integer fields go through ToString, which is never empty. So Combine always emits a real
        /// value for them, for example "tilecnt=0;" on an untouched instance.
        /// </summary>
        public int TileCount = 0;
        public int OrigianlPositionIndex = 0;
        public int PositionIndex = 0;
        public string ContentType = null;
        public string ContentInfo = null;
        public string TileID = null;

        /// <summary>
        /// Written out with the enum's ToString, so the default produces "rctype=NORMAL;".
        /// </summary>
        public RemoteType CurrentRemoteType = RemoteType.NORMAL;

        public string HideReason = null;
        public string BarHideReason = null;
        public int Duration = 0;
        /// <summary>
        /// Only the value 1 counts as set: HideMedia and HideMenu emit "y" for 1 and "n" for any
        /// other value, including 2 or -1.
        /// </summary>
        public int AutoStart = 0;
        public int AppBooting = 0;

        /// <summary>
        /// These are passed to Combine as already-joined strings; nothing here splits, checks or
        /// escapes them.
        /// </summary>
        public string TypeList = null;
        public string InfoList = null;
        public string IDList = null;

        public int RowNum = 0;
        public string RowTitles = null;
        public string RowIDs = null;

        /// <summary>
        /// Emitted as "target_group" by ShowMedia and HideMedia.
        /// </summary>
        public string ugTargetGruop = null;
        /// <summary>
        /// Defaults to the literal text "null" rather than a null reference. An unset click type
        /// therefore comes out as "clicktype=null;", not the "clicktype= ;" that Combine writes for
        /// empty values.
        /// </summary>
        public string ClickType = "null";
        public string SourceType = null;
        public string SourceInfo = null;
        public int TimeFocus = 0;

        public string GroupPos = null;
        public string GroupTitle = null;
        public string ContentPos = null;
        public string ContentTitles = null;

        public string ActionInfo = null;

        /// <summary>
        /// Read only by SelectShortcut and HideMenu, as the a-prefixed keys such as "atilecnt" and
        /// "aposidx".
        /// </summary>
        public int AccCount = 0;
        public int SecCount = 0;
        public int AccPos = 0;
        public string AccType = null;
        public string AccInfo = null;
        public string AccSecInfo = null;
        public string AccTypeList = null;
        public string AccInfoList = null;


        /// <summary>
        /// Fills all three out values for every enum value. desc is null when SelectMove gets the
        /// "auto" reference, or when a try/catch builder fails, so callers must accept a null
        /// description. SELECT_LAUNCHER and SELECT_ICON share category EV001.
        /// </summary>
        public void GetEventInformation(TcNameType tcName, out string eventName, out string category, out string desc)
        {
            desc = "";

            switch (tcName)
            {
                case TcNameType.SELECT_LAUNCHER:
                    eventName = "SELECT_LAUNCHER";
                    category = "EV001";
                    SelectLauncher(out desc);
                    break;

                case TcNameType.SELECT_MOVE:
                    // A move whose ExtraReference is "apps" or "source" is reported as an
                    // add-to-home event (EV005) and built by SelectAddToHome. The static
                    // String.Equals returns false for a null ExtraReference, so null falls through
                    // to the plain move.
                    if (String.Equals(this.ExtraReference, "apps") || String.Equals(this.ExtraReference, "source"))
                    {
                        eventName = "SELECT_ADDTOHOME";
                        category = "EV005";
                        this.SelectAddToHome(out desc);
                    }
                    else
                    {
                        eventName = "SELECT_MOVE";
                        category = "EV003";
                        SelectMove(out desc);
                    }
                    break;

                case TcNameType.DEL_LAUNCHER:
                    eventName = "DEL_LAUNCHER";
                    category = "EV004";
                    DeleteLauncher(out desc);
                    break;

                case TcNameType.SELECT_ADDTOHOME:
                    eventName = "SELECT_ADDTOHOME";
                    category = "EV005";
                    SelectAddToHome(out desc);
                    break;

                case TcNameType.SELECT_MAXPOP:
                    eventName = "SELECT_MAXPOP";
                    category = "EV008";
                    SelectMaxPop(out desc);
                    break;

                case TcNameType.DISABLE_TVPLUS:
                    eventName = "DISABLE_TVPLUS";
                    category = "EV013";
                    // DisableTVPlus takes the index as a parameter; the only caller here passes
                    // PositionIndex.
                    DisableTVPlus(out desc, PositionIndex);
                    break;

                case TcNameType.IMPRESSION_MEDIA:
                    eventName = "IMPRESSION_MEDIAHOME";
                    category = "EV101";
                    ShowMedia(out desc);
                    break;

                case TcNameType.SELECT_PIG:
                    eventName = "SELECT_PIG";
                    category = "EV102";
                    SelectPIG(out desc);
                    break;

                case TcNameType.VW_SELECT_PIG:
                    eventName = "VW_SELECT_PIG";
                    category = "EV102_VW";
                    SelectPIG(out desc, true);
                    break;

                case TcNameType.CONTENT_CLICK_HOME:
                    eventName = "CONTENT_CLICK_HOME";
                    category = "EV911";
                    ContentClick(out desc);
                    break;

                case TcNameType.VW_CONTENT_CLICK_HOME:
                    eventName = "VW_CONTENT_CLICK_HOME";
                    category = "EV911_VW";
                    ContentClick(out desc, true);
                    break;

                case TcNameType.CONTENT_IMPRESSION_HOME:
                    eventName = "CONTENT_IMPRESSION_HOME";
                    category = "EV912";
                    ContentImpression(out desc);
                    break;

                case TcNameType.VW_CONTENT_IMPRESSION_HOME:
                    eventName = "VW_CONTENT_IMPRESSION_HOME";
                    category = "EV912_VW";
                    ContentImpression(out desc, true);
                    break;

                case TcNameType.GROUP_IMPRESSION_HOME:
                    eventName = "GROUP_IMPRESSION_HOME";
                    category = "EV913";
                    GroupImpression(out desc);
                    break;

                case TcNameType.LANDING_MEDIA:
                    eventName = "LANDING_MEDIAHOME";
                    category = "PG101";
                    HideMedia(out desc);
                    break;

                case TcNameType.LANDING_SIDEBAR:
                    eventName = "LANDING_SIDEBAR";
                    category = "PG201";
                    HideSideBar(out desc);
                    break;

                case TcNameType.SELECT_ICON:
                    eventName = "SELECT_ICON";
                    category = "EV001";
                    SelectIcon(out desc);
                    break;

                case TcNameType.SELECT_SHORTCUT:
                    eventName = "SELECT_SHORTCUT";
                    category = "EV002";
                    SelectShortcut(out desc);
                    break;

                case TcNameType.VW_SELECT_SHORTCUT:
                    eventName = "VW_SELECT_SHORTCUT";
                    category = "EV002_VW";
                    SelectShortcut(out desc, true);
                    break;

                case TcNameType.MENU:
                    eventName = "MENU";
                    category = "PG001";
                    HideMenu(out desc);
                    break;

                case TcNameType.VW_MENU:
                    eventName = "VW_MENU";
                    category = "PG001_VW";
                    HideMenu(out desc, true);
                    break;


                // Covers SHOW_PIG, VW_SHOW_PIG and NONE.
                default:
                    eventName = "NONE";
                    category = "NONE";
                    desc = "";
                    break;
            }
        }


        /// <summary>
        /// Pair order is tilecnt, posidx, ctype, tileid, rctype, then ssoact, then cinfo last. For
        /// example, with 5 tiles, index 2 and null other strings, signed out, the result is
        /// "{tilecnt=5;posidx=2;ctype= ;tileid= ;rctype=NORMAL;ssoact=0;cinfo= }".
        /// </summary>
        public void SelectLauncher(out string desc)
        {
            desc = Combine("tilecnt", this.TileCount.ToString()) +
                        Combine("posidx", this.PositionIndex.ToString()) +
                        Combine("ctype", this.ContentType) +
                        Combine("tileid", this.TileID) +
                        Combine("rctype", this.CurrentRemoteType.ToString());

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc += Combine("cinfo", this.ContentInfo);
            // Combine ends every pair with ';' and at least the ssoact pair is always present. So
            // the last ';' is the trailing separator even when a value contains ';' itself, and
            // LastIndexOf never returns -1 here.
            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        public void SelectMove(out string desc)
        {
            // An "auto" edit reference yields a null description instead of a string; the other
            // fields are ignored in that case.
            if (String.Equals("auto", this.ExtraReference))
            {
                desc = null;
            }
            else
            {
                FSLogger.DebugC($"");
                desc = Combine("tilecnt", this.TileCount.ToString()) +
                Combine("oposidx", this.OrigianlPositionIndex.ToString()) +
                Combine("posidx", this.PositionIndex.ToString()) +
                Combine("ctype", this.ContentType) +
                Combine("tileid", this.TileID) +
                Combine("editref", this.ExtraReference);

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc += Combine("cinfo", this.ContentInfo);
                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
        }

        public void DeleteLauncher(out string desc)
        {
            desc = Combine("tilecnt", this.TileCount.ToString()) +
                   Combine("posidx", this.PositionIndex.ToString()) +
                   Combine("ctype", this.ContentType) +
                   Combine("tileid", this.TileID) +
                   Combine("editref", this.ExtraReference);

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc += Combine("cinfo", this.ContentInfo);
            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        /// <summary>
        /// Unlike the launcher builders, cinfo sits before tileid here and before ssoact, and the
        /// reference goes out as "addref" rather than "editref".
        /// </summary>
        public void SelectAddToHome(out string desc)
        {
            desc = Combine("tilecnt", this.TileCount.ToString()) +
                        Combine("posidx", this.PositionIndex.ToString()) +
                        Combine("ctype", this.ContentType) +
                        Combine("cinfo", this.ContentInfo) +
                        Combine("tileid", this.TileID) +
                        Combine("addref", this.ExtraReference);

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        public void SelectMaxPop(out string desc)
        {
            // The description holds only the sign-in flag, for example "{ssoact=1}".
            DefaultDescription(out desc);
            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        public void DisableTVPlus(out string desc, int idx)
        {
            desc = Combine("posidx", idx.ToString());

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        public void ShowMedia(out string desc)
        {
            // ssoact falls between inref and the target-group and version pairs, so it is not last
            // here.
            desc = Combine("inref", this.InReference);

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc += Combine("target_group", this.ugTargetGruop) +
                    Combine("ug_app_version", GetUGVersion());

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        /// <summary>
        /// Most pairs come from fields, but csctypelist, bannertype, recenttype and tilecnt are
        /// read live when this runs. Any exception on the way is logged and the description becomes
        /// null.
        /// </summary>
        public void HideMedia(out string desc)
        {
            try
            {
                // bannertype and recenttype use ?. so a missing Vdb key becomes null, which
                // Combine turns into "bannertype= ;".
                desc = Combine("inref", this.InReference) +
                       Combine("csctypelist", GetSourceList()) +
                       Combine("bannertype", Vdb.GetInstance().DataCustomKey("bannertype")?.ToString()) +
                       Combine("recenttype", Vdb.GetInstance().DataCustomKey("recenttype")?.ToString()) +
                       Combine("tilecnt", LauncherListManager.GetInstance().GetCurrentList("Media").Count.ToString()) +
                       Combine("ctypelist", this.TypeList) +
                       Combine("cinfolist", this.InfoList) +
                       Combine("tileidlist", this.IDList) +
                       Combine("row_num", RowNum.ToString()) +
                       Combine("rowlist", this.RowTitles) +
                       Combine("du", this.Duration.ToString()) +
                       Combine("opt", (this.AutoStart == 1 ? "y" : "n")) +
                       Combine("appbooting", (this.AppBooting == 1 ? "y" : "n")) +
                       Combine("hidereason", this.HideReason) +
                       Combine("seltype", this.ContentType) +
                       Combine("rctype", this.CurrentRemoteType.ToString());

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc += Combine("target_group", this.ugTargetGruop) +
                        Combine("ug_app_version", GetUGVersion()) +
                        Combine("row_identifier", string.IsNullOrEmpty(this.RowIDs) ? "null" : this.RowIDs);

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        /// <summary>
        /// Reuses general fields under sidebar keys: PositionIndex as posi_icon, TileCount as
        /// icon_num, IDList as iconlist and TileID as iconinfo.
        /// </summary>
        public void HideSideBar(out string desc)
        {
            try
            {
                desc = Combine("bar_ref", this.BarReference) +
                       Combine("posi_icon", this.PositionIndex.ToString()) +
                       Combine("icon_num", this.TileCount.ToString()) +
                       Combine("iconlist", this.IDList) +
                       Combine("iconinfo", this.TileID) +
                       Combine("bar_hidereason", this.BarHideReason);

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        /// <summary>
        /// The vw variant inserts content_title, taken from ContentType, and ch_info, taken from
        /// ContentInfo, between clicktype and the source pairs.
        /// </summary>
        public void SelectPIG(out string desc, bool vw = false)
        {
            try
            {
                desc = Combine("clicktype", ClickType);
                if (vw)
                {
                    desc += Combine("content_title", ContentType) +
                            Combine("ch_info", ContentInfo);
                }
                desc += Combine("sctype", SourceType) +
                    Combine("scinfo", SourceInfo) +
                    Combine("timefocus", TimeFocus.ToString());

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        /// <summary>
        /// timefocus is appended after ssoact, so it is the final pair and loses its ';' to the
        /// trim below.
        /// </summary>
        public void ContentClick(out string desc, bool vw = false)
        {
            try
            {
                desc = Combine("group_title", GroupTitle) +
                    Combine("group_pos", GroupPos) +
                    Combine("entity_pos", ContentPos) +
                    Combine("action_info", ActionInfo);
                if (vw)
                {
                    desc += Combine("entity_title", ContentTitles);
                }

                desc += Combine("clicktype", ClickType);

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc + Combine("timefocus", TimeFocus.ToString());

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        /// <summary>
        /// Like ContentClick without action_info, clicktype or timefocus; vw adds entity_title.
        /// </summary>
        public void ContentImpression(out string desc, bool vw = false)
        {
            try
            {
                desc = Combine("group_title", GroupTitle) +
                    Combine("group_pos", GroupPos) +
                    Combine("entity_pos", ContentPos);
                if (vw)
                {
                    desc += Combine("entity_title", ContentTitles);
                }

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        /// <summary>
        /// Only the group title and position plus the sign-in flag.
        /// </summary>
        public void GroupImpression(out string desc)
        {
            try
            {
                desc = Combine("group_title", GroupTitle) +
                    Combine("group_pos", GroupPos);

                string ssoDesc = "";
                DefaultDescription(out ssoDesc);
                desc += ssoDesc;

                desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
                desc = "{" + desc + "}";
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                desc = null;
            }
        }

        public void SelectIcon(out string desc)
        {
            desc = Combine("inref", this.InReference) +
                    Combine("cinfo", this.ContentInfo) +
                    Combine("rctype", this.CurrentRemoteType.ToString());

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        public void SelectShortcut(out string desc, bool vw = false)
        {
            // The vw variant adds acinfo just before rctype; the plain variant leaves AccInfo out
            // entirely.
            desc = Combine("inref", this.InReference) +
                    Combine("cinfo", this.ContentInfo) +
                    Combine("atilecnt", this.AccCount.ToString()) +
                    Combine("aposidx", this.AccPos.ToString()) +
                    Combine("asecinfo", this.AccSecInfo) +
                    Combine("actype", this.AccType);

            if (vw)
            {
                desc += Combine("acinfo", this.AccInfo);
            }

            desc += Combine("rctype", this.CurrentRemoteType.ToString());

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        /// <summary>
        /// Emits the hide reason under the key "hidreason", unlike HideMedia's "hidereason"; the
        /// keys are written exactly as spelled here.
        /// </summary>
        public void HideMenu(out string desc, bool vw = false)
        {
            desc = Combine("inref", this.InReference) +
                    Combine("du", this.Duration.ToString()) +
                    Combine("acinfolist", this.AccInfoList) +
                    Combine("cinfo", this.ContentInfo);

            desc += Combine("actypelist", this.AccTypeList) +
                        Combine("hidreason", this.HideReason) +
                        Combine("opt", (this.AutoStart == 1 ? "y" : "n")) +
                        Combine("appbooting", (this.AppBooting == 1 ? "y" : "n")) +
                        Combine("rctype", this.CurrentRemoteType.ToString());

            string ssoDesc = "";
            DefaultDescription(out ssoDesc);
            desc += ssoDesc;

            desc = desc.Substring(0, desc.LastIndexOf(';')); //remove last ';'
            desc = "{" + desc + "}";
        }

        #region Private
        /// <summary>
        /// Maps each current source's category to a short token and joins them with '|'. Categories
        /// outside the six listed are skipped. For example, a cable box and a PC give "stb|pc", and
        /// the order follows the dictionary's enumeration.
        /// </summary>
        private string GetSourceList()
        {
            string sourceList = "";

            Dictionary<string, SourceInfo> sList;
            SourceManager.GetInstance().GetCurrentSourceInfoList(out sList);
            foreach (var item in sList)
            {
                switch (item.Value.SourceCategory)
                {
                    case SourceCategory.CABLE_BOX:
                        sourceList += "stb|";
                        break;
                    case SourceCategory.DISC_PLAYER:
                        sourceList += "bd|";
                        break;
                    case SourceCategory.GAME_CONSOLE:
                        sourceList += "game console|";
                        break;
                    case SourceCategory.HOME_THEATER:
                        sourceList += "hts|";
                        break;
                    case SourceCategory.OTT:
                        sourceList += "ott|";
                        break;
                    case SourceCategory.PC:
                        sourceList += "pc|";
                        break;
                }
            }

            // Strips the trailing '|' left by the last token. When no source matched, the text
            // "null" is returned rather than an empty string.
            if (!string.IsNullOrEmpty(sourceList))
            {
                sourceList = sourceList.Substring(0, sourceList.LastIndexOf('|'));
            }
            else
            {
                sourceList = "null";
            }
            return sourceList;
        }

        /// <summary>
        /// A value that is null or empty becomes "key= ;", with a space and no value, so the key
        /// still appears. For example, Combine("tileid", null) gives "tileid= ;" and
        /// Combine("tileid", "7") gives "tileid=7;".
        /// </summary>
        private string Combine(string s1, string s2)
        {
            if (!String.IsNullOrEmpty(s2))
            {
                return s1 + "=" + s2 + ";";
            }
            else
            {
                FSLogger.DebugC("%s1 is null or empty", s1);
                return s1 + "= ;";
            }
        }

        /// <summary>
        /// Gives "ssoact=1;" when SsoUtil reports a login and "ssoact=0;" otherwise. If the login
        /// check throws, the flag falls back to 0, so every builder still gets this pair.
        /// </summary>
        private void DefaultDescription(out string desc)
        {
            try
            {
                var state = SsoUtil.IsLogin() ? 1 : 0;
                desc = Combine("ssoact", state.ToString());
            }
            catch (Exception)
            {
                desc = Combine("ssoact", "0");
            }
        }
        /// <summary>
        /// A missing or empty Vdb value is returned as the text "null", so the version pair never
        /// comes out blank.
        /// </summary>
        private string GetUGVersion()
        {
            string ugVer = Vdb.GetInstance().DataCustomKey("ug_app_version")?.ToString();
            return string.IsNullOrEmpty(ugVer) ? "null" : ugVer;
        }
        #endregion
    }
}
