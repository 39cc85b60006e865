/*
 * Connects the CoBA BPI extension interface to this view database's singletons. Menu, page-load
 * and selection requests go out by command name through ImplViewDB.SendWithUID. Service readiness
 * checks, service invocations and full updates go to IPCProxy, and callback handlers are handed to
 * CallbackManager. Every override runs its work inside a CheckTime using block, so that object is
 * disposed when the call returns or throws.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

//##################################################
namespace Tizen.Tv.App.CoBA.ViewDB
//##################################################
{
    public class BPIBaseExt : BPIBaseExtension
    {
        /// <summary>
        /// Logs the call and returns a new instance each time; nothing here caches it.
        /// </summary>
        public static BPIBaseExt Alloc()
        {
            FSLogger.DebugC("%s1", "Alloc");
            return new BPIBaseExt();
        }

        public override bool RequestMenu(object obj)
        {
            using (CheckTime c_time = new CheckTime("RequestMenu", "RequestMenu"))
            {
                bool ret = Singleton<ImplViewDB>.GetInstance().SendWithUID("RequestMenu", obj);
                // Marks a checkpoint after the send has finished and before its result is
                // returned.
                c_time.Check("STEP");

                return ret;
            }
        }

        public override void RequestLoadPage(object obj)
        {
            using (CheckTime c_time = new CheckTime("RequestLoadPage", "RequestLoadPage"))
            {
                Singleton<ImplViewDB>.GetInstance().SendWithUID("RequestLoadPage", obj);
            }
        }

        public override bool IsServiceReady(string command)
        {
            using (CheckTime c_time = new CheckTime("IsServiceReady", "IsServiceReady"))
            {
                return Singleton<IPCProxy>.GetInstance().IsServiceReady(command);
            }
        }

        public override bool InvokeService(string command, System.Collections.Generic.Dictionary<string, string> values)
        {
            using (CheckTime c_time = new CheckTime("InvokeService", "InvokeService"))
            {
                using (Applications.Bundle bundle = new Applications.Bundle())
                {
                    // Any exception while building or sending the bundle is logged and becomes a
                    // false return instead of propagating. This includes a null values dictionary,
                    // which fails in the foreach.
                    try
                    {
                        // The command name travels in the same bundle as the caller's pairs, under
                        // the SERVICE_COMMAND key. For example, a command with one pair gives a
                        // bundle of two items.
                        bundle.AddItem("SERVICE_COMMAND", command);

                        foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in values)
                        {
                            FSLogger.DebugC("InvokeService values: %s1, %s2", kvp.Key, kvp.Value);
                            bundle.AddItem(kvp.Key, kvp.Value);
                        }

                        Singleton<IPCProxy>.GetInstance().Send("InvokeService", bundle);
                        // True only means Send returned without throwing. It does not mean any
                        // reply was received.
                        return true;
                    }
                    catch (System.Exception e) { FSLogger.Exception(e); }
                }

                return false;
            }
        }

        public override void SetReplyCallback(InvokeReplyCallback handler)
        {
            using (CheckTime c_time = new CheckTime("SetReplyCallackHandler", "SetReplyCallback"))
            {
                // Assigning the property replaces any handler set earlier.
                Singleton<CallbackManager>.GetInstance().InvokeReplyCallback = handler;
            }
        }

        public override void UpdateAll()
        {
            using (CheckTime c_time = new CheckTime("UpdateAll", "UpdateAll"))
            {
                Singleton<IPCProxy>.GetInstance().UpdateAll();
            }
        }

        public override void OnSelectedDone(object obj)
        {
            using (CheckTime c_time = new CheckTime("OnSelectedDone", "OnSelectedDone"))
            {
                Singleton<ImplViewDB>.GetInstance().SendWithUID("OnSelectedDone", obj);
            }
        }

        public override void SetCommonEventCallback(CommonEventCallback handler)
        {
            using (CheckTime c_time = new CheckTime("SetReplyCallackHandler", "SetCommonEventCallback"))
            {
                Singleton<CallbackManager>.GetInstance().SetCommonEventCallBack(handler);
            }
        }

    }

}
