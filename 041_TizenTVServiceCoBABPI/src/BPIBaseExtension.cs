/*
 * Gives the BPI an optional extension surface. Every member is virtual with a no-op body, so a
 * loaded implementation overrides only what it supports, and callers get false or nothing from the
 * rest. BPIFactory loads a subclass of this from the presentation package and hands it out through
 * GetExtInstance.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA.BPI
{
    public abstract class BPIBaseExtension
    {
        public delegate void InvokeReplyCallback(string callbackId, Dictionary<string, string> result);
        public delegate void MenuSelectedHandler(string compId, int index);
        public delegate void CommonEventCallback(Dictionary<string, string> result);

        public virtual bool RequestMenu(Entity entity)
        {
            return false;
        }

        public virtual bool RequestMenu(object curr)
        {
            return false;
        }

        public virtual void RequestLoadPage(object curr)
        {
        }

        /// <summary>
        /// With no override, every service reports not ready and InvokeService returns false, so
        /// callers get the same answer as for an unsupported command.
        /// </summary>
        public virtual bool IsServiceReady(string command)
        {
            return false;
        }
        
        public virtual bool InvokeService(string command, Dictionary<string, string> values)
        {
            return false;
        }

        public virtual void SetReplyCallback(InvokeReplyCallback handler)
        {
        }

        public virtual void UpdateAll()
        {
        }

        public virtual void OnSelectedDone(object curr)
        {
        }

        public virtual void SetCommonEventCallback(CommonEventCallback handler)
        {
        }

        public virtual void SetMenuSelectedHandler(MenuSelectedHandler handler)
        {
        }
    }
}
