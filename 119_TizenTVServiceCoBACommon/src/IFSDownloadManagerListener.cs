/*
 * Callback contract a download uses to report that it has finished, whether it succeeded, and
 * which FSUrl it fetched.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Tizen.TV.Service.CoBA.Common.CustomIPC;


namespace Tizen.TV.Service.CoBA.Common
{
    public interface IFSDownloadManagerListener
    {
        void OnDownloadComplete(bool success, FSDownloadManager.FSUrl url);
    }
}
