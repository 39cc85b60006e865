/*
 * Base class for channel layer components. It parses the dot-separated instance ID into a
 * LiveTVParameter and exposes one ChLayerElement built on that parameter. SetID redoes the parsing
 * and element setup whenever the ID changes. A reload event restarts ReloadTimer, and when the
 * timer fires, OnTimer reloads the children, then the elements, then the item.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Subclasses are expected to create ReloadTimer; while it is null, reload events do nothing.
    /// </summary>
    public class CompChLayerBase : Component, ITimer
    {
        /// <summary>
        /// Variable: Component Parameter
        ///    Can calling ParseInstanceID() in All CTORs for update parameter
        /// </summary>
        public LiveTVParameter Param = null;

        protected CSTimer ReloadTimer = null;

        /////////////////////////////////////////
        // Instance

        public CompChLayerBase(Component parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            // SetID is virtual, so a subclass override runs here, before the subclass constructor
            // body has run.
            SetID(instanceId);
        }

        /////////////////////////////////////////
        // Method Base

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);

            // Parsing must come first, because the new element below keeps a reference to the
            // fresh Param object.
            ParseInstanceID();

            //for rebuilding menu.
            m_control = null;

            // The element list is rebuilt on each ID change, so the single element always carries
            // the current parameters.
            Elements = new Element[] { new ChLayerElement(this, Param) };
            CurrentElement = Elements[0];
        }

        protected virtual void ParseInstanceID()
        {
            Param = new LiveTVParameter();

            // Each dot-separated field of the instance ID is one parameter value, handed to
            // LiveTVParameter.ParseParameter in order.
            string[] components = InstanceID.Split(new char[] { '.' });

            if (components != null)
            {
                LiveTVParameter.ParseParameter(components, ref Param);
            }

            DumpLiveTVParameter();
        }

        protected virtual void DumpLiveTVParameter()
        {
            FSLogger.Debug("[LiveTV Parameter: " + ID + "]");
            FSLogger.Debug(string.Format("    - Source ({0}), HdmiPort ({1}/{2})", Param.Source, Param.HdmiPort, Param.MbrIndex));
        }
        protected virtual void OnReloadLayers(FSEventManager.Object obj)
        {
            // Stopping and then starting restarts the countdown, so several reload events that
            // arrive close together can lead to a single reload.
            if (ReloadTimer != null)
            {
                ReloadTimer.Stop(true);
                ReloadTimer.Start();
            }
        }

        //////////////////////////////
        // ITimer
        public bool OnTimer()
        {
            using (var ct = new CheckTime("Reload child layers:" + ID))
            {
                // Children are reloaded before the elements and the item are refreshed, so the UI
                // is rebuilt from the new child list.
                ReloadChild();
                UpdateElements();
                UpdateItem();
            }
            return false;
        }
    }
}
