/*
 * Sends view events through one shared instance to registered listeners, in registration order,
 * stopping at the first listener that handles the event. Registration, removal and dispatch all
 * lock the same listener list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Holds up to two untyped parameters; the second defaults to null.
    /// </summary>
    public class ViewEventArgs {
        public object param1;
        public object param2;
        public ViewEventArgs(object param1, object param2=null) {
            this.param1 = param1;
            this.param2 = param2;
        }
    };

    public class ViewEventHandler
    {
        ///////////////////
        // Event manager
        ///////////////////

        public static ViewEventHandler GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Duplicates are not checked, so a listener registered twice is called twice for each
        /// event.
        /// </summary>
        public void RegisterEvent(IViewListener listener)
        {
            FSLogger.Debug("register - " + (listener != null? listener.ToString() : null));
            lock (listListener) {
                listListener.Add(listener);
            }
        }

        /// <summary>
        /// Removes one occurrence; a listener that is not registered is ignored.
        /// </summary>
        public void UnregisterEvent(IViewListener listener)
        {
            lock (listListener) {
                if (listListener.Contains(listener)) {
                    FSLogger.Debug("unregister - " + listener.ToString());
                    listListener.Remove(listener);
                }
			} 
		}

        public bool SendViewEvent(ViewEvent e, object param=null)
        {
            return SendViewEvent(e, new ViewEventArgs(param));
        }

        /// <summary>
        /// Returns true as soon as a listener returns true, and false when none does or the list is
        /// empty. The lock is held during callbacks; C# locks are re-entrant, so a callback on the
        /// same thread can still register or unregister.
        /// </summary>
        public bool SendViewEvent(ViewEvent e, ViewEventArgs args)
        {
            using (new CheckTime(string.Format("SendViewEvent: {0}", e))) {
                bool result = false;
                // Listeners are called on a copy of the list, so a listener may register or
                // unregister from inside its own callback.
                lock (listListener) {
                    foreach (IViewListener listener in listListener.ToArray()) {
                        result = listener.OnViewEvent(e, args);
                        if (result) {
                            break;
                        }
                    }
                }
                return result;
            }
        }

        ///////////////////
        // Singleton schema
        ///////////////////

        List<IViewListener> listListener = new List<IViewListener>();
        static readonly ViewEventHandler instance = new ViewEventHandler();
    }
}
