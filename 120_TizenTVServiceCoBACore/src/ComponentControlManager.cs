/*
 * Tracks which component ids have been hidden and by which caller, and switches visibility off or
 * on for every matching component found through AppListManager. An id is disabled at most once.
 * The caller recorded first is the one whose exit re-enables it, through the
 * application-terminated handler that the constructor subscribes.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal sealed class ComponentControlManager : Singleton<ComponentControlManager>
    {
        Dictionary<string, string> disabledList = new Dictionary<string, string>(); //<compId, appId>

        ComponentControlManager()
        {
            ApplicationManager.ApplicationTerminated += TerminateHandler;
        }

        ~ComponentControlManager()
        {
            ApplicationManager.ApplicationTerminated -= TerminateHandler;
            disabledList.Clear();
            disabledList = null;
        }

        /// <summary>
        /// A second disable of an id that is already disabled is ignored, so the caller recorded
        /// first keeps ownership of it.
        /// </summary>
        public void MakeComponentDisable(string compId, string callerId)
        {
            if (disabledList.ContainsKey(compId))
            {
                FSLogger.InfoC("%s1, Already disabled", compId);
                return;
            }

            disabledList.Add(compId, callerId);

            SetVisiblity(compId, false);
        }

        /// <summary>
        /// callerId is not compared here, so any caller can re-enable an id, whoever disabled it.
        /// </summary>
        public void MakeComponentEnable(string compId, string callerId)
        {
            if (!disabledList.ContainsKey(compId))
            {
                FSLogger.InfoC("%s1, Already enabled", compId);
                return;
            }

            disabledList.Remove(compId);

            SetVisiblity(compId, true);
        }

        private void SetVisiblity(string compId, bool enable)
        {
            // GetComponents fills this list by reference with every component matching compId.
            // Each one gets the new Visible value and then an UpdateAll call.
            List<Component> components = new List<Component>();
            AppListManager.GetInstance().GetComponents(compId, ref components);

            FSLogger.DebugC("%d1 items found", components.Count);
            foreach (var component in components)
            {
                component.Visible = enable;
                component.UpdateAll();
            }
        }

        private void TerminateHandler(object sender, ApplicationTerminatedEventArgs arg)
        {
            string appId = arg.ApplicationRunningContext.ApplicationId;

            FSLogger.DebugC("Terminated app : %s1", appId);

            // Matching keys are collected first and removed afterwards, because removing entries
            // from disabledList while enumerating it would throw.
            List<string> removeList = new List<string>();

            foreach (KeyValuePair<string, string> entry in disabledList)
            {
                if (entry.Value == appId)
                {
                    removeList.Add(entry.Key);
                }
            }

            foreach (string s in removeList)
            {
                FSLogger.DebugC("Enable: %s1", s);
                disabledList.Remove(s);
                SetVisiblity(s, true);
            }
        }
    }
}
