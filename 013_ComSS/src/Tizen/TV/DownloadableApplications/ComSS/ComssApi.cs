using System;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.DownloadableApplications.ComSS
{
	/// <summary>
	/// Comss Exceptions
	/// </summary>
	public class ComSSAPIException : Exception
	{
		/// <summary>
		/// The error message.
		/// </summary>
		/// <value>The error message.</value>
		public string ErrorMessage { get; }

		/// <summary>
		/// The error code.
		/// </summary>
		/// <value>The error code.</value>
		public int ErrorCode { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ComSSAPIException"/> class: message.
		/// </summary>
		/// <param name="message">Message.</param>
		public ComSSAPIException(string message) : base(message)
		{
			// ErrorCode keeps its default of 0 here. A zero code therefore means no code was
			// supplied, since the native calls return 0 on success.
			ErrorMessage = message;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ComSSAPIException"/> class: message, errorCode.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="errorCode">Error code.</param>
		public ComSSAPIException(string message, int errorCode) : base(message)
		{
			// ErrorMessage repeats the base Message, so either one can be read.
			ErrorMessage = message;
			ErrorCode = errorCode;
		}
	}

    /// <summary>
    /// Comss APIs 
    /// </summary>
    public class ComSSAPI
    {
		/// <summary>
		/// The Log Tag.
		/// </summary>
		private const string Tag = "ComSSAPI";

		/// <summary>
		/// The allow Use flag.
		/// </summary>
		private bool AllowUse = false;
	
		/// <summary>
		/// Initializes a new instance of the <see cref="ComSSAPI"/> class.
		/// </summary>
		/// <exception cref="MethodAccessException">Thrown if privilege is not granted.</exception>
		public ComSSAPI()
		{
			// The privilege is checked once, at construction. No instance can exist without it, so
			// the methods below do not check it again.
			AllowUse = PrivilegeUtil.IsAllowedStatic("http://tizen.org/privilege/internal/default/platform");
			if (!AllowUse) {
				throw new MethodAccessException("Only allowed for platform level privileged app");
			}
		}

		/// <summary>
		/// Set gpm country code.
		/// </summary>
		/// <param name="countryCode">country code</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void SetGPMCountryCode(string countryCode)
		{
			Log.Info(Tag, "ComssSetGpmCountryCode in");
			// The native layer reports success as 0. Any other value, negative or positive, is
			// treated as failure and turned into an exception.
			int ret = Interop.COMSSAPI.ComssSetGPMCountryCode(countryCode);
			if (ret != 0)
			{
				// Failures are logged at Info level, the same level as success, before the throw.
				Log.Info(Tag, string.Format("set countryCode {0} fail, res {1}", countryCode, ret));
				throw new ComSSAPIException(countryCode + " set failed, ret is " + ret);
			}
			Log.Info(Tag, string.Format("set countryCode {0} ", countryCode));
		}

		/// <summary>
		/// Get country list.
		/// </summary>
		/// <param name="countryList">out parameter of country list</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetCountryList(out string countryList)
		{
			Log.Info(Tag, "ComssGetCountryList in");
			// The out string is assigned before the return code is checked. When the call fails,
			// the exception propagates, so the caller never gets to read it.
			int ret = Interop.COMSSAPI.ComssGetCountryList(out countryList);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Country List fail, res {0}", ret));
				throw new ComSSAPIException("Comss Get Country List fail, ret is " + ret);
			}
			// The full list is written to the log on every successful call.
			Log.Info(Tag, string.Format("Comss Get Country List: {0}", countryList));
		}

		/// <summary>
		/// Get term error.
		/// </summary>
		/// <param name="errorNum">out parameter of error number</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetTermError(out string errorNum)
		{
			Log.Info(Tag, "ComssGetTermError in");
			int ret = Interop.COMSSAPI.ComssGetTermError(out errorNum);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Term Error fail, res {0}", ret));
				throw new ComSSAPIException("Comss Get Term Error fail, ret is " + ret);
			}
			Log.Info(Tag, string.Format("Comss Get Term Error: {0}", errorNum));
		}

		/// <summary>
		/// Get term error info.
		/// </summary>
		/// <param name="errorInfo">out parameter of error info</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetTermErrorInfo(out string errorInfo)
		{
			Log.Info(Tag, "ComssGetTermErrorInfo in");
			int ret = Interop.COMSSAPI.ComssGetTermErrorInfo(out errorInfo);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Term Error Info fail, res {0}", ret));
				throw new ComSSAPIException("Comss Get Term Error Info fail, ret is " + ret);
			}
			Log.Info(Tag, string.Format("Comss Get Term Error Info:{0}", errorInfo));
		}

		/// <summary>
		/// Get gpm URL.
		/// </summary>
		/// <param name="serviceKey">service key parameter of <see cref="GetGPMUrl(string, out string)"/>.</param>
		/// <param name="urlValue">out parameter of url values</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetGPMUrl(string serviceKey, out string urlValue)
		{
			Log.Info(Tag, "ComssGetGpmUrl in");
			// A null serviceKey is passed to the native call as a null pointer. How it is handled
			// is up to the native side.
			int ret = Interop.COMSSAPI.ComssGetGPMUrl(serviceKey, out urlValue);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Gpm Url serviceKey {0}fail, res {1}", serviceKey, ret));
				// No separator is placed between the key and the text, so a key "abc" yields
				// "abcGet Gpm Url fail, ret is -1".
				throw new ComSSAPIException(serviceKey + "Get Gpm Url fail, ret is " + ret);
			}
			// The resolved URL is logged together with its key.
			Log.Info(Tag, string.Format("serviceKey = {0}, urlValue= {1}", serviceKey, urlValue));
		}

		/// <summary>
		/// Get target group tag all.
		/// </summary>
		/// <param name="targetGroupTagAll">out parameter that receives the target group tags</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetTargetGroupTagAll(out string targetGroupTagAll)
		{
			Log.Info(Tag, "ComssGetTargetGroupTagAll in");
			int ret = Interop.COMSSAPI.ComssGetTargetGroupTagAll(out targetGroupTagAll);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Target Group Tag All fail, res {0}", ret));
				// This call and GetTargetGroupTagbyService pass the native return code into the
				// exception, so ErrorCode carries it. The other methods use the message-only
				// constructor, so their ErrorCode stays 0 and the code appears only in the message
				// text.
				throw new ComSSAPIException("Comss Get Target Group Tag All fail, ret is " + ret, ret);
			}
			Log.Info(Tag, string.Format("Comss Get Target Group Tag All: {0}", targetGroupTagAll));
		}

		/// <summary>
		/// Gets the target group tagby service.
		/// </summary>
		/// <param name="serviceKey">service key to retrieve info of <see cref="GetTargetGroupTagbyService(string, out string)"/>.</param>
		/// <param name="tagValue">tag value out parameter.</param>
		/// <exception cref="ComSSAPIException">Thrown if input failed.</exception>
		public void GetTargetGroupTagbyService(string serviceKey, out string tagValue)
		{
			Log.Info(Tag, "ComssGetTargetGroupTagbyService in");
			int ret = Interop.COMSSAPI.ComssGetTargetGroupTagbyService(serviceKey, out tagValue);
			if (ret != 0)
			{
				Log.Info(Tag, string.Format("Comss Get Target Group Tag by Service fail, res {0}", ret));
				throw new ComSSAPIException(serviceKey + " Get Target Group Tag by Service fail, ret is " + ret, ret);
			}
			Log.Info(Tag, string.Format("serviceKey = {0}, tagValue= {1}", serviceKey, tagValue));
		}
	}
}
