/*
 * Keeps one SmartView channel per channel name and fans incoming channel messages out to weakly
 * held listeners. Register and Unregister find or create an MSFConnection under a lock on the
 * shared dictionary, then add or remove a listener for one event name. Each MSFConnection keeps
 * retrying initialization in the background until the local service is found and its channel is
 * created and connected. Events registered before that point are queued and attached to the
 * channel during Connect. Received messages are wrapped as JSON and handed to each live listener
 * through FSEventManager at low priority.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SmartView;


namespace Tizen.TV.Service.CoBA.Common
{
    internal class MSFConnectionControl : MobileConnectionControlBase
    {
        public MSFConnectionControl()
        {
        }

        ~MSFConnectionControl()
        {
        }

        /// <summary>
        /// Creates the connection for a channel name on first use, so its background initialization
        /// starts then. Later calls reuse that connection, and the result is whatever AddListener
        /// returns.
        /// </summary>
        public override bool RegisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null)
        {
            MSFConnection connection = null;

            // The whole find-or-create step runs under the lock, so two callers with the same new
            // channel name cannot both create a connection.
            lock (dicConnectionList)
            {
                if (!dicConnectionList.ContainsKey(channelName))
                {
                    // create new connection
                    connection = new MSFConnection(channelName);
                    dicConnectionList.Add(channelName, connection);
                }
                // add listener
                connection = (MSFConnection)dicConnectionList[channelName];
                return connection.AddListener(handler, eventName);
            }
        }

        /// <summary>
        /// Returns false when no connection exists for the channel name. Otherwise it returns
        /// RemoveListener's result. The connection stays in the dictionary even after its last
        /// listener is removed.
        /// </summary>
        public override bool UnregisterConnectionHandler(IMobileConnectionListner handler, string channelName, string eventName = null)
        {
            lock (dicConnectionList)
            {
                if (!dicConnectionList.ContainsKey(channelName))
                {
                    // It is an error case which should not happen. It may happen due to duplicated call
                    FSLogger.ErrorC($"MSFConnectionControl don't have {channelName} connection");
                    return false;   // nothing need to do.
                }

                MSFConnection msfco = (MSFConnection)dicConnectionList[channelName];
                return msfco.RemoveListener(handler, eventName);
            }
        }

        /// <summary>
        /// Wraps one named SmartView channel. dicRegisteredEvent maps each event name to its
        /// listeners, and delayedRegisterEventList holds event names that must be attached to the
        /// channel once initialization finishes.
        /// </summary>
        internal class MSFConnection : MobileConnectionBase
        {
            public string ChannelName { get; private set; }
            private SmartView.Service connectedService;
            private SmartView.Channel msfChannel;

            // key: eventName(MSF key)
            private Dictionary<string, List<WeakReference<IMobileConnectionListner>>> dicRegisteredEvent =
                new Dictionary<string, List<WeakReference<IMobileConnectionListner>>>();

            /// <summary>
            /// Only touched under its own lock. When a caller already holds the dicRegisteredEvent
            /// lock, it takes that lock first and this one second, in both AddListener and the
            /// Initialize callback.
            /// </summary>
            private List<string> delayedRegisterEventList = new List<string>();
            /// <summary>
            /// Volatile because the init loop in the constructor reads it on a worker thread while
            /// the GetLocal callback and AddListener change or read it elsewhere.
            /// </summary>
            volatile bool isInitialized = false;

            public MSFConnection(string channelName)
            {
                ChannelName = channelName;
                FSLogger.ErrorC("constructor");

                // Retries every 2 seconds until the GetLocal callback sets isInitialized. Each
                // round waits 2 seconds and then calls Initialize, which may block for up to 10
                // more seconds, so one round can last up to about 12 seconds.
                Task.Run(async() =>
                {
                    FSLogger.ErrorC("Create Timer");
                    while(!isInitialized)
                    {
                        await Task.Delay(2000).ConfigureAwait(false);
                        Initialize();
                    }
                    
                    FSLogger.ErrorC("end init task");
                });
            }

            ~MSFConnection()
            {
                FSLogger.InfoC("ReleaseInstance start");

                // Cleanup runs only when a channel exists and reports itself connected. The error
                // listener is replaced first, so any error from the disconnect that follows is
                // only logged.
                if (msfChannel != null && msfChannel.IsConnected())
                {
                    msfChannel.SetOnErrorListener((Error er) =>
                    {
                        if (er != null)
                        {
                            FSLogger.ErrorC($"Error while SetOnErrorListener. Error Name[{er.Name}] Message[{er.Message}]");
                        }
                    });

                    msfChannel.Disconnect((Client client, Error er) =>
                    {
                        if (er != null)
                        {
                            FSLogger.ErrorC($"Error while disconnect. Error Name[{er.Name}] Message[{er.Message}]");
                        }
                    });
                    msfChannel.RemoveOnMessageListeners();
                }

                FSLogger.InfoC("ReleaseInstance end");
            }

            /// <summary>
            /// One initialization attempt. It asks SmartView for the local service and waits on the
            /// event until the callback or an exception signals it, or until 10 seconds pass.
            /// </summary>
            private void Initialize()
            {
                FSLogger.ErrorC("Initialize");

                ManualResetEvent block = new ManualResetEvent(false);
                try
                {
                    SmartView.Service.GetLocal(delegate (SmartView.Service services, SmartView.Error er)
                    {
                        if (er == null)
                        {
                            FSLogger.ErrorC(" T.V local Service Invoked");
                            connectedService = services;
                            // Holding the dicRegisteredEvent lock while Connect drains the delayed
                            // list and isInitialized is set means AddListener sees one of two
                            // states. Either the flag is still false and its event name gets
                            // queued before the drain, or the flag is true and the event is
                            // attached directly. No event name is left queued after the drain.
                            lock (dicRegisteredEvent)
                            {
                            Connect();
                            FSLogger.ErrorC("T.V local Service Invoked DONE");

                            isInitialized = true;
                            }
                        }
                        else
                        {
                            FSLogger.ErrorC($" msf init error {er.Code} {er.Name} {er.Message}");
                        }
                        // The lambda captures the local variable, so once Initialize has disposed
                        // it and set it to null after a timeout, a late callback skips Set.
                        block?.Set();
                    });
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC($"failed to init :  {e.Message}");
                    block.Set();
                }

                FSLogger.ErrorC("WAIT...");
                // Waits at most 10000 ms. If the callback has not arrived by then, this attempt
                // ends and the constructor loop tries again.
                block.WaitOne(10000);

                block.Dispose();
                block = null;
                FSLogger.ErrorC("end");
            }


            /// <summary>
            /// Creates the channel from connectedService, so it needs a successful GetLocal first.
            /// Queued events are attached and connected only when the channel is not yet connected;
            /// otherwise nothing is registered.
            /// </summary>
            private void Connect()
            {
                FSLogger.ErrorC("start");
                // According to SmartView API, even if channel is created/connected, msfChannel should be instantly created.
                msfChannel = connectedService.CreateChannel(ChannelName);
                if (!msfChannel.IsConnected())
                {
                    lock (delayedRegisterEventList)
                    {
                        // Names are gathered and removed after the loop, because removing entries
                        // from a List while enumerating it with foreach would throw.
                        List<string> removeFromDelayedList = new List<string>();
                        if (delayedRegisterEventList.Count > 0)
                        {
                            // process register msf event here.
                            foreach (string name in delayedRegisterEventList)
                            {
                                FSLogger.ErrorC($"AddOnMessageListener: {name}");
                                msfChannel.AddOnMessageListener(name, MSFMessageListener);  // MSFMessageListener : delacare at below

                                // it can not remove here. because of iterating delayedRegisterEventList.
                                removeFromDelayedList.Add(name);
                            }
                        }
                        foreach (string nameToRemove in removeFromDelayedList)
                        {
                            delayedRegisterEventList.Remove(nameToRemove);
                        }
                    }

                    // msf connection is completely prepared. so it is ok to connect here.
                    msfChannel.Connect();
                }
                else
                {
                    FSLogger.ErrorC($"already connected!");
                }
                FSLogger.InfoC("Connect success");
            }

            /// <summary>
            /// Null messages or null Data are turned into exceptions that are logged here. They
            /// never reach NotifyMSFConnectionEvent.
            /// </summary>
            void MSFMessageListener(Message message)
            {
                try
                {
                    if (message == null)
                    {
                        throw new Exception("Message Received with null");
                    }
                    if (message.Data == null)
                    {
                        throw new Exception("Message Data Received with null");
                    }
                    NotifyMSFConnectionEvent(message);
                }
                catch(Exception e)
                {
                    FSLogger.Exception(e);
                }
            }

            /// <summary>
            /// The first listener for an event name either attaches the channel listener or, before
            /// initialization, queues the name. Later listeners for that name are only appended as
            /// weak references, so adding the same handler twice stores it twice.
            /// </summary>
            internal bool AddListener(IMobileConnectionListner handler, string eventName)
            {
                try
                {
                    FSLogger.DebugC("AddListener");
                    lock (dicRegisteredEvent)
                    {
                        if (!dicRegisteredEvent.ContainsKey(eventName))
                        {
                            FSLogger.InfoC($"[New Event] AddOnMessageListener: {eventName}");

                            if (!isInitialized)
                            {
                                // saved eventName. and it will be processed after initialized.
                                FSLogger.ErrorC("Channel is not initialized.");
                                lock (delayedRegisterEventList)
                                {
                                    if (!delayedRegisterEventList.Contains(eventName))
                                    {
                                        FSLogger.ErrorC($"{eventName} be registered after initialize");
                                        delayedRegisterEventList.Add(eventName);
                                    }
                                }
                            }
                            else
                            {
                                msfChannel.AddOnMessageListener(eventName, MSFMessageListener);
                            }

                            // Listeners are kept as weak references, so this connection does not
                            // keep a handler alive. Collected handlers are skipped at notify time.
                            List<WeakReference<IMobileConnectionListner>> lListener = new List<WeakReference<IMobileConnectionListner>>();
                            lListener.Add(new WeakReference<IMobileConnectionListner>(handler));
                            dicRegisteredEvent.Add(eventName, lListener);
                        }
                        else
                        {
                            FSLogger.InfoC($"Already added event: {eventName}");
                            dicRegisteredEvent[eventName].Add(new WeakReference<IMobileConnectionListner>(handler));
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return false;
                }
                // Returns false when an exception was caught and logged.
                return true;
            }

            /// <summary>
            /// Returns true even when the event was unknown or an exception was logged, so callers
            /// cannot tell removal failures apart.
            /// </summary>
            internal bool RemoveListener(IMobileConnectionListner handler, string eventName)
            {
                try
                {
                    FSLogger.DebugC("RemoveListener");
                    lock (dicRegisteredEvent)
                    {
                        if (dicRegisteredEvent.ContainsKey(eventName))
                        {
                            // All matching entries are removed in one call, not only the first.
                            // This also clears a handler that was added more than once.
                            dicRegisteredEvent[eventName].RemoveAll(item => Ext.Get(item) == handler);
                            if (dicRegisteredEvent[eventName].Count == 0)
                            {
                                lock (delayedRegisterEventList)
                                {
                                    // it is probably possible that it is in delayedList but not registered by msf
                                    if (!delayedRegisterEventList.Contains(eventName))
                                    {
                                        FSLogger.DebugC($"RemoveOnMessageListeners: {eventName}");
                                        msfChannel.RemoveOnMessageListeners(eventName);
                                    }
                                    else
                                    {
                                        FSLogger.DebugC($"Remove delayedRegisterEventList:  {eventName}");
                                        delayedRegisterEventList.Remove(eventName);
                                    }
                                }
                                dicRegisteredEvent.Remove(eventName);

                            }
                        }
                        else
                        {
                            FSLogger.ErrorC($"{eventName} event was not registered!");
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return true;
            }

            /// <summary>
            /// Returns false before initialization, for a null eventName, or on an exception. A
            /// channel that reports itself disconnected gets Connect called first, and the message
            /// is still published afterwards.
            /// </summary>
            public override bool Send(string sendData, string eventName)
            {
                try
                {
                    FSLogger.InfoC($"data = {sendData}");
                    if (!isInitialized || msfChannel == null)
                    {
                        FSLogger.ErrorC("not initialized yet");
                        return false;
                    }
                    if (!msfChannel.IsConnected())
                    {
                        FSLogger.ErrorC("Channel is not connected");
                        Connect();
                    }

                    if (eventName == null)
                    {
                        FSLogger.ErrorC("eventName is null");
                        return false;
                    }
                    // The third argument "all" is the publish target passed to SmartView for every
                    // send.
                    msfChannel.Publish(eventName, sendData, "all");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Snapshots live listeners under the lock and calls them outside it. A handler can
            /// then register or unregister from inside its callback without deadlocking on
            /// dicRegisteredEvent.
            /// </summary>
            void NotifyMSFConnectionEvent(Message message)
            {
                try
                {
                    List<IMobileConnectionListner> lTargetHandler = new List<IMobileConnectionListner>();

                    lock (dicRegisteredEvent)
                    {
                        // An event name with no entry makes the indexer throw
                        // KeyNotFoundException. The catch below logs it and no listener is
                        // notified.
                        foreach (WeakReference<IMobileConnectionListner> refListner in dicRegisteredEvent[message.EventName])
                        {
                            refListner.TryGetTarget(out IMobileConnectionListner target);

                            if (target != null)
                            {
                                lTargetHandler.Add(target);
                            }
                        }
                    }

                    // For example, event "play" with data 5 produces
                    // {"EventName":"play","Data":"5"}. Data is always stored as its ToString text.
                    JObject jsonData =
                        new JObject
                        {
                            ["EventName"] = message.EventName,
                            ["Data"] = message.Data.ToString()
                        };

                    foreach (var item in lTargetHandler)
                    {
                        // Each live listener gets its own low-priority event. All of them share
                        // the same serialized JSON text, channel name and MSF connection type.
                        FSEventManager.Send<FSEventManager.Object>((o) =>
                        {
                            item.OnMobileConnectionEvent(MobileConnectionType.MSF, ChannelName, jsonData.ToString());
                        }, null, priority: FSEventManager.Priority.Low);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }
    }
}
