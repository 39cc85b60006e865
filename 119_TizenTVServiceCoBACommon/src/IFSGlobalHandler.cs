/*
 * Callback contract for component downloads and removals: OnDownloadComponet receives the
 * FSDownloadManager URL with its FSDLResult, OnRemove a URL string.
 */
using System.Diagnostics.CodeAnalysis;
using Tizen.Applications;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Security;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using System.Runtime.Versioning;

namespace Tizen.TV.Service.CoBA.Common
{
    public interface IFSGlobalHandler
    {
        void OnDownloadComponet(FSDownloadManager.FSUrl url, FSDLResult success);
        void OnRemove(string url);
    }
}
