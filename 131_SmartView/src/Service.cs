using System;
using System.Collections.Generic;
using System.Text.Json;
using Tizen;
using System.Threading.Tasks;

namespace SmartView
{
	
	/// <summary>
	/// Contains the connection information of service. TVs support SmartView SDK can be discovered and connect and creates new channels or launch new apps.
	/// </summary>
	/// <since_tizen> 6 </since_tizen>
	/// <feature>http://tizen.org/feature/network.wifi</feature>
	public class Service
	{
		private const string TAG = "Service";
		private const string LogTag = "smartviewsdk-api";
		/// <summary>
		/// Unused in the code shown; compared against nowhere here.
		/// </summary>
		private const string INVALID_REMOTEVERSION = "0";
		
		/// <summary>
		/// Keys for the short-form property map; Create reads only ID_PROPERTY from this group, the
		/// rest from the long-form keys below.
		/// </summary>
		private const string ID_PROPERTY = "id"; 
		private const string VERSION_PROPERTY = "ve"; 
		private const string NAme_PROPERTY = "fn"; 
		private const string TYPE_PROPERTY = "md"; 
		private const string ENDPOINT_PROPERTY = "se"; 

		private const string PROPERTY_DEVICE = "device";
		private const string PROPERTY_DUID = "duid";
		private const string PROPERTY_VERSION = "version";
		private const string PROPERTY_NAme = "name";
		private const string PROPERTY_TYPE = "type";
		private const string PROPERTY_URI = "uri";
		private const string PROPERTY_REMOTEVERSION = "remote";
		private const string PROPERTY_ISSUPPORT = "isSupport";

		/// <summary>
		/// (Since 5.0) Supports remote control.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_REMOTE_CONTROL = "remote_available";

		/// <summary>
		/// (Since 5.0) Supports four directions remote control.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_REMOTE_4DIRECTIONS = "remote_fourDirections";

		/// <summary>
		/// (Since 5.0) Supports touchpad remote control.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_REMOTE_TOUCHPAD = "remote_touchPad";

		/// <summary>
		/// (Since 5.0) Supports voice control.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_REMOTE_VOICECONTROL = "remote_voiceControl";

		/// <summary>
		/// (Since 5.0) Supports DMP.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_DMP = "DMP_available";

		/// <summary>
		/// (Since 5.0) Supports DRM playready.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_DMP_DRM_PLAYREADY = "DMP_DRM_PLAYREADY";

		/// <summary>
		/// (Since 5.0) Supports DRM wideVine.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string SUPPORT_DMP_DRM_WIDEVINE = "DMP_DRM_WIDEVINE";

		/// <summary>
		/// (Since 5.0) Supports Smart TV type device model.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string TYPE_SMART_TV = "Quavilor SmartTV";

		/// <summary>
		/// (Since 5.0) Supports Quavilor speaker type device model.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const string TYPE_SPEAKER = "Quavilor Speaker";

		/// <summary>
		/// (Since 5.0) the work on wireless default time-out value predefined for the SDK.
		/// </summary>
		/// <remarks>Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public const int DEFAULT_WOW_TImeOUT_VALUE = 60000;
		/// <summary>
		/// Not referenced by the methods shown.
		/// </summary>
		private const int TV_YEAR_SSL_SUPPORT = 15;
		private static PrivilegeUtil privTest = new PrivilegeUtil();

		/// <summary>
		/// Gets the identifier of Service.
		/// </summary>
		/// <value>
		/// The identifier.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public string Id { get; }

		/// <summary>
		/// Gets the version of Service.
		/// </summary>
		/// <value>
		/// The version.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public string Version { get; }

		/// <summary>
		/// Gets the name of Service.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public string Name { get; }

		/// <summary>
		/// Gets the type of Service.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public string Type { get; }

		/// <summary>
		/// Gets the IsSupport values from receiving "support" payload of server response.
		/// </summary>
		/// <value>
		/// The support.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		private Dictionary<string, object> IsSupport { get; }

		/// <summary>
		/// Three states so "not yet checked" differs from a known answer; the field starts as
		/// Unknown.
		/// </summary>
		private enum SecureModeState
		{
			Unknown,
			NotSupported,
			Supported
		}

		private SecureModeState IsSecureModeSupported = SecureModeState.Unknown;

		/// <summary>
		/// Gets the URI of Service.
		/// </summary>
		/// <value>
		/// The URI.
		/// </value>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public Uri Uri { get; }

		/// <summary>
		///Initializes a Service class.
		/// </summary>
		/// <param name="pId">The identifier.</param>
		/// <param name="pVersion">The version.</param>
		/// <param name="pName">The name.</param>
		/// <param name="pType">The type.</param>
		/// <param name="pIsSupport">The IsSupport.</param>
		/// <param name="pUri">The UIRI.</param>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		private Service(string pId, string pVersion, string pName, string pType, Dictionary<string, object> pIsSupport, Uri pUri)
		{
			try{
				// Fields are set only after the privilege check, so no Service exists for a caller
				// without the privilege.
				privTest.PrivilegeChecker();
				Uri = pUri;
				Id = pId;
				Version = pVersion;
				Name = pName;
				Type = pType;
				IsSupport = pIsSupport;
				Log.Fatal(LogTag, "Service constructor");
		    } catch (MethodAccessException e) {
			    Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
			    throw e;
		    }
		}

