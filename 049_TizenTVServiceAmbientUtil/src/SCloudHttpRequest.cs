using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Tizen.TV.System;
using Tizen.TV.Service.Sso;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.Ambient.Util {
	/// <summary>
	/// Request object for requesting cloud API call
	/// </summary>
	/// <code>
	/// var outerResponse = await new SCloudHttpRequest("femoji/upload").GetResponseAsync();
	/// </code>
	public class SCloudHttpRequest {
		private readonly string VCONF_KEY_COUNTRY_CODE = "db/comss/countrycode";

		/// <summary>
		/// Gets or sets the cancellation token.
		/// </summary>
		/// <value>The cancellation token.</value>
		public CancellationToken CancellationToken {
			get;
			set;
		} = default( CancellationToken );

		/// <summary>
		/// Gets or sets the API endpoint
		/// </summary>
		/// <value>The API endpoint</value>
		public string API {
			get;
			set;
		}= null;

		/// <summary>
		/// Gets or sets the GET method parameter
		/// </summary>
		/// <value>The GET method parameter</value>
		public Dictionary<string, string> Parameter {
			get;
			set;
		} = null;

		/// <summary>
		/// Gets or sets the POST method json raw body
		/// </summary>
		/// <value>The POST method json raw body</value>
		public string Body {
			get;
			set;
		} = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Tizen.TV.Service.Ambient.Util.SCloudHttpRequest"/> class.
		/// </summary>
		/// <param name="API">API.</param>
		public SCloudHttpRequest ( string API ) {
			if ( string.IsNullOrEmpty( API ) ) {
				throw new ArgumentNullException( "API" );
			}
			this.API = API;
		}

		/// <summary>
		/// Gets the response async.
		/// </summary>
		/// <returns>The response async.</returns>
		public async Task<string> GetResponseAsync() {
			// CommonHttpJob wraps the call with the token and API name.
			return await CommonHttpJob.Do( CancellationToken, API, async () => {
				using( var hc = new HttpClient() ) {
					hc.Timeout = TimeSpan.FromMilliseconds( DEFINE.COMMON.TIMEOUT );
					// Every request carries user id, access token, device id and app id; the token
					// is fetched per request.
					var headers = new Dictionary<string, string> {
						{ "X-SC-UID", Sso.Sso.GetGuid() },
						{ "X-SC-ACCESS-TOKEN", GetAccessToken() },
						{ "X-SC-DID", DEFINE.SCLOUD.DEVICE_ID },
						{ "X-SC-APP-ID", DEFINE.COMMON.AMBIENT_CLIENT_ID }
					};
					foreach( var h in headers ) {
						Log.Info( DEFINE.COMMON.LOG_TAG, "h k:" + h.Key );
						hc.DefaultRequestHeaders.Add( h.Key, h.Value );
					}
					CancellationToken.ThrowIfCancellationRequested();
					var url = GetSCloudDomain() + API;
					// Builds "?k1=v1&k2=v2&" with no URL encoding, so keys and values must already
					// be escaped.
					if( Parameter != null ) {
						url += "?";
						foreach( var para in Parameter ) {
							url += para.Key + "=" + para.Value + "&";
						}
					}
					Log.Warn( DEFINE.COMMON.LOG_TAG, "url " + url );
					// A null Body means GET; any non-null Body, even empty, sends a JSON POST.
					if( Body == null ) {
						using( var response = await hc.GetAsync( url, CancellationToken ).ConfigureAwait( false ) ) {
							var ret = await response.Content.ReadAsStringAsync().ConfigureAwait( false );
							Log.Error( DEFINE.COMMON.LOG_TAG, "ret " + ret );
							CheckResult( ret );
							return ret;
						}
					} else {
						Log.Warn( DEFINE.COMMON.LOG_TAG, "body " + Body );
						using( var content = new StringContent( Body, Encoding.UTF8, "application/json" ) ) {
							using( var resp = await hc.PostAsync( url, content, CancellationToken ).ConfigureAwait( false ) ) {
								var resultContent = await resp.Content.ReadAsStringAsync().ConfigureAwait( false );
								Log.Error( DEFINE.COMMON.LOG_TAG, "result : " + resultContent );
								CheckResult( resultContent );
								return resultContent;
							}
						}
					}
				}
			} );
		}

		/// <summary>
		/// Gets the access token.
		/// </summary>
		/// <returns>The access token.</returns>
		private string GetAccessToken() {
			// May block on the token manager; throws if the result has no "SAccessToken" entry.
			string accessToken = SATManager.Inst.GetSAccessToken( CancellationToken )["SAccessToken"].ToString();
			return accessToken;
		}

		/// <summary>
		/// Checks the result.
		/// Throws TokenInvalidException if it's needed
		/// </summary>
		/// <param name="json">Json.</param>
		private void CheckResult( string json ) {
			// Throws on a non-JSON response body; an exact "Bad access token." rmsg becomes
			// TokenInvalidException so callers can renew the token.
			JObject result = JObject.Parse( json );
			if( result["rmsg"] != null && result["rmsg"].ToString() == "Bad access token." ) {
				// Access token invalid
				throw new TokenInvalidException();
			}
		}

		private string GetSCloudDomain() {
			var countrycode = Vconf.GetString( VCONF_KEY_COUNTRY_CODE );
			// Devices with country code "CN" use the separate China domain; all others use the
			// default.
			if( countrycode == "CN" ) {
				return DEFINE.SCLOUD.DOMAIN_URL_CHINA;
			}
			return DEFINE.SCLOUD.DOMAIN_URL;
		}
	}
}
