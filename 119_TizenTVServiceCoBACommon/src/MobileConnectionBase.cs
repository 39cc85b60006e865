/*
 * Base for a connection that keeps its listeners as weak references, so registering a listener
 * does not keep it alive. Subclasses supply Send and can read the shared protected list. Add and
 * remove both lock on the list and return false only when an exception is thrown.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common {
    internal abstract class MobileConnectionBase {
        protected List<WeakReference<IMobileConnectionListner>> listConnection = new List<WeakReference<IMobileConnectionListner>>();

        public bool AddListener(IMobileConnectionListner handler) {
            try {
                lock (listConnection) {
                    bool exist = false;
                    // Duplicates are found by reference equality against each live target; an
                    // entry whose target has been collected yields null and never matches a
                    // non-null handler.
                    foreach (WeakReference<IMobileConnectionListner> wr in listConnection) {
                        wr.TryGetTarget(out IMobileConnectionListner item);
                        if (item == handler) {
                            exist = true;
                            break;
                        }
                    }
                    // A repeated add is logged but still returns true.
                    if (exist == false) {
                        WeakReference<IMobileConnectionListner> item = new WeakReference<IMobileConnectionListner>(handler);
                        listConnection.Add(item);
                        FSLogger.Debug("listConnection.Count: {0}", listConnection.Count);
                    } else {
                        FSLogger.Error("Already added listener");
                    }
                }
            } catch (Exception ex) {
                FSLogger.Error(ex);
                return false;
            }
            return true;
        }

        public bool RemoveListener(IMobileConnectionListner handler) {
            try {
                lock (listConnection) {
                    // The second pass prunes entries reported as null, dropping collected
                    // listeners along with the removal.
                    listConnection.RemoveAll(item => item.Get() == handler);
                    listConnection.RemoveAll(item => item.Get() == null);
                    FSLogger.Debug("listConnection.Count: {0}", listConnection.Count);
                }
            } catch (Exception ex) {
                FSLogger.Error(ex);
                return false;
            }
            return true;
        }

        public abstract bool Send(string sendData, string eventName = null);
    }
}