		/// <summary>
		/// Searches the SmartView services.
		/// </summary>
		/// <returns>The object representing the discovered services.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static Search ServiceSearch()
		{
		    try {
			    privTest.PrivilegeChecker();
			    return Search.GetInstance();
		    } catch (MethodAccessException e) {
		     	Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
			    throw e;
		    }
        }

		/// <summary>
		/// Creates a Service instance from the received service data.
		/// </summary>
		/// <param name="map">The service data.</param>
		/// <returns>The Service instance.</returns>
		/// <exception cref="NullReferenceException">Thrown when map is null.</exception>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static Service Create(Dictionary<string, object> map)
		{
			try {
				privTest.PrivilegeChecker();
				if (map == null)
				{
					// Missing keys throw KeyNotFoundException and a bad uri throws
					// UriFormatException; only MethodAccessException is caught and logged here.
					throw new NullReferenceException();
				}
				// Id uses the short key "id", while the other fields use the long keys such as
				// "version" and "name".
				string id = map[ID_PROPERTY].ToString();
				string version = map[PROPERTY_VERSION].ToString();
				string name = map[PROPERTY_NAme].ToString();
				string type = map[PROPERTY_TYPE].ToString();
				// The isSupport value arrives as JSON text and is parsed into its own dictionary.
				var isSupport = JsonSerializer.Deserialize<Dictionary<string, object>>(map[PROPERTY_ISSUPPORT].ToString());
				Uri uri = new Uri(map[PROPERTY_URI].ToString());
				return new Service(id, version, name, type, isSupport, uri);
			} catch (MethodAccessException e) {
				Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
				throw e;
			}
		}


		/// <summary>
		/// Gets the service instance by URI.
		/// </summary>
		/// <param name="uri">The Uri of Service.</param>
		/// <param name="result">OnServiceGetHandler.</param>
		/// <exception cref="ArgumentNullException">Thrown when uri is null.</exception>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static void GetByURI(Uri uri, OnResultHandler<Service> result)
		{
			// Default timeout is 30000 ms, 30 seconds.
			GetByURI(uri, 30000, result);
		}

		/// <summary>
		/// Gets the local.
		/// </summary>
		/// <param name="result">OnServiceGetHandler.</param>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static void GetLocal(OnResultHandler<Service> result)
		{
			Log.Info(LogTag, "GetLocal called");
			// Loopback address with fixed port and API path, for a service on this same device.
			Uri uri = new Uri(Environment.GetEnvironmentVariable("SMARTVIEW_LOCAL_URI") ?? "http://127.0.0.1:8001/api/v2/"); // setting: the local service's address
			// Any error is logged and swallowed here, so on a synchronous failure the result
			// handler may never be called.
			try
			{
				GetByURI(uri, 30000, result);
			}
			catch (Exception e)
			{
				Log.Fatal(LogTag, "GetLocal  failed");
			}
		}

		/// <summary>
		/// Gets the by URI.
		/// </summary>
		/// <param name="uri">The Uri of Service.</param>
		/// <param name="timeout">The time out in milliseconds.</param>
		/// <param name="result">OnServiceGetHandler.</param>
		/// <exception cref="ArgumentNullException">Thrown when uri is null.</exception>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static void GetByURI(Uri uri, int timeout, OnResultHandler<Service> result)
		{
			Log.Fatal(LogTag, "GetByURI Called");
            try {
                privTest.PrivilegeChecker();
		     	HttpCallbackEventHandler httpCallback = (Dictionary<string, object> data, Exception ex) => {
		     		Service service = null;
		     		// If Create throws inside this callback, the exception is raised there and
		     		// result is not invoked.
		     		if (data != null) {
		     			service = Service.Create(data);
		     		}
			       	Error er = null;
			        // A transport error wins: service is reset to null even when data arrived, and
			        // the error carries code -1 and the host.
			        if (ex != null)
			        {
						Log.Error(LogTag, $"GetByURI Fail {ex}");
				        er = Error.Create(-1, uri.Host, ex.ToString());
				        service = null;
			        }
			        result.Invoke(service, er);
			     };
		       HttpUtil.ExecuteJSONRequest(uri, "GET", timeout, httpCallback);
		    } catch (MethodAccessException e) {
			    Log.Info(LogTag, "GetByURI fail excpetion : Service creation request");
			    Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
			    throw e;
		    }
		}

