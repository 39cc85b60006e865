/*
 * Builds the list of child component IDs for a preview channel layer. GetItems reads the section
 * ID from the owning component's parameter and asks a PreviewManager for that section's children.
 * It deserializes each child's data into a UIDataPreviewCh and keeps only children that have a
 * play URL, whose display window contains the current UTC time and which pass CheckChannelIsExist.
 * Each kept child becomes a Component.ComponentID under the preview channel class, built from the
 * source ID, the child ID and the parameter's extra-data string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Cache of component CompChLayerPDBLiveTV
    /// </summary>
    public class CacheChLayerPDBLiveTV : ComponentCache
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="component">base component</param>
        public CacheChLayerPDBLiveTV(CompChLayerPDBLiveTV component) : base(component)
        {
        }

        /// <summary>
        /// Get item of ChannelLayer specified by ParamPDBLiveTV
        /// </summary>
        /// <param name="items">returned items</param>
        /// <returns>result</returns>

        override public bool GetItems(out string[] items)
        {
            // The cache works only for a CompChLayerPDBLiveTV owner; any other component yields
            // false with items set to null.
            var component = m_component as CompChLayerPDBLiveTV;

            if (component == null)
            {
                items = null;
                return false;
            }

            string sectionId = component.Param.SectionID;
            items = null;

            // An empty section ID is recovered only for a multiview request whose parameter
            // refresh succeeds; in every other case the method returns false and items stays null.
            if (string.IsNullOrEmpty(sectionId))
            {
                if (component.Param.GetExtraActionType() == ActionType.MultiviewRequest && component != null &&
                    component.UpdateLiveTVParam())
                {
                    sectionId = component.Param.SectionID;
                    FSLogger.Debug("SectionID is updated[" + component.Param.SectionID + "]");
                }
                else
                {
                    FSLogger.Debug("SectionID is not updated");
                    return false;
                }
            }

            var previewManager = new PreviewManager();
            // Childs may return null; the null-conditional in the log and the null check below
            // then produce an empty but successful result.
            string[] child = previewManager.Childs(sectionId);
            FSLogger.Debug(string.Format("# of children on {0}: {1}", sectionId, child?.Length));

            var listResult = new List<string>();
            var sourceID = LiveTVUtil.GetLiveTVSourceID(component.Param.Source, component.Param.HdmiPort, component.Param.MbrIndex);
            var curUTCTime = LiveTVUtil.GetCurrentTimeStamp();

            FSLogger.Info("[Check children by Time] Current UTC Time : " + curUTCTime.ToString());

            if (child != null)
            {
                string extraDataString = LiveTVParameter.MakeExtraDataString(component.Param);

                foreach (string childJson in child)
                {
                    // Param.Num caps the number of kept children and is checked before each child
                    // is read; -1 means no cap. With Num 3 the loop stops as soon as three
                    // children have been added, and skipped children don't count toward the cap.
                    if (component.Param.Num != -1 && listResult.Count >= component.Param.Num)
                    {
                        FSLogger.Debug("Don't add more child");
                        break;
                    }

                    // Each child ID is passed to Data to get its JSON; a child whose data
                    // deserializes to null is skipped without logging.
                    UIDataPreviewCh data = LiveTVUtil.DeserializeJson<UIDataPreviewCh>(previewManager.Data(childJson));

                    if (data == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(data.action_play_url))
                    {
                        FSLogger.Error("action_play_url is null or empy");
                        continue;
                    }

                    // A missing extension or missing bound becomes 0, which for display_until
                    // means no end time in ProgramIsRunning and for display_from lets any positive
                    // current time pass the lower bound.
                    long utcFrom = Int64.Parse((data.extension?.display_from) ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);
                    long utcUntil = Int64.Parse((data.extension?.display_until) ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);

                    // Both checks must hold, and short-circuit evaluation means the channel lookup
                    // runs only for children inside their display window.
                    if (ProgramIsRunning(utcFrom, utcUntil, curUTCTime) && CheckChannelIsExist(data.action_play_url, component.Param.Source))
                    {
                        FSLogger.Info("    [Add  Child] " + childJson + " (title: " + data.title +
                            ", is_progress: " + data.extension?.is_progress +
                            string.Format(", display_from: {0}, display_until: {1}, remain: {2})",
                            data.extension?.display_from,
                            data.extension?.display_until,
                            utcUntil - curUTCTime));

                        // The instance part is plain concatenation: source ID "S", child "c1" and
                        // extra data "X" give "S.c1X". The skip branch below logs the same fields
                        // without adding an ID.
                        listResult.Add(Component.ComponentID("s/livetv.preview_ch.livetv", sourceID + "." + childJson + extraDataString));
                    }
                    else
                    {
                        FSLogger.Info("    [Skip Child] " + childJson + " (title: " + data.title +
                            ", is_progress: " + data.extension?.is_progress +
                            string.Format(", display_from: {0}, display_until: {1}, remain: {2})",
                            data.extension?.display_from,
                            data.extension?.display_until,
                            utcUntil - curUTCTime));
                    }
                }
            }

            FSLogger.Debug("Total Children : " + listResult.Count.ToString());
            // Returns true even when no child qualified, so callers get an empty array rather than
            // a failure.
            items = listResult.ToArray();
            FSLogger.Debug(string.Format("Children [{0}] [Count {1}]", m_component.InstanceID, items.Length));

            foreach (var item in items)
            {
                FSLogger.Debug("Child: " + item);
            }

            return true;
        }

        /// <summary>
        /// The window is open at both ends: with from 100 and until 200, current times 101 to 199
        /// count as running, while 100 and 200 do not. An until of 0 counts as running whatever
        /// from and the current time are.
        /// </summary>
        private bool ProgramIsRunning(long utcFrom, long utcUntil, long curUTCTime)
        {
            FSLogger.Debug(string.Format("    [utcFrom]    {0}", utcFrom));
            FSLogger.Debug(string.Format("    [utcCurrent] {0}", curUTCTime));
            FSLogger.Debug(string.Format("    [utcUntil]   {0}", utcUntil));

            if ((utcFrom < curUTCTime && curUTCTime < utcUntil) ||
                (utcUntil == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For RF sources a child is kept only if the serviceId parsed from its play URL names a
        /// service the TV service manager returns data for; a missing or empty serviceId rejects
        /// the child.
        /// </summary>
        private bool CheckChannelIsExist(string action, ParamSource source)
        {
            if (source == ParamSource.RF)
            {
                string serviceId = LiveTVUtil.GetJsonValue(action, "serviceId");

                if (string.IsNullOrEmpty(serviceId))
                {
                    FSLogger.Error("service id is null or empty. action_play_url: " + action);
                    return false;
                }

                TVServiceManager tvservice = Singleton<TVServiceManager>.GetInstance();

                if (tvservice.GetServiceData(serviceId) != null)
                {
                    FSLogger.Debug("[" + serviceId + "] is exist in current tvmode");
                    return true;
                }
                else
                {
                    FSLogger.Debug("[" + serviceId + "] is not exist");
                    return false;
                }
            }
            else
            {
                // Sources other than RF have no service lookup and always accept the child.
                FSLogger.Debug(string.Format("{0}/{1}", source, action));
                return true;
            }
        }
    }
}
