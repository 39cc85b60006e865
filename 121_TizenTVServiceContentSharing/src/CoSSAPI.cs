/*
 * Declares the public enums, delegates and interfaces shared by the content sharing service, its
 * content providers and its resolver. A provider factory fills an IContentProviderVersionManager
 * with agents. Each IContentProvider then gets Sql* requests, each with an IRequestCallback and an
 * opaque userData object that match the parameters of OnRequestDone. Provider changes are reported
 * through IContentProviderListener as ContentProviderEventArgs. On the resolver side, each Sql*
 * call returns a Request handle, which GetResponseInfo and CancelRequest later take.
 */
using System.Collections.Generic;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing
{
	/// <summary>
	/// Because of [Flags], PrivateNone = 3 has both the Private (1) and Share (2) bits set, so
	/// HasFlag(Private) and HasFlag(Share) are both true for it; ShareNone = 4 is a separate third
	/// bit.
	/// </summary>
	[global::System.Flags]
	public enum CacheMode
	{
      None = 0,
      Private= 1<<0,
      Share = 1<<1,
      PrivateNone = 3,
      ShareNone = 4,
  	};

  	/// <summary>
  	/// Values after ID are implicit and run in order, so FileType is 1 and URL is 12.
  	/// </summary>
  	public enum ContentInfoKey
  	{
      ID = 0,
      FileType,
      Filename,
      FullPath,
      LocalFullPath,

      Date,
      Length,

      Title,
      ContentType,
      BasePath,
      FullPathThumb,
      LocalFullPathThumb,
      URL,
  	};

    public enum ContentProviderEventType
    {
        None = 0,
        Connected,
        NotConnected,
        ReadyToUse,
        NotReadyToUse,
        Added,
        Removed,
        Updated,
        AllContentProviderInfo,
        Error,
    }

    public enum ContentType : int
    {
        None = 0,
        Video,
        Image,
        Music,
        Recorded,
    }

    public enum ErrorType : int
    {
        Unknown = 0,
        ContentProvider,
        TimeOut,
        Exception,
        Network,
    }

    public enum FileType
    {
        Directory = 0,
        File,
    }

	public enum MessageType
  	{
      None = 0,
      Request,
      ContentProviderEvent,
      ResponseInfo,
      ContentSharingFrameworkEvent,
  	};

  	public enum RequestType
  	{
      None = 0,
      Insert,
      Query,
      Update,
      Delete,
      Refresh,
      CopyTo,
      Connect,
      Disconnect,
      UserConfiguration,
      CancelRequest,
  	};

  	/// <summary>
  	/// Test is -1, so it falls outside the 0 to 3 range of the other modes.
  	/// </summary>
  	public enum RuntimeMode
  	{
      Test = -1,
      Auto =  0,
      Standalone = 1,
      Service = 2,
      // A process other than the CoSS service (PackageInfo.RuntimeMode).
      Client = 3,
  	};
  
  	/// <summary>
  	/// Its members have the same names as RequestType's second to seventh members, but the values
  	/// are one lower (SqlType.Query is 1, RequestType.Query is 2), so a plain integer cast between
  	/// the two enums shifts the operation.
  	/// </summary>
  	public enum SqlType
  	{
      Insert = 0,
      Query,
      Update,
      Delete,
      Refresh,
      CopyTo,
  	};
}

