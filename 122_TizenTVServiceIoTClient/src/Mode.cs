/*
 * Represents one mode: a named entry that points to a set of devices and can be run as a unit.
 * BuildDetailInfo fills its fields from a JSON object and links devices by Id from a list the
 * caller passes in. ApplyChanges copies another instance with the same Id onto this one. Execute
 * sends a JSON request through ClientService.SetValue. Notify raises the execution result to
 * handlers attached through IMode.OnExecutionUpdate, and RemoveAllExecutionUpdateEventHandler
 * detaches them all.
 */
extern alias TVSystem;
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.IoT.Client.Json;
using TVSystem::Tizen.TV.System;

namespace Tizen.TV.Service.IoT.Client
{
    internal class Mode : Base, IMode
    {
        /// <summary>
        /// Holds the Device objects found in the list passed to BuildDetailInfo, not copies, so
        /// changes to those devices show through here.
        /// </summary>
        private ThreadSafeList<Device> RelatedDevices;

        private IPlace _Place;

        internal Mode() : base()
        {
            RelatedDevices = new ThreadSafeList<Device>();
        }

        ~Mode()
        {
            lock (Sync)
            {
                Log.Debug(Constant.tag, "delete Mode");
                RelatedDevices.Clear();
                RelatedDevices = null;
                _Place = null;
            }
        }

        public IPlace Place
        {
            get
            {
                lock (Sync)
                {
                    return _Place;
                }
            }
            set
            {
                lock (Sync)
                {
                    _Place = value;
                }
            }
        }

        /// <summary>
        /// Hides the base ApplyChanges instead of overriding it. A mismatched Id is logged and the
        /// method returns with nothing changed. Otherwise the base fields are copied, then the
        /// device list is replaced by the other mode's device references.
        /// </summary>
        public new void ApplyChanges(Mode other)
        {
            if (this.Id != other.Id)
            {
                Log.Error(Constant.tag, "different mode:" + this.SecuredId + ", "
                                + other.SecuredId);
                return;
            }

            base.ApplyChanges(other);

            this.RelatedDevices.Clear();
            this.RelatedDevices.AddRange(other.RelatedDevices);
        }

        /// <summary>
        /// Never returns null: an unknown Id yields a fresh Device, so callers must check that
        /// object rather than compare with null.
        /// </summary>
        public Device FindDevice(string deviceId)
        {
            Device _device = RelatedDevices.Find(x => x.Id == deviceId);
            return (_device == null ? new Device() : _device);
        }

        /// <summary>
        /// Returns the live internal list as it is. Neither option nor filterType is read, so no
        /// sorting or filtering happens.
        /// </summary>
        public IEnumerable<IDevice> Devices(OrderingOption option, string filterType = "no filtering")
        {
            return RelatedDevices;
        }

        /// <summary>
        /// Sends {"ExecuteMode":{"ModeId":&lt;Id&gt;}} as a string. A SetValue failure reaches the
        /// caller as a ClientException. The result arrives later through Notify.
        /// </summary>
        public void Execute()
        {
            ClientService.SetValue(CreateModeExecutionRequestForm(Id).ToString());
        }

        private JObject CreateModeExecutionRequestForm(string id)
        {
            JObject rootObject = null;

            try
            {
                JObject modeExecutionObject = new JObject();
                modeExecutionObject.Add("ModeId", id);

                rootObject = new JObject();
                rootObject.Add("ExecuteMode", modeExecutionObject);
            }
            catch (JsonException e)
            {
                throw new ClientException("Fail to make mode execution request form", e);
            }

            return rootObject;
        }

        /// <summary>
        /// Each field is set only when its key is present and not null, so missing keys keep their
        /// earlier values. Score and Index are parsed as UInt32; a FormatException or
        /// OverflowException is not a JsonException and so escapes the catch below.
        /// </summary>
        public void BuildDetailInfo(JObject jsonObject, List<Device> devices)
        {
            try
            {
                if (!JToken.IsNull(jsonObject["Name"]))
                {
                    this.Name = jsonObject["Name"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Nickname"]))
                {
                    this.Nickname = jsonObject["Nickname"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Id"]))
                {
                    this.Id = jsonObject["Id"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Icon"]))
                {
                    this.Icon = jsonObject["Icon"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Score"]))
                {
                    this.Score = UInt32.Parse(jsonObject["Score"].ToString(), CultureInfo.InvariantCulture);
                }
                if (!JToken.IsNull(jsonObject["Index"]))
                {
                    this.Index = UInt32.Parse(jsonObject["Index"].ToString(), CultureInfo.InvariantCulture);
                    Log.Debug(Constant.tag, " - Mode ["+this.Name + "/" + this.Index.ToString() + "]");
                }

                // The list is cleared whether or not Relate_Devices is present, so a JSON object
                // without that key leaves the mode with no devices.
                RelatedDevices.Clear();

                if (!JToken.IsNull(jsonObject["Relate_Devices"]))
                {
                    // The array is read back from the token's string form. Each entry's Id is
                    // looked up in the devices argument, and Ids not found there are skipped, so
                    // only known devices are linked.
                    JArray deviceList = JArray.Parse(jsonObject["Relate_Devices"].ToString());
                    foreach (JToken deviceItem in deviceList)
                    {
                        JObject deviceObject = (JObject)deviceItem;
                        if (!JToken.IsNull(deviceObject["Id"]))
                        {
                            Device tmpDevice;
                            if ((tmpDevice = devices.Find(x => x.Id == deviceObject["Id"].ToString())) != null)
                                RelatedDevices.Add(tmpDevice);
                        }
                    }
                }
            }
            catch (JsonException e)
            {
                Log.Info(Constant.tag, e.Message);
            }
        }

        #region Notification to the client

        /// <summary>
        /// The event is copied to a local first, so a handler removed on another thread between the
        /// null check and the call cannot null it out. With no handler attached, this throws
        /// instead of dropping the result.
        /// </summary>
        public void Notify(bool isSuccess, IEnumerable<IDevice> failedDevices)
        {
            var temp = ExecutionUpdateEvent;
            if (temp == null)
            {
                throw new ClientException("No handler to notify for mode");
            }
            temp(this, new ModeExecutionEventArgs(isSuccess, failedDevices));
        }

        private event EventHandler<ModeExecutionEventArgs> ExecutionUpdateEvent;
        /// <summary>
        /// Explicit interface event: callers attach through IMode, and add/remove forward to the
        /// private event after logging SecuredId.
        /// </summary>
        event EventHandler<ModeExecutionEventArgs> IMode.OnExecutionUpdate
        {
            add
            {
                Log.Info(Constant.tag, "+IMode.OnExecutionUpdate: " + this.SecuredId);
                ExecutionUpdateEvent += value;
            }
            remove
            {
                Log.Info(Constant.tag, "-IMode.OnExecutionUpdate: " + this.SecuredId);
                ExecutionUpdateEvent -= value;
            }
        }
        /// <summary>
        /// With no handlers, the event field is null and GetInvocationList throws
        /// NullReferenceException; that case is caught and only logged. Otherwise each delegate in
        /// the snapshot array is removed one by one, under Sync.
        /// </summary>
        public void RemoveAllExecutionUpdateEventHandler()
        {
            try
            {
                lock (Sync)
                {
                    Delegate[] EventList = ExecutionUpdateEvent.GetInvocationList();
                    foreach (EventHandler<ModeExecutionEventArgs> obj in EventList)
                    {
                        ExecutionUpdateEvent -= obj;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                Log.Info(Constant.tag, "No handler in ExecutionUpdateEvent " + e.Message);
            }
        }
        #endregion
    }
}
