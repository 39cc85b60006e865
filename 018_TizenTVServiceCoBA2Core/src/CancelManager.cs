/*
 * Keeps a lock-guarded list of pending cancellation requests. AddCancel records a request, and
 * CheckCancel consumes the first entry matching both an id and a parent component, so each added
 * request answers at most one check. Synchronous checks always report false and never touch the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.CoBA2.Core
{
    internal class CancelManager
    {
        object cancelLock = new object();
        List<Request> cancelList = new List<Request>();
        public void AddCancel(Request req)
        {
            lock (cancelLock)
            {
                FSLogger.DebugC("Add cancel item [%s1, count: %d1]", s1: req.id, d1: cancelList.Count);
                cancelList.Add(req);
            }
        }
        public bool CheckCancel(String id, Component parent, bool sync)
        {
            // Synchronous requests are never cancelled, and a pending entry for them stays in the
            // list.
            if (sync)
            {
                FSLogger.DebugC("Return CheckCancel: %s1 - %s2 is sync", s1: id, s2: parent?.ID);
                return false;
            }
            else
            {
                FSLogger.DebugC("CheckCancel: %s1 - %s2", s1: id, s2: parent?.ID);
                lock (cancelLock)
                {
                    foreach (var item in cancelList)
                    {
                        // The id is compared by value but the parent only by reference, so a
                        // distinct but equal Component does not match; two null parents do match.
                        if (item.id == id && object.ReferenceEquals(item.parent, parent))
                        {
                            // Removing inside the foreach is only safe because the method returns
                            // at once and the enumeration never continues.
                            cancelList.Remove(item);
                            FSLogger.DebugC("2. cancel item [%s1, count: %d1]", s1: id, d1: cancelList.Count);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
    internal abstract class Request
    {
        public RequestType type;
        public String id;
        public Component parent;

        protected Request()
        {
        }
    }
}