namespace Tizen.TV.Service.ContentSharing.Provider
{
	/// <summary>
	/// Builds a provider instance from a ProviderHelper; an agent's delegate is returned by
	/// ContentProviderVersionManager.Data.
	/// </summary>
	public delegate IContentProvider DelegateFork(ProviderHelper helper);
  	/// <summary>
  	/// Follows the try-pattern: the bool result reports success and the value comes back through
  	/// the out parameter.
  	/// </summary>
  	public delegate bool DelegateGetCache(string contentProviderID, string contentID, string contentKeyInfo, out string value);
  	public delegate bool DelegateGetDataPath(string contentProviderID, out string dataPath);
  	/// <summary>
  	/// providerCachePath is optional and defaults to null; the path and available size come back as
  	/// out values.
  	/// </summary>
  	public delegate bool DelegateGetLocalCacheInfo(string contentProviderID, UserConfigurationInfo userConfigurationInfo, out string localCachePath, out long availSize, string providerCachePath = null);
  	public delegate void DelegateRegisterEvent(string eventType, IContentProvider provider);
    public delegate string DelegateRequestID(object userData);
	public delegate bool DelegateSetCache(string contentProviderID, string contentID, string contentKeyInfo, string value);
  	public delegate void DelegateUnregisterEvent(string eventType, IContentProvider provider);

  	public interface IContentProvider : global::System.IDisposable
  	{
    	void SetListener(IContentProviderListener listener);
    	void SetUserConfigurationInfo(UserConfigurationInfo configurationInfo);

        void Insert(SqlInsert sql, IRequestCallback cb, object userData);
        void Query(SqlQuery sql, IRequestCallback cb, object userData);
        void Update(SqlUpdate sql, IRequestCallback cb, object userData);
        void Delete(SqlDelete sql, IRequestCallback cb, object userData);
        void Refresh(SqlRefresh sql, IRequestCallback cb, object userData);
    	void CopyTo(SqlCopyTo sql, IRequestCallback cb, object userData);

		void NotifyEvent(string eventType, params object[] param);
  	}

  	public interface IContentProviderFactory
  	{
    	/// <summary>
    	/// The manager is passed by ref so the factory can register agents into it through Add.
    	/// </summary>
    	bool GetContentProvider(ref IContentProviderVersionManager cpvm);
  	}

  	public interface IContentProviderListener
  	{
        void OnContentProviderChanged(ContentProviderEventArgs e);
  	}

  	public interface IContentProviderVersionManager
  	{
    	bool Add(string id, ContentProviderAgent agent);
  	}

  	public interface IRequestCallback
  	{
    	bool OnRequestDone(RequestDoneEventArgs e, object userData);
  	}
}

namespace Tizen.TV.Service.ContentSharing
{
	internal interface IMessageListener
  	{
        void OnRequestDone(RequestDoneEventArgs e);
        void OnContentProviderChanged(ContentProviderEventArgs e);
        void OnErrorResponse(ResponseInfo e);
  	}
}

namespace Tizen.TV.Service.ContentSharing.Provider
{
  	/// <summary>
  	/// Combinable bits, for example UpdateCache | Done gives 5.
  	/// </summary>
  	[global::System.Flags]
  	public enum InternalParam
  	{
      None = 0,
      UpdateCache = 1<<0,
      Continue = 1<<1,
      Done = 1<<2,
  	};
}

namespace Tizen.TV.Service.ContentSharing.Resolver
{
	internal interface IContentResolver : global::System.IDisposable
	{
		void GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo cossInfo);
		void GetContentProviderInfo(out ContentProviderInfo cpInfo);

		void SetUserConfigurationInfo(UserConfigurationInfo configurationInfo);

        Request Insert(SqlInsert sql);
        Request Query(SqlQuery sql);
        Request Update(SqlUpdate sql);
        Request Delete(SqlDelete sql);
        Request Refresh(SqlRefresh sql);
        Request CopyTo(SqlCopyTo sql);

		void GetResponseInfo(Request request, out ResponseInfo responseInfo);

		/// <summary>
		/// The list is optional and defaults to null.
		/// </summary>
		void CancelRequest(List<Request> requestList = null);
	}

	public interface IContentResolverListener
	{
        void OnRequestDone(RequestDoneEventArgs e);
        void OnContentProviderChanged(ContentProviderEventArgs e);
		void OnContentSharingFrameworkChanged();
	}
}

namespace Tizen.TV.Service.ContentSharing
{
	public enum UriQueryType
	{
      Normal = 0,
      Download =  1,
      CID = 2,
  	};
}
