using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Tizen;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quavilor.Tizen.SmartThings.Client
{
	/// <summary>
	/// Device represents the device instance.
	/// </summary>
	public class Device
	{
#region private variable

		private CloudDeviceState _cloudDeviceState;
		private int _resourceCount;
		private string _id;
		private string _name;
		private string _nick;
		private string _prefix;
		private string _color;
		private string _locale;
		private string _groupId;
		private string _firmwareVersion;
		private string _manufactureName;
		private string _vendorId;
		private string _uiMetadataVersion;
		private List<string> _deviceTypes;
		private List<Resource> _resources;
		private List<string> _observableResourceUris;
		private List<string> _subscribedFlag;

#endregion

#region internal static variable

		/// <summary>
		/// Held in a static field so the delegate handed to native code stays reachable for as long
		/// as the class is loaded; a delegate that is only a local could be collected while native
		/// code still holds its pointer.
		/// </summary>
		private static Interop.SmartThingsClient.SubscribeCallback _subscribeCallback = new Interop.SmartThingsClient.SubscribeCallback(
			(string deviceId, string resUri, string rcsRep, string rcsDataType, string ocfErrorCode, string CallbackName, IntPtr userData) =>
			{
				Log.Info("SC_CSAPI", "_subscribeCallback Di : " + deviceId + ", uri : " + resUri);
				var e = new InternalSubscribeEventArgs()
				{
					DeviceId = deviceId,
					ResUri = resUri,
					RcsRep = rcsRep,
					RcsDataType = rcsDataType,
					OcfErrorCode = ocfErrorCode,
					CallbackName = CallbackName
				};

				// Raised with a null sender and shared by every Device, so a handler has to filter
				// on DeviceId itself to tell which device the change came from.
				_instanceSubscribe?.Invoke(null, e);
			}
		);

		/// <summary>
		/// These callbacks are static and set by the first Device constructor only, so a later
		/// Device leaves the delegate a pending native request holds in place. They capture no
		/// instance state, so any instance raises the same static events.
		/// </summary>
		private static Interop.SmartThingsClient.RemoteRepresentationCallback _remoteRepresentationCallback = null;
		private static Interop.SmartThingsClient.RemoteAttributesCallback _remoteAttributesCallback = null;
		private static Interop.SmartThingsClient.DeviceResultCallback _deviceNickChangedCallback = null;

		/// <summary>
		/// The backing events are static, so a handler added through any Device instance receives
		/// events for all devices, and it stays attached until it is removed explicitly.
		/// </summary>
		private static event System.EventHandler<InternalSubscribeEventArgs> _instanceSubscribe = null;
		private static event System.EventHandler<SubscribeEventArgs> _subscribe = null;
		private static event System.EventHandler<RemoteRepresentationEventArgs> _remoteRepresentation = null;
		private static event System.EventHandler<RemoteAttributesEventArgs> _remoteAttributes = null;

#endregion

#region public event
		/// <summary>
		/// <para>The Instance Subscribe Changed event handler.</para>
		/// <para>This event is occured when subscribe is called to change the device state.</para> 
		/// </summary>
		internal event System.EventHandler<InternalSubscribeEventArgs> InstanceSubscribeChanged
		{
			add
			{
				_instanceSubscribe += value;
			}
			remove
			{
				_instanceSubscribe -= value;
			}
		}

		/// <summary>
		/// <para> The Subscribe Changed event handler. </para>
		/// <para> This event is occured when subscribe is called to change the device state. </para>
		/// </summary>
		public event System.EventHandler<SubscribeEventArgs> SubscribeChanged
		{
			add
			{
				_subscribe += value;
			}
			remove
			{
				_subscribe -= value;
			}
		}

		/// <summary>
		/// <para>The Remote Representation Changed event handler.</para>
		/// <para>This event is occurred the device sends the information about the status of the resource.</para>
		/// </summary>
		public event System.EventHandler<RemoteRepresentationEventArgs> RemoteRepresentationChanged
		{
			add
			{
				_remoteRepresentation += value;
			}
			remove
			{
				_remoteRepresentation -= value;
			}
		}

		/// <summary>
		/// <para>The Remote Attributes Changed event handler.</para>
		/// <para>This event is occured when the device sends the information about the status of the resource.</para>
		/// </summary>
		public event System.EventHandler<RemoteAttributesEventArgs> RemoteAttributesChanged
		{
			add
			{
				_remoteAttributes += value;
			}
			remove
			{
				_remoteAttributes -= value;
			}
		}
#endregion

#region constructor / destructor
		/// <summary>
		///  Default constructor for the Device class.
		/// </summary>
		/// {isInternal=true}
		internal Device()
		{
			Log.Debug("SC_CSAPI", "Device Constructor ");

			_cloudDeviceState = CloudDeviceState.Disconnected;
			_resourceCount = 0;
			_id = string.Empty;
			_name = string.Empty;
			_nick = string.Empty;
			_prefix = string.Empty;
			_color = string.Empty;
			_locale = string.Empty;
			_groupId = string.Empty;
			_firmwareVersion = string.Empty;
			_manufactureName = string.Empty;
			_vendorId = string.Empty;
			_uiMetadataVersion = string.Empty;
			_deviceTypes = new List<string>();
			_resources = new List<Resource>();
			_observableResourceUris = new List<string>();
			_subscribedFlag = new List<string>();

			// Assigned here rather than at declaration so the static field holds a live delegate
			// before any Get/SetRemoteRepresentation call passes it to native code.
			_remoteRepresentationCallback ??= (result, rcsRep, resUri, rcsDataType, ocfErrorCode, pluginCBName, userData) =>
			{
				Log.Info("SC_CSAPI", "######### Receive Remote Representation Callback ##########");
				var e = new RemoteRepresentationEventArgs()
				{
					ResourceRepresentation = rcsRep,
					ResourceUri = resUri,
					ResourceDataType = rcsDataType,
					OCFErrorCode = ocfErrorCode,
					PluginCallbackName = pluginCBName
				};

				_remoteRepresentation?.Invoke(null, e);
			};

			_remoteAttributesCallback ??= (result, attr, resUri, rcsDataType, ocfErrorCode, pluginCBName, userData) =>
			{
				Log.Info("SC_CSAPI", "######### Receive Remote Attributes Callback ##########");
				var e = new RemoteAttributesEventArgs()
				{
					Attributes = attr,
					ResourceUri = resUri,
					ResourceDataType = rcsDataType,
					OCFErrorCode = ocfErrorCode,
					PluginCallbackName = pluginCBName
				};

				_remoteAttributes?.Invoke(null, e);
			};
		}

		/// <summary>
		///  Default destructor for the Device class.
		/// </summary>
		/// {isInternal=true}
		~Device()
		{
			Log.Debug("SC_CSAPI", "Device Destructor ");

			// Runs on the finalizer thread; it only empties the managed lists and does not
			// unsubscribe anything on the native side.
			_deviceTypes.Clear();
			_observableResourceUris.Clear();
			_resources.Clear();
			_subscribedFlag.Clear();
		}
#endregion

#region public interface
		/// <summary>
		/// <para> Attributes of the GarvoTix Cloud Client Device related to device property and resource uri (read-only attributes). </para>
		/// <para> This method should be called after GetCloudPublishedDevices for these to have values.</para>
		///</summary>
		public CloudDeviceState CloudDeviceState
		{
			get
			{
				return _cloudDeviceState;
			}

			internal set
			{
				_cloudDeviceState = value;
			}
		}

		/// <summary>
		/// <para> Number of valid device resources. </para>
		///</summary>
		public int ResourceCount
		{
			get
			{
				return _resourceCount;
			}

			internal set
			{
				_resourceCount = value;
			}
		}

		/// <summary>
		/// <para> Id of the device (read-only attribute). </para>
		///</summary>
		public string Id
		{
			get
			{
				return _id;
			}

			internal set
			{
				_id = value;
			}
		}

		/// <summary>
		/// <para> Name of the device (read-only attribute). </para>
		///</summary>
		public string Name
		{
			get
			{
				return _name;
			}
			internal set
			{
				_name = value;
			}
		}

		/// <summary>
		/// <para> Nick Name of the device (read-only attribute).  </para>
		///</summary>
		public string Nick
		{
			get
			{
				return _nick;
			}

			internal set
			{
				_nick = value;
			}
		}

		/// <summary>
		/// <para>Prefix of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string Prefix
		{
			get
			{
				return _prefix;
			}

			internal set
			{
				_prefix = value;
			}
		}

		/// <summary>
		/// <para> Color of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string Color
		{
			get
			{
				return _color;
			}

			internal set
			{
				_color = value;
			}
		}

		/// <summary>
		/// <para> Locale of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string Locale
		{
			get
			{
				return _locale;
			}

			internal set
			{
				_locale = value;
			}
		}

		/// <summary>
		/// <para> Group Id of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string GroupId
		{
			get
			{
				return _groupId;
			}

			internal set
			{
				_groupId = value;
			}
		}

		/// <summary>
		/// <para>Firmware version of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string FirmwareVersion
		{
			get
			{
				return _firmwareVersion;
			}

			internal set
			{
				_firmwareVersion = value;
			}
		}

		/// <summary>
		/// <para>Manufacturer name of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string ManufactureName
		{
			get
			{
				return _manufactureName;
			}

			internal set
			{
				_manufactureName = value;
			}
		}

		/// <summary>
		/// <para>Vendor Id of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string VendorId
		{
			get
			{
				return _vendorId;
			}

			internal set
			{
				_vendorId = value;
			}
		}

		/// <summary>
		/// <para>UIMetadataVersion of the devcie - It provides the scheme attribute of device </para>
		///</summary>
		public string UIMetadataVersion
		{
			get
			{
				return _uiMetadataVersion;
			}

			internal set
			{
				_uiMetadataVersion = value;
			}
		}

		/// <summary>
		/// <para> List of preference of /oic/con for coap+tcp or coap. - It provides the scheme attribute of device </para>
		///</summary>
		public ReadOnlyCollection<string> DeviceTypes
		{
			get
			{
				return _deviceTypes.AsReadOnly();
			}
		}

		/// <summary>
		/// <para> List of the resource - It provides the scheme attribute of device  </para>
		///</summary>
		public ReadOnlyCollection<Resource> Resources
		{
			get
			{
				return _resources.AsReadOnly();
			}
		}

		/// <summary>
		/// <para> List of the observable resource uri - It provides the scheme attribute of device  </para>
		///</summary>
		public ReadOnlyCollection<string> ObservableResourceUris
		{
			get
			{
				return _observableResourceUris.AsReadOnly();
			}
		}

		/// <summary> 
		/// <para> It subscribes uris for change request of resource. </para>
		/// </summary>
		/// <param name="uris">Json formatted string array of resource uris </param>
		/// <param name="pluginCallbackName">Plugin CallbackName </param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void Subscribe(string uris, string pluginCallbackName)
		{
			if (uris == null)
			{
				Log.Debug("SC_CSAPI", "Resource uris are null");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			if (isValidJSON(uris) == false)
			{
				Log.Info("SC_CSAPI", "uris is not json format ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			// The duplicate check compares the exact JSON string, so the same URIs with different
			// spacing or order count as a new subscription.
			if (_subscribedFlag.Contains(uris) == true)
			{
				Log.Info("SC_CSAPI", "Already Subscribed");
				return;
			}

			// The string is recorded before the native call and dropped again if that call fails,
			// so retrying the same string subscribes again.
			_subscribedFlag.Add(uris);

			// The static field is set at declaration, so this branch only runs if something has
			// cleared it; it rebuilds an equivalent callback.
			if(_subscribeCallback == null)
			{
				Log.Debug("SC_CSAPI", "Subscribe user callback is null");

				_subscribeCallback = (string deviceId, string resUri, string rcsRep, string rcsDataType, string ocfErrorCode, string CallbackName, IntPtr userData) =>
				{
					Log.Info("SC_CSAPI","_subscribeCallback Di : " + deviceId + ", uri : " + resUri);
					InternalSubscribeEventArgs e = new InternalSubscribeEventArgs()
					{
						DeviceId = deviceId,
						ResUri = resUri,
						RcsRep = rcsRep,
						RcsDataType = rcsDataType,
						OcfErrorCode = ocfErrorCode,
						CallbackName = CallbackName
					};

					_instanceSubscribe?.Invoke(null, e);
				};
			}

			int ret = (int)SmartThingsClientErrorCode.ErrorNone;

			ret = Interop.SmartThingsClient.Subscribe(
						SmartThingsClientHandle.Instance.Handle,
						_id,
						uris,
						pluginCallbackName,
						_subscribeCallback,
						IntPtr.Zero
					);
			if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
			{
				Log.Debug("SC_CSAPI", "Fail to Subscribe");
				_subscribedFlag.Remove(uris);
				throw SmartThingsClientError.GetException(ret);
			}
		}

		/// <summary>
		/// <para>It unsubscribes uris for change request of resource. </para>
		/// </summary>
		/// <param name="uris">Resource uris for Unsubscribe</param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void Unsubscribe(string uris)
		{
			if (uris == null)
			{
				Log.Debug("SC_CSAPI", "Resource uris are null");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			// The local record is removed before the native call, so even if the call fails, a
			// later Subscribe with the same string goes through.
			_subscribedFlag.Remove(uris);

			int ret = (int)SmartThingsClientErrorCode.ErrorNone;

			ret = Interop.SmartThingsClient.Unsubscribe(
						SmartThingsClientHandle.Instance.Handle,
						_id,
						uris
					);
			if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
			{
				Log.Debug("SC_CSAPI", "Fail to Unsubscribe");
				throw SmartThingsClientError.GetException(ret);
			}
		}

		/// <summary>
		/// <para> Getter for the resource types reported by the device. </para>
		/// </summary>
		/// <param name="resourceType" >Resource Type (device/resource) </param>
		/// <param name="ResourceUris">List of resource uris</param>
		/// <param name="ResourceUrisSize">The number of resource uris </param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void GetResourceUris(string resourceType, out System.Collections.ObjectModel.ReadOnlyCollection<string> ResourceUris, out int ResourceUrisSize)
		{
			if (resourceType == null)
			{
				Log.Debug("SC_CSAPI", "Resource type is null");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			IntPtr p_resUri = IntPtr.Zero;
			List<string> resUris = new List<string>();
			int resUrisSize = 0;

			int ret = Interop.SmartThingsClient.GetResourceUris(
					SmartThingsClientHandle.Instance.Handle,
					_id,
					resourceType,
					out p_resUri,
					out resUrisSize
			);

			if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
			{
				Log.Debug("SC_CSAPI", "Fail to Unsubscribe");
				throw SmartThingsClientError.GetException(ret);
			}
			else
			{
				// When the native side reports zero entries, p_resUri is never read and an empty
				// collection is returned.
				if(resUrisSize > 0)
				{
					try
					{
						// The native result is read as an array of resUrisSize char pointers. Each
						// pointer is copied out first and then turned into a managed ANSI string.
						// For example, a size of 3 reads 3 pointer-sized slots starting at
						// p_resUri.
						IntPtr[] ptrList = new IntPtr[resUrisSize];

						Marshal.Copy(p_resUri, ptrList, 0, resUrisSize);

						for(int idx = 0 ; idx < resUrisSize ; idx++)
						{
							resUris.Add(Marshal.PtrToStringAnsi(ptrList[idx]));
						}
					}
					catch(Exception e)
					{
						Log.Debug("SC_CSAPI", "Fail to make resUris " + e.Message);
						throw SmartThingsClientError.GetException(e);
					}

				}
				ResourceUris = resUris.AsReadOnly();
				ResourceUrisSize = resUrisSize;
			}

		}

		/// <summary>
		/// <para>It gets resource representation of remote device. </para>
		/// </summary>
		/// <param name="resourceUri">resource uri. </param>
		/// <param name="resourceQueryParam">resource query parameter. </param>
		/// <param name="pluginCallbackName">Callback name for delivering resource represenation received from remote device.Set null for "interaction.discovered.GETResponse" callback.</param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void GetRemoteRepresentation(string resourceUri, string resourceQueryParam, string pluginCallbackName)
		{
			Log.Info("SC_CSAPI", "Get Remote Representation called");
			// Null and empty are both rejected; resourceQueryParam and pluginCallbackName are
			// passed through unchecked, and null is allowed for either.
			if (string.IsNullOrEmpty(resourceUri) == true)
			{
				Log.Info("SC_CSAPI", "Resource Uri is null ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			int ret = Interop.SmartThingsClient.GetRemoteRepresentation(
									SmartThingsClientHandle.Instance.Handle,
									_id,
									resourceUri,
									resourceQueryParam,
									pluginCallbackName,
									_remoteRepresentationCallback,
									IntPtr.Zero
									);
			if (ret != 0)
			{
				Log.Debug("SC_CSAPI", "Fail to get remote representation");
				throw SmartThingsClientError.GetException(ret);
			}
		}

		/// <summary>
		/// <para>It sets resource representation of remote device. </para>
		/// </summary>
		/// <param name="resourceRepresentation">resource representation</param>
		/// <param name="resourceUri">resource uri </param>
		/// <param name="resourceQueryParam">resource query parameter </param>
		/// <param name="pluginCallbackName">Callback name for delivering resource represenation received from remote device.Set null for 'interaction.discovered.PUTResponse' callback.</param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void SetRemoteRepresentation(string resourceRepresentation,  string resourceUri, string resourceQueryParam, string pluginCallbackName)
		{
			Log.Info("SC_CSAPI", "Set Remote Representation called");
			// The representation must be non-empty and also look like a JSON object or array, as
			// isValidJSON requires below.
			if (string.IsNullOrEmpty(resourceUri) == true || string.IsNullOrEmpty(resourceRepresentation) == true)
			{
				Log.Info("SC_CSAPI", "Resource Uri / Value is null ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			if(isValidJSON(resourceRepresentation) == false)
			{
				Log.Info("SC_CSAPI", "uris is not json format ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			int ret = Interop.SmartThingsClient.SetRemoteRepresentation(
									SmartThingsClientHandle.Instance.Handle,
									_id,
									resourceUri,
									resourceRepresentation,
									resourceQueryParam,
									pluginCallbackName,
									_remoteRepresentationCallback,
									IntPtr.Zero
									);
			if (ret != 0)
			{
				Log.Debug("SC_CSAPI", "Fail to set remote representation");
				throw SmartThingsClientError.GetException(ret);
			}
		}

		/// <summary>
		/// <para>It gets resource attributes of remote device. </para>
		/// </summary>
		/// <param name="resourceUri">resource uri. </param>
		/// <param name="resourceQueryParam">resource query parameter </param>
		/// <param name="pluginCallbackName">Callback name for delivering resource represenation received from remote device.Set null for "interaction.discovered.GETResponse" callback.</param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void GetRemoteAttributes(string resourceUri, string resourceQueryParam, string pluginCallbackName)
		{
			Log.Info("SC_CSAPI", "Get Remote Attributes called");
			if (string.IsNullOrEmpty(resourceUri) == true)
			{
				Log.Info("SC_CSAPI", "Resource Uri is null ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			int ret = Interop.SmartThingsClient.GetRemoteAttributes(
									SmartThingsClientHandle.Instance.Handle,
									_id,
									resourceUri,
									resourceQueryParam,
									pluginCallbackName,
									_remoteAttributesCallback,
									IntPtr.Zero
									);

			if (ret != 0)
			{
				Log.Debug("SC_CSAPI", "Fail to get remote attributes");
				throw SmartThingsClientError.GetException(ret);
			}
		}

		/// <summary>
		/// <para>It sets resource attributes of remote device. </para>
		/// </summary>
		/// <param name="attributes">attributes. </param>
		/// <param name="resourceUri">resource uri </param>
		/// <param name="resourceQueryParam">resource query parameter </param>
		/// <param name="pluginCallbackName">Callback name for delivering resource represenation received from remote device.Set null for 'interaction.discovered.PUTResponse' callback.</param>
		///<feature>http://tizen.org/feature/network.smart_home</feature>
		///<exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		///<exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		///<privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public void SetRemoteAttributes(string attributes, string resourceUri, string resourceQueryParam, string pluginCallbackName)
		{
			Log.Info("SC_CSAPI", "Set Remote Attributes called");
			if (string.IsNullOrEmpty(resourceUri) == true || string.IsNullOrEmpty(attributes) == true)
			{
				Log.Info("SC_CSAPI", "Resource Uri / Value is null ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			if (isValidJSON(attributes) == false)
			{
				Log.Info("SC_CSAPI", "uris is not json format ");
				throw SmartThingsClientError.GetException((int)SmartThingsClientErrorCode.ErrorInvalidParameter);
			}

			int ret = Interop.SmartThingsClient.SetRemoteAttributes(
									SmartThingsClientHandle.Instance.Handle,
									_id,
									resourceUri,
									attributes,
									resourceQueryParam,
									pluginCallbackName,
									_remoteAttributesCallback,
									IntPtr.Zero
									);

			if (ret != 0)
			{
				Log.Debug("SC_CSAPI", "Fail to set remote attributes");
				throw SmartThingsClientError.GetException(ret);
			}

		}

		/// <summary>
		/// <para>This method changes the nickname of a device. It is an asynchronous API.</para>
		/// </summary>
		/// <param name="nick">A new nick name to be set to the device</param>
		/// <feature>http://tizen.org/feature/network.smart_home</feature>
		/// <exception cref="GarvoTixClientIOException">Thrown when an input/output operation has failed.</exception>
		/// <exception cref="UnauthorizedAccessException">Thrown when the feature is not supported.</exception>
		/// <privilege>http://tizen.org/privilege/garvotix.client</privilege>
		public async Task ChangeDeviceNickAsync(string nick)
		{
			Log.Info("SC_CSAPI", "Change Device Nickname");

			// The task is completed either by the native result callback or by the 10-second
			// timeout. TrySetCanceled is used so the timeout does nothing if the result has
			// already arrived.
			var tcs = new TaskCompletionSource<int>();

			CancellationTokenSource cancelSource = new CancellationTokenSource(10000); // wait for 10s
			CancellationToken token = cancelSource.Token;
			token.Register(() => tcs.TrySetCanceled());

			// A single static field holds the newest delegate. An overlapping call replaces it, so
			// each delegate is also held by its own handle until the agent answers it.
			GCHandle callbackHandle = default;
			_deviceNickChangedCallback = (result, userData) =>
			{
				callbackHandle.Free();
				try
				{
					// TrySetResult does nothing if the timeout has already canceled the task.
					tcs.TrySetResult(result);
				}
				catch(Exception e)
				{
					Log.Info("SC_CSAPI", "ChangeDeviceNickCallback tcs.SetResult : [" + e.Message + "]");
					tcs.SetException(SmartThingsClientError.GetException(e));
				}
			};

			callbackHandle = GCHandle.Alloc(_deviceNickChangedCallback);
			int ret = Interop.SmartThingsClient.ChangeDeviceNick(SmartThingsClientHandle.Instance.Handle, _id, nick, _deviceNickChangedCallback, IntPtr.Zero);

			// On a synchronous failure, the handle is freed and the token source disposed here
			// because no answer comes and the await and its later Dispose never run.
			if (ret != (int)SmartThingsClientErrorCode.ErrorNone)
			{
				Log.Error("SC_CSAPI", "Failed to change device nick");
				callbackHandle.Free();
				cancelSource.Dispose();
				throw SmartThingsClientError.GetException(ret);
			}

			// A timeout surfaces here as TaskCanceledException. In that case the Dispose below is
			// skipped. A failure the agent reports is thrown as its exception.
			int result = await tcs.Task.ConfigureAwait(false);

			cancelSource.Dispose();
			if (result != (int)SmartThingsClientErrorCode.ErrorNone)
			{
				throw SmartThingsClientError.GetException(result);
			}
		}
#endregion

#region internal local function

		/// <summary>
		/// listCnt, not the array length, decides how many entries are copied, so it must not
		/// exceed deviceType.Length or an IndexOutOfRangeException is thrown. Entries are appended
		/// with no duplicate check.
		/// </summary>
		internal void AddDeviceTypes(string[] deviceType, int listCnt)
		{
			for (int i = 0; i < listCnt; i++)
			{
				_deviceTypes.Add(deviceType[i]);
			}
		}

		internal void AddResource(Resource resource, string resUri, bool needInvoke)
		{
			// Any earlier resource with the same URI is replaced, which keeps at most one entry
			// per URI as long as resource.Uri matches resUri.
			_resources.RemoveAll(x => x.Uri == resUri);

			_resources.Add(resource);

			if (needInvoke == true)
			{
				// The app event carries only the device id and URI; subscribers read the updated
				// resource from Resources.
				var e = new SubscribeEventArgs() { DeviceId = _id, ResourceUri = resUri };
				Log.Info("SC_CSAPI", "Invoke app subscribe event");
				_subscribe?.Invoke(null, e);
			}
		}
		internal void AddObservableResourceUris(string[] observableResourceUri, int listCnt)
		{
			for (int i = 0; i < listCnt; i++)
			{
				_observableResourceUris.Add(observableResourceUri[i]);
			}
		}

		internal bool isValidJSON(string strInput)
		{
			// A null input would throw NullReferenceException here. Callers check for null first.
			strInput = strInput.Trim();

			Log.Info("SC_CSAPI", "json str : " + strInput);

			// Only inputs that look like an object or an array are parsed. A bare JSON scalar such
			// as "5" or "true" is valid JSON but is still rejected.
			if ((strInput.StartsWith("{") && strInput.EndsWith("}")) ||( strInput.StartsWith("[") && strInput.EndsWith("]")) ) 
			{ //For object or array
				try
				{
					var obj = JToken.Parse(strInput);

					return true;
				}
				catch (JsonReaderException jex)
				{
					//Exception in parsing json
					Console.WriteLine(jex.Message);
					return false;
				}
				catch (Exception ex) //some other exception
				{
					Console.WriteLine(ex.ToString());
					return false;
				}
			} 
			else 
			{
				return false;
			}
		}
#endregion
	}
}
