/*
 * Publishes notification service records to other apps through Tizen data control map providers. A
 * single ServiceIdProvider, bound to the data ID "_SERVICE_ID_", lists, adds and removes service
 * IDs, and keeps one ServiceInfoProvider per ID in a dictionary keyed by that ID. Each
 * ServiceInfoProvider uses its service ID both as its data ID and as the key for ServiceManager
 * lookups, and it reads and updates that one record. Both kinds start running in their
 * constructors. After a change, both send a data-change notice to registered listeners.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.DataControl;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    internal class ServiceIdProvider : Provider
    {
        /// <summary>
        /// Running per-service providers keyed by service ID. Entries are stopped and disposed
        /// before removal, both in DeleteServiceId and in the finalizer.
        /// </summary>
        public Dictionary<string, ServiceInfoProvider> serviceInfoProviders = null;

        private static ServiceIdProvider serviceIdProvider;
        /// <summary>
        /// Created on first access without locking. Because the constructor calls Run, this first
        /// access is also what starts serving requests for "_SERVICE_ID_".
        /// </summary>
        public static ServiceIdProvider Instance
        {
            get
            {
                if (serviceIdProvider == null)
                    serviceIdProvider = new ServiceIdProvider();
                return serviceIdProvider;
            }
        }

        /// <summary>
        /// The dictionary is created before Run so it already exists when requests arrive.
        /// Permission and state failures from Run are only logged, and the instance is still
        /// created and handed out by Instance.
        /// </summary>
        private ServiceIdProvider() : base("_SERVICE_ID_")
        {
            ComUtil.LOGI("init service id provider");
            serviceInfoProviders = new Dictionary<string, ServiceInfoProvider>();
            try
            {
                base.Run();
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Stops and disposes this provider, then every per-service provider, and drops the
        /// dictionary.
        /// </summary>
        ~ServiceIdProvider()
        {
            base.Stop();
            base.Dispose();

            if (serviceInfoProviders != null)
            {
                Dictionary<string, ServiceInfoProvider>.Enumerator serviceEnumerator = serviceInfoProviders.GetEnumerator();
                while (serviceEnumerator.MoveNext())
                {
                    serviceEnumerator.Current.Value.StopProvider();
                }
                serviceInfoProviders.Clear();
                serviceInfoProviders = null;
            }
        }

        /// <summary>
        /// Reads every stored ID and creates providers only for IDs not yet in the dictionary, so a
        /// repeated call adds only new ones. A null or empty list leaves the dictionary unchanged.
        /// An exception stops the loop, and providers created before it are kept.
        /// </summary>
        public void LoadServiceInfoProvider()
        {
            IList<String> listServiceId = ServiceDB.Instance.GetServiceIdList();

            if (listServiceId != null && listServiceId.Count > 0)
            {
                try
                {
                    foreach (string serviceId in listServiceId)
                    {
                        ComUtil.LOGI("load service info: " + serviceId);
                        if (!serviceInfoProviders.ContainsKey(serviceId))
                            serviceInfoProviders.Add(serviceId, new ServiceInfoProvider(serviceId));
                    }
                    listServiceId.Clear();
                    listServiceId = null;
                }
                catch (ArgumentException e)
                {
                    ComUtil.LOGE(e.Message);
                }
                catch (NotSupportedException e)
                {
                    ComUtil.LOGE(e.Message);
                }
            }
        }

        /// <summary>
        /// "_SERVICE_ID_" is skipped because it is this object's own data ID. IDs that are already
        /// present are ignored, so repeated adds create no second provider.
        /// </summary>
        public void AddServiceInfoProvider(string serviceId)
        {
            if (serviceId.Equals("_SERVICE_ID_"))
                return;

            try
            {
                ComUtil.LOGI("add service info: " + serviceId);
                if (!serviceInfoProviders.ContainsKey(serviceId))
                    serviceInfoProviders.Add(serviceId, new ServiceInfoProvider(serviceId));
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Acts only on IDs present in ServiceDB. A stored ID that has no provider yet gets one
        /// first, and then that provider broadcasts its current on/off option.
        /// </summary>
        public void UpdateServiceInfoProvider(string serviceId)
        {
            try
            {
                ComUtil.LOGI("update service info: " + serviceId);
                if (ServiceDB.Instance.IsExistServiceId(serviceId))
                {
                    if (!serviceInfoProviders.ContainsKey(serviceId))
                        serviceInfoProviders.Add(serviceId, new ServiceInfoProvider(serviceId));
                    serviceInfoProviders[serviceId].UpdateOnOffOption();
                }
                else
                {
                    ComUtil.LOGI(serviceId + " does not exist");
                }
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Answers only the SERVICE_ID key. The reply is a flat key/value array in which the same
        /// key is repeated: for stored IDs "a" and "b" it is {key, "a", key, "b"}, so its length is
        /// twice the count. A wrong key, no stored IDs or a failed read returns a failed result
        /// with null data.
        /// </summary>
        protected override MapGetResult OnMapGet(string key)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("key:" + key);

                if (!key.Equals(ServiceManager.SERVICE_ID))
                {
                    ComUtil.LOGE("key is not " + ServiceManager.SERVICE_ID);
                    return new MapGetResult(null, false);
                }

                try
                {
                    IList<String> listServiceId = ServiceDB.Instance.GetServiceIdList();

                    if (listServiceId != null && listServiceId.Count > 0)
                    {
                        int count = listServiceId.Count * 2;
                        string[] json = new string[count];
                        int j = 0;

                        // Each pass advances i by two and j by one, so j reaching Count ends the
                        // loop exactly when i reaches count.
                        for (int i = 0; i < count && j < listServiceId.Count; j++)
                        {
                            json[i++] = key;
                            json[i++] = listServiceId[j];
                            ComUtil.LOGI("/" + listServiceId[j] + "/");
                        }
                        listServiceId.Clear();
                        listServiceId = null;
                        return new MapGetResult(json, true);
                    }
                }
                catch (NotSupportedException e)
                {
                    ComUtil.LOGE("failed to get service id:" + e.Message);
                }
                return new MapGetResult(null, false);
            }
        }

        /// <summary>
        /// ServiceManager.AddServiceId decides whether the ID is accepted. Only an accepted ID gets
        /// a per-service provider and a change notice carrying the new ID; a rejected one changes
        /// nothing here and returns false.
        /// </summary>
        protected override MapAddResult OnMapAdd(string key, string serviceId)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("key:" + key + ", value:" + serviceId);

                if (!key.Equals(ServiceManager.SERVICE_ID))
                {
                    ComUtil.LOGE("key is not " + ServiceManager.SERVICE_ID);
                    return new MapAddResult(false);
                }

                if (ServiceManager.AddServiceId(serviceId))
                {
                    AddServiceInfoProvider(serviceId);
                    SendChangingData(ChangeType.MapSet, serviceId);
                    return new MapAddResult(true);
                }
                return new MapAddResult(false);
            }
        }

        /// <summary>
        /// Once the key matches, removal always reports success. It deletes the service in
        /// ServiceManager, stops and drops its provider if one exists, and broadcasts the ID.
        /// </summary>
        protected override MapRemoveResult OnMapRemove(string key, string serviceId)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("key:" + key + ", value:" + serviceId);

                if (!key.Equals(ServiceManager.SERVICE_ID))
                {
                    ComUtil.LOGE("key is not " + ServiceManager.SERVICE_ID);
                    return new MapRemoveResult(false);
                }

                ServiceManager.DeleteService(serviceId);
                DeleteServiceId(serviceId);
                SendChangingData(ChangeType.MapAdd, serviceId);
                return new MapRemoveResult(true);
            }
        }

        /// <summary>
        /// Only map operations are served; the SQL-style handlers return null.
        /// </summary>
        protected override SelectResult OnSelect(string query, string where, string[] columList, int columnCount, string order, int pageNum, int countPerPage)
        {
            return null;
        }

        protected override InsertResult OnInsert(string query, Bundle insertData)
        {
            return null;
        }

        protected override UpdateResult OnUpdate(string query, string where, Bundle updateData)
        {
            return null;
        }

        protected override DeleteResult OnDelete(string query, string where)
        {
            return null;
        }

        /// <summary>
        /// Every listener request is accepted. Accepted listeners then receive the notices sent
        /// through SendChangingData.
        /// </summary>
        protected override DataChangeListenResult OnDataChangeListenRequest(string requestAppID)
        {
            ComUtil.LOGI("add data change list request:" + requestAppID);
            return new DataChangeListenResult(ResultType.Success);
        }

        /// <summary>
        /// Sends the ID under the SERVICE_ID key to this data ID's listeners. Send failures are
        /// logged and swallowed, so the map operation that called this still reports success. The
        /// bundle is disposed after sending.
        /// </summary>
        private void SendChangingData(ChangeType type, string serviceId)
        {
            using (Bundle serviceIdBundle = new Bundle())
            {
                try
                {
                    serviceIdBundle.AddItem(ServiceManager.SERVICE_ID, serviceId);
                    base.SendDataChange(type, serviceIdBundle);
                    ComUtil.LOGI("SendDataChange to " + base.DataID + ": service_id, " + serviceId);
                }
                catch (ArgumentException e)
                {
                    ComUtil.LOGE(e.Message);
                }
                catch (InvalidOperationException e)
                {
                    ComUtil.LOGE(e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    ComUtil.LOGE(e.Message);
                }
            }
        }

        /// <summary>
        /// Unknown IDs are ignored. The provider is stopped and disposed before its entry leaves
        /// the dictionary.
        /// </summary>
        private void DeleteServiceId(string serviceId)
        {
            if (serviceInfoProviders.ContainsKey(serviceId))
            {
                ComUtil.LOGI("delete service id:" + serviceId);
                serviceInfoProviders[serviceId].StopProvider();
                serviceInfoProviders.Remove(serviceId);
            }
        }
    }

    internal class ServiceInfoProvider : Provider
    {
        private string ServiceId { get; set; } = null;

        /// <summary>
        /// The provider starts at once. Run failures are only logged, and the object is still
        /// created and kept by ServiceIdProvider.
        /// </summary>
        public ServiceInfoProvider(string serviceId) : base(serviceId)
        {
            ServiceId = serviceId;
            ComUtil.LOGI("start service id: " + ServiceId);
            try
            {
                base.Run();
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        ~ServiceInfoProvider()
        {
            StopProvider();
        }

        public void StopProvider()
        {
            base.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Reads the stored on/off option and broadcasts it as a single SERVICE_ONOFF_OPTION entry,
        /// converted by BooleanToString. If the service is unknown, nothing is sent and an error is
        /// logged.
        /// </summary>
        public void UpdateOnOffOption()
        {
            ComUtil.LOGI("service id: " + ServiceId);
            if (ServiceManager.IsExistService(ServiceId))
            {
                bool option = ServiceManager.GetOnOffOption(ServiceId);
                SendChangingData(ChangeType.MapRemove, ServiceManager.SERVICE_ONOFF_OPTION, ServiceManager.BooleanToString(option));
            }
            else
            {
                ComUtil.LOGE(ServiceId + " does not exist in " + ServiceManager.SERVICE_INFO + " list");
            }
        }

        /// <summary>
        /// For the SERVICE_ID key, the reply is the whole record as eight key/value pairs, with
        /// booleans converted by BooleanToString. Any other key returns one pair with the stored
        /// item passed through StringToStringBoolean. A missing record or a null or empty item
        /// gives a failed result.
        /// </summary>
        protected override MapGetResult OnMapGet(string key)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("key:" + key);

                if (key.Equals(ServiceManager.SERVICE_ID))
                {
                    ServiceInfo serviceInfo = ServiceManager.GetService(ServiceId);
                    if (serviceInfo != null)
                    {
                        string[] json = new string[] {
                                ServiceManager.SERVICE_ID, serviceInfo.service_id,
                                ServiceManager.SERVICE_NAME, serviceInfo.service_name,
                                ServiceManager.SERVICE_NAME_SID, serviceInfo.service_name_sid,
                                ServiceManager.SERVICE_ICON, serviceInfo.service_icon,
                                ServiceManager.SERVICE_DEFAULT_OPTION, ServiceManager.BooleanToString(serviceInfo.service_default_option),
                                ServiceManager.SERVICE_ONOFF_OPTION, ServiceManager.BooleanToString(serviceInfo.service_onoff_option),
                                ServiceManager.SERVICE_SHOW_POPUP, ServiceManager.BooleanToString(serviceInfo.service_show_popup),
                                ServiceManager.SERVICE_POPUP_NAME, serviceInfo.service_popup_name
                            };
                        // The array always holds an even number of entries (sixteen), so i + 1
                        // stays in range.
                        for (int i = 0; i < json.Length; i += 2)
                        {
                            ComUtil.LOGI("key:" + json[i] + ", value:" + json[i + 1]);
                        }
                        return new MapGetResult(json, true);
                    }
                }
                else
                {
                    string value = ServiceManager.GetItem(ServiceId, key);
                    if (!string.IsNullOrEmpty(value))
                    {
                        string[] json = new string[] { key, ServiceManager.StringToStringBoolean(value) };
                        ComUtil.LOGI("/" + value + "/");
                        return new MapGetResult(json, true);
                    }
                }
                return new MapGetResult(null, false);
            }
        }

        /// <summary>
        /// Each bundle becomes one ServiceInfo. Listed keys fill their fields, with the boolean
        /// ones parsed by StringToBoolean; any other key is ignored, and fields with no key keep
        /// ServiceInfo's initial values. Each record is stored, its bundle is broadcast and echoed
        /// in the result at its index, and the overall result is always true.
        /// </summary>
        protected override MapBulkAddResult OnMapBulkAdd(BulkData bulkAddData)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("item num:" + bulkAddData.GetCount().ToString());

                bool result = true;
                BulkResultData resultData = new BulkResultData();
                for (int i = 0; i < bulkAddData.GetCount(); ++i)
                {
                    ServiceInfo service = new ServiceInfo();

                    Bundle bundle = bulkAddData.GetData(i);
                    IEnumerable<string> keys = bundle.Keys;
                    foreach (string key in keys)
                    {
                        ComUtil.LOGI(string.Format("key:{0}, value:{1}", key, bundle.GetItem(key)));
                        switch (key)
                        {
                            case ServiceManager.SERVICE_ID:
                                // "as string" yields null for a non-string item instead of
                                // throwing.
                                service.service_id = bundle.GetItem(key) as string;
                                break;

                            case ServiceManager.SERVICE_NAME:
                                service.service_name = bundle.GetItem(key) as string;
                                break;

                            case ServiceManager.SERVICE_NAME_SID:
                                service.service_name_sid = bundle.GetItem(key) as string;
                                break;

                            case ServiceManager.SERVICE_ICON:
                                service.service_icon = bundle.GetItem(key) as string;
                                break;

                            case ServiceManager.SERVICE_DEFAULT_OPTION:
                                service.service_default_option = ServiceManager.StringToBoolean(bundle.GetItem(key) as string);
                                break;

                            case ServiceManager.SERVICE_SHOW_POPUP:
                                service.service_show_popup = ServiceManager.StringToBoolean(bundle.GetItem(key) as string);
                                break;

                            case ServiceManager.SERVICE_POPUP_NAME:
                                service.service_popup_name = bundle.GetItem(key) as string;
                                break;
                        }
                    }

                    ServiceManager.AddService(service);
                    // The incoming bundle is sent as received, not rebuilt from the parsed record.
                    SendChangingData(ChangeType.MapSet, bundle);
                    resultData.Add(bundle, i);
                }
                return new MapBulkAddResult(resultData, result);
            }
        }


        /// <summary>
        /// The ID can't be changed because it is this provider's data ID. Any other key is written
        /// with newValue, and oldValue is only logged. The new value is then broadcast as one pair,
        /// and success is returned without checking the write.
        /// </summary>
        protected override MapSetResult OnMapSet(string key, string oldValue, string newValue)
        {
            using (ExitManager exitManager = new ExitManager(5))
            {
                ComUtil.LOGI("key:" + key + ", oldValue:" + oldValue + ", newValue:" + newValue);

                if (key.Equals(ServiceManager.SERVICE_ID))
                {
                    ComUtil.LOGE("service id can't be updated");
                    return new MapSetResult(false);
                }

                ServiceManager.UpdateItem(ServiceId, key, newValue);
                SendChangingData(ChangeType.MapRemove, key, newValue);
                return new MapSetResult(true);
            }
        }

        protected override SelectResult OnSelect(string query, string where, string[] columList, int columnCount, string order, int pageNum, int countPerPage)
        {
            return null;
        }

        protected override InsertResult OnInsert(string query, Bundle insertData)
        {
            return null;
        }

        protected override UpdateResult OnUpdate(string query, string where, Bundle updateData)
        {
            return null;
        }

        protected override DeleteResult OnDelete(string query, string where)
        {
            return null;
        }

        protected override DataChangeListenResult OnDataChangeListenRequest(string requestAppID)
        {
            ComUtil.LOGI("add data change list request:" + requestAppID);
            return new DataChangeListenResult(ResultType.Success);
        }

        /// <summary>
        /// All notices from this provider pass through here. Send failures are logged and
        /// swallowed, so callers' results are not affected.
        /// </summary>
        private void SendChangingData(ChangeType type, Bundle bundle)
        {
            try
            {
                base.SendDataChange(type, bundle);
                ComUtil.LOGI("SendDataChange to " + base.DataID);
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Builds a bundle of all eight record fields, with booleans as strings from
        /// BooleanToString, and sends it through the bundle overload.
        /// </summary>
        private void SendChangingData(ChangeType type, ServiceInfo service)
        {
            using (Bundle serviceBundle = new Bundle())
            {
                serviceBundle.AddItem(ServiceManager.SERVICE_ID, service.service_id);
                serviceBundle.AddItem(ServiceManager.SERVICE_NAME, service.service_name);
                serviceBundle.AddItem(ServiceManager.SERVICE_NAME_SID, service.service_name_sid);
                serviceBundle.AddItem(ServiceManager.SERVICE_ICON, service.service_icon);
                serviceBundle.AddItem(ServiceManager.SERVICE_DEFAULT_OPTION, ServiceManager.BooleanToString(service.service_default_option));
                serviceBundle.AddItem(ServiceManager.SERVICE_ONOFF_OPTION, ServiceManager.BooleanToString(service.service_onoff_option));
                serviceBundle.AddItem(ServiceManager.SERVICE_SHOW_POPUP, ServiceManager.BooleanToString(service.service_show_popup));
                serviceBundle.AddItem(ServiceManager.SERVICE_POPUP_NAME, service.service_popup_name);
                SendChangingData(type, serviceBundle);
            }
        }

        /// <summary>
        /// Applies the same StringToStringBoolean conversion that OnMapGet uses for single items.
        /// This way listeners receive a value in the same form a later read returns.
        /// </summary>
        private void SendChangingData(ChangeType type, string key, string value)
        {
            using (Bundle serviceBundle = new Bundle())
            {
                serviceBundle.AddItem(key, ServiceManager.StringToStringBoolean(value));
                SendChangingData(type, serviceBundle);
                ComUtil.LOGI(key + ", " + value);
            }
        }
    }
}