		/// <summary>
		/// Gets the device information.
		/// </summary>
		/// <param name="callback">The OnServiceCallbackHandler.</param>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public void GetDeviceInfo(OnResultHandler<Device> callback)
		{
			Log.Error(LogTag, "GetDeviceInfo  called");
            HttpCallbackEventHandler httpCallback = (Dictionary<string, object> data, Exception ex) => {
                Device device = null;
                if (data != null) {
                    // The "device" value arrives as JSON text and is parsed again into a
                    // dictionary.
                    var deviceDataString = data[PROPERTY_DEVICE].ToString();
                    var deviceData = JsonSerializer.Deserialize<Dictionary<string, object>>(deviceDataString);
                    if( deviceData != null ) {
                        device = Device.Create(deviceData);
                    }
                }

                Error ret = null;
                if (ex != null)
                {
                    ret = Error.Create(ex);
                }

                // Callback is handed to a task and run after a 5 ms delay, so it never runs on the
                // HTTP callback thread.
                Task.Run(async () => {
                    await Task.Delay(5);
                    callback.Invoke(device, ret);
                });
            };
			// Uses the overload without a timeout and requests the service's own Uri.
			HttpUtil.ExecuteJSONRequest(Uri, "GET", httpCallback);
		}

		/// <summary>
		/// Creates a Channel instance to contorl a TV channel.
		/// </summary>
		/// <param name="uri">The Uri of Service().</param>
		/// <returns>The Channel instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public Channel CreateChannel(string uri)
		{
			try
			{
			// Any error other than MethodAccessException is logged and gives null instead of
			// throwing.
			Log.Error(LogTag, "Create Channel Called:");
			return Channel.Create(this, uri);
		    } catch (MethodAccessException e) {
			    Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
			    throw e;
		    } catch (Exception e) {
			    Log.Info(LogTag, "Exception Occurs : On Channel Object");
			    return null;
		    }
		}

		/// <summary>
		/// Creates an Application instance to contorl a TV application.
		/// </summary>
		/// <param name="uri">The Uri of Application.</param>
		/// <returns>The Application instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		private Application CreateApplication(Uri uri)
		{
			if (uri == null)
			{
				throw new NullReferenceException();
			}
			return Application.Create(this, uri);
		}

		/// <summary>
		/// Creates an instance of Application to control the application installed on TV.
		/// </summary>
		/// <param name="uri">The Uri of Application.</param>
		/// <param name="channelId">The channel identifier.</param>
		/// <returns>
		/// The Application instance with basic information about the applications installed on a TV.
		/// </returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public Application CreateApplication(Uri uri, string channelId)
		{
			if (uri == null || channelId == null)
			{
				throw new NullReferenceException();
			}
			return Application.Create(this, uri.ToString(), channelId, null);
		}

		/// <summary>
		/// Creates an Application instance to contorl a TV application.
		/// </summary>
		/// <param name="uri">The Uri of Application.</param>
		/// <param name="channelId">The channel identifier.</param>
		/// <param name="startArgs">The start agrument.</param>
		/// <returns>The Application instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public Application CreateApplication(Uri uri, string channelId, Dictionary<string, object> startArgs)
		{
			if (uri == null || channelId == null || startArgs == null)
			{
				throw new NullReferenceException();
			}
			return Application.Create(this, uri.ToString(), channelId, startArgs);
		}
		
		/// <summary>
		/// Creates an Application instance to contorl a TV application.
		/// </summary>
		/// <param name="id">The identifier of Application.</param>
		/// <returns>The Application instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		private Application CreateApplication(string id)
		{
			if (id == null)
			{
				throw new NullReferenceException();
			}
			Uri uri = new Uri(id);
			return Application.Create(this, uri);
		}

		/// <summary>
		/// Creates an Application instance to contorl a TV application.
		/// </summary>
		/// <param name="id">The identifier of Application.</param>
		/// <param name="channelId">The channel identifier.</param>
		/// <returns>The Application instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public Application CreateApplication(string id, string channelId)
		{
			if (id == null || channelId == null)
			{
				throw new NullReferenceException();
			}
			return Application.Create(this, id, channelId, null);
		}
		
		/// <summary>
		/// Converts instance of Service to string.
		/// </summary>
		/// <returns>string.</returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public override string ToString()
		{
			// Fields are joined with blank lines between them; a null field shows as empty.
			return Id + "\n\n" + Name + "\n\n" + Type + "\n\n" + Uri + "\n\n" + Version;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current Service.
		/// </summary>
		/// <param name="obj">The Service to compare with the current Service.</param>
		/// <returns>If equals with current Service - 'true', otherwise 'false'.</returns>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public override bool Equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}

			if (obj == null)
			{
				return false;
			}

			// The cast throws InvalidCastException when obj is not a Service.
			Service dst = (Service)obj;
			// A Service with null Id or Uri never equals another instance, only itself by
			// reference.
			if (dst.Id == null || dst.Uri == null)
			{
				return false;
			}
			else if (dst.Id == Id && dst.Name == Name && dst.Type == Type && dst.Uri == Uri && dst.Version == Version)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code that agrees with Equals for the current Service.
		/// </summary>
		/// <returns>The hash code.</returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public override int GetHashCode()
		{
			unchecked
			{
				int hash = Id == null ? 0 : Id.GetHashCode();
				return hash * 31 + (Uri == null ? 0 : Uri.GetHashCode());
			}
		}
	}

}
