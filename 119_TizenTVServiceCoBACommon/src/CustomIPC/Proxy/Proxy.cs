using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using Tizen.Applications;
using Tizen.Applications.RPCPort;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy
{
    /// <summary>
    /// IPC Proxy
    /// </summary>
    public sealed class Proxy : ProxyBase, IProxy
    {
        /// <summary>
        /// Set only by the connection events below. Every call checks it first and throws
        /// NotConnectedSocketException while it is false.
        /// </summary>
        private bool online = false;
        /// <summary>
        /// Serializes all writes on Port. In SendSync it also covers the wait for the reply, so two
        /// threads never interleave parcels.
        /// </summary>
        private object autolock = new object();
        private string appID;
        private string portName;
        private bool disposed = false;
        /// <summary>
        /// Keyed by ListenerId, so an id can be registered only once. Dispose sets it to null,
        /// which is why every reader checks for null.
        /// </summary>
        private Dictionary<string, CallbackBase> listenerList = new Dictionary<string, CallbackBase>();

        /// <summary>
        /// Occurs when the proxy is connected to the stub.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Occurs when the proxy is disconnected from the stub.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Occurs when the connection to the stub is rejected.
        /// </summary>
        public event EventHandler Rejected;

        //------------------------------------------------------
        //
        //  Constructors
        //
        //------------------------------------------------------
        /// <summary>
        /// Constructor for creating proxy instance
        /// </summary>
        /// <param name="appId">appID of stub application </param>
        /// <param name="port">RPC port name of stub application</param>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public Proxy(string appId, string port)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("Create Proxy, appID: %s1, port: %s2", appId, port);
            appID = appId;
            portName = port;
        }

        /// <summary>
        /// Finalizes instance of the Proxy class
        /// </summary>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        ~Proxy()
        {
            FSLogger.DebugC("");
            // From the finalizer only the disposed flag is set. Managed members are left alone
            // because they may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Releases any resources used by the Proxy.
        /// </summary>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already done its work.
            GC.SuppressFinalize(this);
        }

        //------------------------------------------------------
        //
        //  Protected Methods
        //
        //------------------------------------------------------
        /// <summary>
        /// The Dispose(bool) method releases all resources used by the Proxy.
        /// </summary>
        /// <param name="disposing">
        /// true,  if this method is called from deterministic clean up.
        /// false, if this method is called from non-deterministic clean up(such as GC).
        /// </param>
        private void Dispose(bool disposing)
        {
            FSLogger.DebugC("");
            // A second Dispose returns here without touching anything.
            if (disposed)
            {
                // If you need thread safety, use a lock around these  
                // operations, as well as in your methods that use the resource.
                return;
            }

            // Only the deterministic path clears the listeners, the event handlers and the base
            // port. The finalizer path skips all of them.
            if (disposing) {
                // Release all managed resources here
                if(listenerList != null)
                {
                    listenerList.Clear();
                    // With the table null, incoming events and DisposeCallback return without
                    // doing any work.
                    listenerList = null;
                }
                Connected = null;
                Disconnected = null;
                Rejected = null;
                autolock = null;
                base.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Connects from Proxy to Stub (async)
        /// </summary>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public void Connect()
        {
            try
            {
                // This only starts the connection. online turns true in OnConnectedEvent, so calls
                // made straight after Connect still throw until Connected fires.
                base.Connect(appID, portName);
            }
            catch(Exception e)
            {
                FSLogger.Error(e);
                throw e;
            }
        }

        private void DisposeCallback(string id)
        {
            // Removing an unknown id, or removing after Dispose, does nothing.
            if(listenerList != null && listenerList.ContainsKey(id))
            {
                listenerList.Remove(id);
            }
        }

        /// <summary>
        /// Register listener for receiving events
        /// In order to receive event from connected stub application.
        /// </summary>
        /// <param name="listener">
        /// Instance of listener,
        /// it's object will be called if the event is happened.
        /// </param>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>

        public void RegisterListener(IPCListener listener)
        {
            if(!online)
            {
                throw new NotConnectedSocketException();
            }

            using (Parcel parcel = new Parcel())
            {
                // The parcel is built before the duplicate check. A duplicate id throws
                // ArgumentException and nothing is sent.
                ParcelUtil.MakeParcel((int)MethodId.RegisterListener, parcel, listener);
                FSLogger.DebugC("id = %s1", listener.ListenerId);

                if(listenerList != null)
                {
                    if(listenerList.ContainsKey(listener.ListenerId) == false)
                    {
                        // The listener is stored before the send, so it is already in the table
                        // when the stub's first event for it arrives.
                        listenerList.Add(listener.ListenerId, listener);
                    }
                    else
                    {
                        throw new ArgumentException("Same listener already exist");
                    }
                }

                lock (autolock)
                {
                    parcel.Send(Port);
                }
            }     
        }
        
        /// <summary>
        /// Unregister the listener.
        /// </summary>
        /// <param name="listener">
        /// Object of listener which used for RegisterListener.
        /// </param>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public void UnregisterListener(IPCListener listener)
        {
            if(!online)
            {
                throw new NotConnectedSocketException();
            }
                
            using (Parcel parcel = new Parcel())
            {
                ParcelUtil.MakeParcel((int)MethodId.UnregisterListener, parcel, listener);
                FSLogger.DebugC("id = %s1", listener.ListenerId);

                lock (autolock)
                {
                    parcel.Send(Port);
                }
            }     
            // The local entry is removed only after the unregister parcel is sent. If Send throws,
            // the listener stays registered here.
            DisposeCallback(listener.ListenerId);

        }

        /// <summary>
        /// Calls an Stub's method by using RPC and
        /// wait until method return.
        /// It means if method is not returned
        /// until wait time, exception is happened.
        /// In SendSync, can not call a function in Proxy by deadlock.
        /// </summary>
        /// <param name="functionID">
        /// Stub's method name.
        /// It must be a string of ASCII encoding.
        /// </param>
        /// <param name="param">
        /// Parameters for stub's method
        /// </param>
        /// <returns>
        /// Returned bundle from stub's method.
        /// </returns>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public Bundle SendSync(string functionID, Bundle param = null)
        {
            if (!online)
            {
                throw new NotConnectedSocketException();
            }

            using (Parcel parcel = new Parcel())
            {
                try
                {
                    ParcelUtil.MakeParcel(parcel, (int)MethodId.SendSync, functionID, param);
                    Parcel incomingparcel;
                    // Sending and reading the reply under one lock stops another caller from
                    // sending or consuming in between and taking this call's Result.
                    lock (autolock)
                    {
                        parcel.Send(Port);
                        // Blocks on Port until a Result parcel arrives. Any other parcel read in
                        // the meantime is dropped.
                        ConsumeCommand(out incomingparcel, Port);
                    }

                    if (incomingparcel == null)
                    {
                        throw new InvalidProtocolException();
                    }

                    string returnFid;
                    Bundle returnVal;
                    ParcelUtil.ParseParcel(incomingparcel, out returnFid, out returnVal);
                    // Only the bundle is returned; the reply parcel is released here.
                    incomingparcel.Dispose();

                    return returnVal;
                }
                catch(Exception e)
                {
                    FSLogger.Error(e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Calls an Stub's method by using RPC and
        /// don't wait until method return.
        /// </summary>
        /// <param name="functionID">
        /// Stub's method name.
        /// It must be a string of ASCII encoding.
        /// </param>
        /// <param name="param">
        /// Parameters for stub's method
        /// </param>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public void SendAsync(string functionID, Bundle param)
        {
            if (!online)
            {
                throw new NotConnectedSocketException();
            }

            {
                using (Parcel parcel = new Parcel())
                {
                    using (new CheckDeadlock("MakeParcel"))
                    {
                        ParcelUtil.MakeParcel(parcel, (int)MethodId.SendAsync, functionID, param);
                    }
                    using (new CheckDeadlock("SendAsync"))
                    {
                        lock (autolock)
                        {
                            parcel.Send(Port);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls an Stub's method by using RPC and
        /// don't wait until method return.
        /// In addition, stub will be executed in another thread.
        /// If you are afraid of stub's method is having lock or deadlock,
        /// use this one. Otherwise, use SendAsync.
        /// After this function called, stub's methdo can not SendSync To Proxy. 
        /// </summary>
        /// <param name="functionID">
        /// Stub's method name.
        /// It must be a string of ASCII encoding.
        /// </param>
        /// <param name="param">
        /// Parameters for stub's method
        /// </param>
        /// <since_tizen> TV 5.5 </since_tizen>
        /// <privilege>
        /// http://tizen.org/privilege/tv.rpcservice.coba
        /// </privilege>
        public void SendAsyncByThread(string functionID, Bundle param)
        {
            if (!online)
            {
                throw new NotConnectedSocketException();
            }

            {
                using (Parcel parcel = new Parcel())
                {
                    using (new CheckDeadlock("MakeParcel"))
                    {
                        // Differs from SendAsync only in the method id. Running the call on
                        // another thread is left to the stub.
                        ParcelUtil.MakeParcel(parcel, (int)MethodId.SendAsyncByThread, functionID, param);
                    }
                    using (new CheckDeadlock("SendAsyncByThread"))
                    {
                        lock (autolock)
                        {
                            parcel.Send(Port);
                        }
                    }
                }
            }
        }

        protected override void OnConnectedEvent(string endPoint, string portName, Port port)
        {
            // Set before the handler runs, so a Connected handler may call into the proxy at once.
            online = true;

            FSLogger.ErrorC("");
            // Copied to a local so an unsubscribe between the check and the call cannot leave a
            // null delegate.
            EventHandler handler = Connected;

            if(handler != null)
            {
                // Handlers get null event args, not EventArgs.Empty.
                handler(this, null);
            }
        }

        protected override void OnDisconnectedEvent(string endPoint, string portName)
        {
            FSLogger.ErrorC("");
            // Cleared before the handlers run. Any call from here on throws until the next
            // Connected.
            online = false;

            EventHandler handler = Disconnected;

            if (handler != null)
            {
                handler(this, null);
            }
        }

        protected override void OnRejectedEvent(string endPoint, string portName)
        {
            FSLogger.DebugC("");
            // A rejected connection leaves the proxy offline, the same as a disconnect.
            online = false;

            EventHandler handler = Rejected;

            if (handler != null)
            {
                handler(this, null);
            }
        }

        /// <summary>
        /// Reads the rest of a Callback parcel in a fixed order: delegate id, once flag, listener
        /// id, bundle. The stub must write them in the same order.
        /// </summary>
        private void ProcessReceivedEvent(Parcel parcel)
        {
            if(listenerList == null)
            {
                return; 
            }

            int delegateId = parcel.ReadInt();
            // Read to keep the parcel position. Whether the entry is removed follows the
            // listener's own once field.
            bool once = parcel.ReadBool();
            string listenerId = parcel.ReadString();
            Bundle param = parcel.ReadBundle();
            string idx = null;

            FSLogger.DebugC("ListenerId: %s1", listenerId);

            foreach (var element in listenerList)
            {
                // Both ids must match, and only the first match gets the event.
                if(element.Value.delegateId == delegateId && element.Value.ListenerId == listenerId)
                {
                    element.Value.OnReceivedEvent(param);
                    if(element.Value.once)
                        idx = element.Key;
                    break;
                }
            }

            if(idx != null)
            {
                listenerList.Remove(idx);
            }

            parcel.Dispose();
            // The bundle is disposed once the listener returns, so a listener must not keep it.
            param.Dispose();
        }

        protected override void OnReceivedEvent(string endPoint, string portName)
        {            
            // Events arrive on CallbackPort, separate from Port, so they do not compete with
            // SendSync reading its Result.
            Parcel p = new Parcel(CallbackPort);
            using (p)
            {
                int method = p.ReadInt();
                // Parcels with any other method id are ignored.
                if(method != (int)MethodId.Callback)
                {
                    return;
                }
               
                ProcessReceivedEvent(p);
            }
        }

        /// <summary>
        /// Loops until a Result parcel is read. There is no timeout, so it keeps waiting for as
        /// long as no Result arrives.
        /// </summary>
        private void ConsumeCommand(out Parcel parcel, Port port)
        {
            while (true)
            {
                Parcel p = new Parcel(port);
                int method = p.ReadInt();
                if (method == (int)MethodId.Result)
                {
                    //we finally found result Parcel
                    parcel = p;
                    break;
                }
                else
                {
                    p.Dispose();
                    parcel = null;
                }
 
            }
            //else return when matching parcel found.
        }
    }
}
