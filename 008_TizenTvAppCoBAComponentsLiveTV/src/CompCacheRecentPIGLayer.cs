/*
 * Supplies the single recent-PIG child of a layer, except while a "no_recent" flag file exists in
 * the data directory. If the flag is present at construction, the cache listens for BPI events.
 * When TV configuration finishes, it deletes the flag, stops listening and queues a reload of the
 * component and an update of its parent, so the recent child appears. Dispose removes the listener
 * if it is still registered.
 */
using System.IO;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompCacheRecentPIGLayer : ComponentCache, OnBPIListener
    {
        private static readonly string NO_RECENT_FLAG = "no_recent";
        private static readonly string NO_RECENT_FLAG_PATH = DB.PATH_DATA +
                                                             "/" + NO_RECENT_FLAG;

        private PIGType type = Tv.App.CoBA.Components.LiveTV.PIGType.None;

        /// <summary>
        /// True only while the BPI listener registered in the constructor is active; keeps Dispose
        /// and OnBPIEvent from both unregistering.
        /// </summary>
        private bool isRegisteredBPI = false;

        public CompCacheRecentPIGLayer(Component component, PIGType type) : base(component)
        {
            this.type = type;

            // Listening is needed only while the flag exists; without the flag at construction
            // there is no BPI registration at all.
            if (CheckNoRecentFlag())
            {
                isRegisteredBPI = true;
                BPIFactory.GetInstance().RegisterEvent(this);
            }
        }

        ~CompCacheRecentPIGLayer() { }

        public void Dispose()
        {
            if (isRegisteredBPI)
            {
                BPIFactory.GetInstance().UnregisterEvent(this);
            }
        }

        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.DebugC($"{FSLogger.GetEnumName(e)}");

            if (e == BPIEvent.TvConfigurationFinished)
            {
                DeleteNoRecentFlag();
                BPIFactory.GetInstance().UnregisterEvent( this);
                isRegisteredBPI = false;

                // The listener is removed before this check, so an invalid component stops
                // receiving events but is not reloaded.
                if (!m_component.Valid)
                {
                    FSLogger.ErrorC($"{m_component.ID} is invalid");
                    return;
                }

                // The reload is queued through FSEventManager at normal priority instead of
                // running inside the BPI callback.
                FSEventManager.Send(delegate (FSEventManager.Object o)
                {
                    FSLogger.DebugC($"{m_component.ID} ReloadChild");
                    m_component.ReloadChild();
                    m_component.Parent?.UpdateItem();
                }, null, FSEventManager.Priority.Normal);
            }
        }

        public override bool GetItems(out string[] items)
        {
            if (CheckNoRecentFlag())
            {
                FSLogger.DebugC($"{NO_RECENT_FLAG_PATH} is exist. Do not add Recent PIG");
                // No children: items is null, yet the call still reports success.
                items = null;
                return true;
            }

            // The only child is built from the PIG type's name as its data.
            items = new[]
            {
                Component.ComponentID("s/livetv.recent_pig", string.Format("{0}", type))
            };

            return true;
        }

        private void DeleteNoRecentFlag()
        {
            try
            {
                if (this.CheckNoRecentFlag())
                {
                    File.Delete(NO_RECENT_FLAG_PATH);
                }
                else
                {
                    FSLogger.DebugC($"{NO_RECENT_FLAG_PATH} is not exist.");
                }

            }
            catch (global::System.Exception e)
            {
                // Delete failures are logged and swallowed, so the flag may survive and GetItems
                // keeps returning no child.
                FSLogger.Error(e);
            }
        }

        private bool CheckNoRecentFlag()
        {
            return File.Exists(NO_RECENT_FLAG_PATH);
        }
    }
}
