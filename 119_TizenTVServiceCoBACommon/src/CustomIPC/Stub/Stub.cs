/*
 * Hosts an RPC port stub that keeps one service object per connected client instance. Listen
 * records a ServiceBase subtype, waits for the system to be ready and starts listening. Each
 * connection then gets a fresh instance of that type, matched to later messages by its instance
 * string. Incoming parcels are dispatched by method ID to listener registration or to function
 * calls, and synchronous calls are answered on the same port. The listen flag, guarded by
 * autolock, tracks whether listening has started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.RPCPort;

using Tizen.TV.System.SysEvent;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Stub
{
    public sealed class Stub : StubBase, IStub
    {
        private bool disposed = false;
        /// <summary>
        /// One entry per connected client instance, added on connect and removed on disconnect;
        /// Dispose sets it to null, and every event handler checks for that before use.
        /// </summary>
        private List<ServiceBase> serviceList = new List<ServiceBase>();
        /// <summary>
        /// Set by Listen and read on each connection, so Listen has to run before any client
        /// connects.
        /// </summary>
        private Type serviceType;

        private object autolock = new object();
        /// <summary>
        /// Guarded by autolock; set once base.Listen succeeds and cleared when the stub is
        /// terminated, so Listen can run again afterwards.
        /// </summary>
        private bool listen = false;

        public Stub(string portName) : base(portName)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("Create Stub, portName: %s1", portName);
        }

        ~Stub()
        {
            FSLogger.DebugC("");
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            FSLogger.DebugC("");
            if (disposed != false)
            {
                return;
            }

            // Each service gets OnTerminate before Dispose; then the list is dropped and the
            // underlying stub is disposed.
            if (disposing != false)
            {
                serviceType = null;
                foreach (ServiceBase service in serviceList)
                {
                    service.OnTerminate();
                    service.Dispose();
                }
                serviceList.Clear();
                serviceList = null;
                base.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Returns false when the service lookup, parcel creation or dispatch fails, or when the
        /// method ID is unknown. Returns true once a known method has been handled or, for the
        /// threaded case, queued.
        /// </summary>
        protected override bool OnReceivedEvent(string sender, string instance, Port port)
        {
            if (serviceList == null)
            {
                return false;
            }

            ServiceBase service = null;

            try
            {
                // Messages are routed by the instance string given at connection time; a message
                // for an instance with no service is rejected.
                foreach (ServiceBase item in serviceList)
                {
                    if (item.Instance.Equals(instance))
                    {
                        service = item;
                        break;
                    }
                }

                if (service == null)
                {
                    FSLogger.ErrorC("No service");
                    return false;
                }
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
                return false;
            }

            Parcel received;
            // Reading the parcel from the port can throw; that is logged and the message rejected.
            try
            {
                received = new Parcel(port);
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
                return false;
            }


            int methodID = 0;
            try
            {
                // The method ID leads every incoming parcel; the remaining fields depend on it and
                // are read by the matching ParcelUtil.ParseParcel overload.
                methodID = received.ReadInt();
                FSLogger.DebugC("methodID: %s1", ((MethodId)methodID).ToString());
                switch ((MethodId)methodID)
                {
                    case MethodId.RegisterListener:
                        {
                            // A new listener is built per request, bound to this instance's
                            // callback port and holding the service only by weak reference.
                            IPCListener param = new IPCListener(base.GetPort(Port.Type.Callback, instance), new WeakReference(service));
                            ParcelUtil.ParseParcel(received, param);
                            service.RegisterListener(param);
                        }
                        break;
                    case MethodId.UnregisterListener:
                        {
                            IPCListener param = new IPCListener(base.GetPort(Port.Type.Callback, instance), new WeakReference(service));
                            ParcelUtil.ParseParcel(received, param);
                            service.UnregisterListener(param);
                        }
                        break;
                    case MethodId.SendSync:
                        {
                            string functionID;
                            Bundle inputbundle;

                            // The function ID selects the handler; an empty or no-param bundle
                            // reaches it as null.
                            ParcelUtil.ParseParcel(received, out functionID, out inputbundle);
                            FunctionDelegate function;
                            service.GetFunction(functionID, out function);

                            FSLogger.DebugC("functionID : %s1", functionID);
                            Bundle outputbundle = function.Invoke(inputbundle);
                            using (Parcel sendPar = new Parcel())
                            {
                                // The reply goes back on the same port with method ID 0 and the
                                // same function ID; a null result is sent as the no-param marker
                                // bundle.
                                ParcelUtil.MakeParcel(sendPar, 0, functionID, outputbundle);
                                FSLogger.DebugC("Send Return");
                                sendPar.Send(port);
                            }
                        }
                        break;
                    case MethodId.SendAsync:
                        {
                            string functionID;
                            Bundle inputbundle;
                            // Parsed the same way as the synchronous case, but the handler's
                            // result is dropped and nothing is sent back.
                            ParcelUtil.ParseParcel(received, out functionID, out inputbundle);
                            FSLogger.DebugC("functionID : %s1", functionID);

                            FunctionDelegate function;
                            service.GetFunction(functionID, out function);
                            function.Invoke(inputbundle);
                        }
                        break;
                    case MethodId.SendAsyncByThread:
                        {
                            // Parsing and the handler both run inside the task, so this method
                            // returns true before the function runs; the task disposes the
                            // received parcel itself once the handler returns.
                            FSParallelThread.Task(o =>
                            {
                                string functionID;
                                Bundle inputbundle;
                                ParcelUtil.ParseParcel(received, out functionID, out inputbundle);
                                FSLogger.DebugC("SendThreadHandle functionID : %s1", functionID);

                                FunctionDelegate function;
                                service.GetFunction(functionID, out function);

                                function.Invoke(inputbundle);
                                received.Dispose();
                                return null;
                            }, null, false, 5000);
                        }
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
                return false;
            }
            finally
            {
                // The parcel is disposed here for every raw method ID except 6.
                if (methodID != 6)
                {
                    received.Dispose();
                }
            }
        }

        protected override void OnConnectedEvent(string sender, string instance)
        {
            if (serviceList == null)
            {
                return;
            }

            // Activator.CreateInstance(Type) uses the public parameterless constructor, so the
            // registered type needs one; a result that is not a ServiceBase is logged and the
            // connection gets no service.
            ServiceBase newService = Activator.CreateInstance(serviceType) as ServiceBase;

            if (newService == null)
            {
                FSLogger.Exception(new Exception("Fail to create serviceType " + serviceType.ToString()));
                return;
            }

            newService.Sender = sender;
            newService.Instance = instance;

            FSLogger.ErrorC("OnConnectedEvent sender: %s1 instance: %s2", sender, instance);
            // Added to the list before OnConnected runs, so the service is already reachable by
            // instance lookup during that call.
            serviceList.Add(newService);
            newService.OnConnected();
        }

        protected override void OnDisconnectedEvent(string sender, string instance)
        {
            FSLogger.ErrorC("");
            if (serviceList == null)
            {
                return;
            }

            // Only the first service with a matching instance is terminated and removed; the break
            // stops the enumeration right after Remove changes the list.
            foreach (ServiceBase service in serviceList)
            {
                if (service.Instance.Equals(instance))
                {
                    service.OnTerminate();
                    serviceList.Remove(service);
                    break;
                }
            }
        }

        protected override void OnTerminatedEvent()
        {
            FSLogger.ErrorC("");
            if (serviceList == null)
            {
                return;
            }

            // Every service gets OnTerminate and the list is emptied, but unlike in Dispose the
            // services are not disposed here.
            foreach (ServiceBase service in serviceList)
            {
                service.OnTerminate();
            }
            serviceList.Clear();

            lock (autolock)
            {
                listen = false;
            }
        }

        public void Listen(Type type)
        {
            FSLogger.DebugC("");
            // Early exit when already listening; the flag is checked again under the lock just
            // before base.Listen, since another call may start listening during the waits below.
            lock (autolock)
            {
                if (listen == true)
                {
                    return;
                }
            }

            try
            {
                if (!typeof(ServiceBase).IsAssignableFrom(type))
                {
                    FSLogger.ErrorC("Not Vaild type");
                    throw new ArgumentException("Invalid type");
                }
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
            }


            while (true)
            {
                // Polls every 100 ms, with no time limit, until the marker file exists.
                if (File.Exists("/run/.amd_ready") == true)
                {
                    break;
                }
                Thread.Sleep(100);
                FSLogger.DebugC("Waiting for amd_ready...");
            }

            try
            {
                serviceType = type;

                int retry = 3;

                // Up to three attempts, each waiting up to 10000 ms for the system bus; a return
                // of 1 counts as ready. If the last attempt fails, the failure is logged and the
                // stub stays not listening without an exception reaching the caller.
                while (retry > 0)
                {
                    int ret = Tizen.TV.System.SysEvent.SysEvent.WaitDbusReady(Tizen.TV.System.SysEvent.SysEvent.BusType.SYSTEM_BUS, 10 * 1000);
                    FSLogger.DebugC("ret: %d1, retry: %d2", ret, retry);
                    if (ret != 1)
                    {
                        if (retry == 1)
                        {
                            Exception e1 = new Exception("Dbus is not ready!!");
                            FSLogger.Exception(e1);
                            break;
                        }
                    }
                    else
                    {
                        lock (autolock)
                        {
                            if (listen == true)
                            {
                                return;
                            }

                            base.Listen();

                            listen = true;
                        }
                        break;
                    }
                    retry = retry - 1;
                }
            }
            catch (Exception E)
            {
                FSLogger.Error(E);
            }
        }

        public bool IsListening()
        {
            lock (autolock)
            {
                return listen;
            }
        }

        /// <summary>
        /// Returns the field itself, so the result reflects later connects and disconnects and is
        /// null after Dispose.
        /// </summary>
        public IEnumerable<ServiceBase> GetServices()
        {
            return serviceList;
        }
    }
}
