/*
 * Keeps a list of voice actions, each paired with a handler callback. An incoming action, with an
 * optional string payload, goes to the first handler registered for it. Each ActionRunner holds
 * one action and one of two delegate shapes. ActionHandler looks up a runner by action and passes
 * the payload on, returning the handler's bool, or false when nothing runs.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.VoiceInteraction
{
    /// <summary>
    /// Only one of the two delegate fields is set, depending on which constructor built the runner.
    /// </summary>
    internal class ActionRunner
    {
        private VoiceInteractionAppAction _action = VoiceInteractionAppAction.ACTION_UNKNOWN;
        private Func<bool> _no_parameter_func = null;
        private Func<string, bool> _single_parameter_func = null;
        public ActionRunner(VoiceInteractionAppAction action, Func<bool> handler)
        {
            _action = action;
            _no_parameter_func = handler;
        }
        public ActionRunner(VoiceInteractionAppAction action, Func<string, bool> handler)
        {
            _action = action;
            _single_parameter_func = handler;
        }
        public VoiceInteractionAppAction GetAction()
        {
            return _action;
        }
        /// <summary>
        /// A no-argument handler takes precedence and ignores data. A string handler is called only
        /// when data is non-empty, so null or empty data returns false without calling it.
        /// </summary>
        public bool InvokeHandler(string data)
        {
            if (_no_parameter_func != null)
            {
                return _no_parameter_func();
            }
            else if (!string.IsNullOrEmpty(data) && _single_parameter_func != null)
            {
                return _single_parameter_func(data);
            }
            return false;
        }
    }
    internal class ActionHandler
    {
        private List<ActionRunner> ActionRunnerList;
        private string logTag = "VIHandler";
        public ActionHandler()
        {
            ActionRunnerList = new List<ActionRunner>();
        }
        public void AddActionHandler(VoiceInteractionAppAction action, Func<bool> handler)
        {
            ActionRunnerList.Add(new ActionRunner(action, handler));
        }
        public void AddActionHandler(VoiceInteractionAppAction action, Func<string, bool> handler)
        {
            ActionRunnerList.Add(new ActionRunner(action, handler));
        }
        public bool InvokeHandler(VoiceInteractionAppAction action, string data)
        {
            Tizen.Log.Info(logTag, "Try invoke [" + action.ToString() + "] with data [" + data + "]");

            // Find returns the first match, so if an action is registered twice the earlier
            // handler is the one invoked.
            var h = ActionRunnerList.Find((handler) => handler.GetAction() == action);
            if (h == null)
            {
                Tizen.Log.Info(logTag, "Failed to find [" + action.ToString() + "]");
                return false;
            }
            return h.InvokeHandler(data);
        }
    }
}
