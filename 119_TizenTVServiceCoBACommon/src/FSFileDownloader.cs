/*
 * Entry points for downloads. DownloadInBackground refuses URLs already in failList and otherwise
 * starts a task on the limited factory. DownloadAsync fills in the destination path from the
 * drive's free space, then calls DownloadOnce up to three times, retrying only when an attempt
 * throws. The handler overload passes the final result to the callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Tizen.TV.Multimedia.Aifw.Api;
namespace Tizen.TV.Service.CoBA.Common
{
    public sealed partial class FSFileDownloader
    {
        public void DownloadInBackground(FSDownloadManager.FSUrl url, FSResult handler)
        {
#pragma warning disable CS4014
            // A URL that failed before on an HTTP error or on size is reported as Fail at once, on
            // the caller's thread.
            if (failList.Contains(url.srcUrl))
            {
                handler?.OnFSResult(FSDLResult.Fail, url);
                return;
            }
            // The task is not awaited; the handler is called later from the background task.
            taskFactory.StartNew(async () => await DownloadAsync(url, handler));
#pragma warning restore CS4014
        }

        internal async Task<FSDLResult> DownloadAsync(FSDownloadManager.FSUrl url)
        {
            try
            {
                // The destination is set only when it is empty, and it is stored in url, so
                // retries reuse it. url.category is joined directly to the filename, so it must
                // end with a separator.
                if (string.IsNullOrEmpty(url.fullfilename))
                {
                    DriveInfo drv = new DriveInfo(url.category);

                    // For example, 4 GB available out of 100 GB gives 0.04, which is below 0.05,
                    // so the file goes under IMAGE_SUB_PATH instead.
                    double per = (double) drv.AvailableFreeSpace / (double) drv.TotalSize;
                    FSLogger.DebugC("Total:%d1, Free:%d2, availableFree:%d3 / per:%f1", drv.TotalSize, drv.TotalFreeSpace, drv.AvailableFreeSpace, per);

                    if (per < 0.05)
                    {
                        FSLogger.ErrorC("The storage capacity is not enough. Total:%d1, Free:%d2, availableFree:%d3", drv.TotalSize, drv.TotalFreeSpace, drv.AvailableFreeSpace);
                        url.fullfilename = FSDownloadManagerST.IMAGE_SUB_PATH + url.filename;
                    }
                    else
                    {
                        url.fullfilename = url.category + url.filename;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return FSDLResult.Fail;
            }

            FSLogger.DebugC("DOWNBEGIN : %s1, URI:%s2", url.fullfilename, url.srcUrl);
            FSDLResult ret = FSDLResult.Unknown;
            
            // Fail, Equal and Success all stop the loop; only exceptions are retried. Two timeouts
            // followed by a success give Success, and three exceptions give Fail.
            for (int i = 0; i < RETRY_COUNT; i++)
            {
                try
                {
                    ret = await DownloadOnce(url);
                } 
                catch (Exception e)
                {
                    if (i == RETRY_COUNT - 1)
                    {
                        FSLogger.ErrorC("Download fail for %s1, %s2", url.srcUrl, url.fullfilename);
                        FSLogger.ErrorC("Exception: %s1, %s2", e.GetType().FullName, e.Message);
                        if (e.InnerException != null)
                        {
                            FSLogger.ErrorC(e.InnerException.Message);
                        }
                        return FSDLResult.Fail;
                    }
                    else
                    {
                        FSLogger.DebugC("Doing trial %d1 for %s1 , %s2", i + 1, url.fullfilename, url.srcUrl);
                        continue;
                    }
                }
                
                break;
            }
            if (ret != FSDLResult.Equal)
            {
                FSLogger.DebugC("Download Complete :%s1 URI:%s2   done %s3", url.fullfilename, url.srcUrl, FSLogger.GetEnumName(ret));    
            }
            FSLogger.DebugC("DOWNEND   : %s1, URI:%s2", url.fullfilename, url.srcUrl);
            return ret;
        }

        /// <summary>
        /// Awaits the download and then hands its result and the URL to the handler, if there is
        /// one.
        /// </summary>
        internal async Task DownloadAsync(FSDownloadManager.FSUrl url, FSResult handler)
        {
            FSDLResult ret = await DownloadAsync(url);
            handler?.OnFSResult(ret, url);
        }
    }
}
