using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Tizen.TV.Service.CoBA.Common.CustomIPC;


namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// DelegateJob returns nothing, while WorkerTask hands a result object back.
    /// </summary>
    public delegate void DelegateJob(Object obj);

    public delegate object WorkerTask(object obj);

    public interface IFSDownloadManagerListener
    {
        void OnDownloadComplete(bool success, FSDownloadManager.FSUrl url);
    }
}
