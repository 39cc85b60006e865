/*
 * Downloads an HTTP resource to a local file with retries and reports the outcome as a Result.Ret
 * code. DownloadInBackground queues DownloadAsync(url, handler) on a scheduler capped at two
 * simultaneous work items. That method awaits DownloadAsync(url), which calls DownloadOnce up to
 * three times and retries only when an attempt throws. DownloadOnce skips the body when the
 * existing local file already has the server's Content-Length; otherwise it streams the body into
 * url.fullfilename and counts the bytes into url.filesize. One HttpClient serves all calls on an
 * instance.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public class FileDownloader
    {
        private static readonly int MAX_CONCURRENT_THREADS = 2;
        private static readonly int RETRY_COUNT = 3;
        private static readonly int NETWORK_READ_BUFFER_SIZE = 1024 * 64;
        private static readonly int REQUEST_TIMEOUT_MS = 10000;

        private HttpClient httpClient = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(REQUEST_TIMEOUT_MS) };
        /// <summary>
        /// Work queued here runs on the concurrent side of the pair, so no more than
        /// MAX_CONCURRENT_THREADS work items execute at the same moment.
        /// </summary>
        private TaskFactory taskFactory = new TaskFactory(
            new ConcurrentExclusiveSchedulerPair(TaskScheduler.Default, MAX_CONCURRENT_THREADS).ConcurrentScheduler);

        public class Result
        {
            public enum Ret
            {
                Unkonwn = 0,
                DownloadComplete = 1,
                DownloadFail = 2,
                EqualFile = 3
            }
            /// <summary>
            /// Called by DownloadInBackground and the two-argument DownloadAsync; the base version
            /// does nothing, so subclasses override it to react to the outcome.
            /// </summary>
            public virtual void OnResult(Result.Ret result, DownloadManager.Url url) { }
        }

        public FileDownloader() { }

        private async Task<Result.Ret> DownloadOnce(DownloadManager.Url url)
        {
            Logger.Debug("DownloadOnce", "DownloadOnce");
            using (var request = new HttpRequestMessage(HttpMethod.Get, url.srcUrl))
            using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                FileInfo f = new FileInfo(url.fullfilename);
                // A local file whose length equals Content-Length counts as up to date and returns
                // EqualFile before the status code is checked; a missing Content-Length never
                // matches, so the file is fetched again.
                if (f.Exists)
                {
                    try
                    {
                        Logger.Debug($"ServerFileSize: {response.Content.Headers.ContentLength} LocalFileSize:{f.Length}");
                        if (f.Length == response.Content.Headers.ContentLength)
                        {
                            url.filesize = f.Length;
                            return Result.Ret.EqualFile;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e, "DownloadOnce");
                    }
                }

                try
                {
                    // A non-success status returns DownloadFail instead of throwing, so
                    // DownloadAsync does not retry it.
                    response.EnsureSuccessStatusCode();
                    Logger.Debug("DEBUG 2 ContentLength:" + response.Content.Headers.ContentLength.ToString() + " -> " + url.fullfilename);
                }
                catch (Exception e)
                {
                    return Result.Ret.DownloadFail;
                }

                try
                {
                    var buffer = new byte[NETWORK_READ_BUFFER_SIZE];
                    // FileMode.Create truncates any existing file, so a size mismatch replaces the
                    // old content.
                    using (var contentStream = await response.Content.ReadAsStreamAsync())
                    using (var fileStream = new FileStream(url.fullfilename, FileMode.Create))
                    {
                        url.filesize = 0;
                        int readLength = 0;
                        do
                        {
                            // A fresh 10-second token for each read bounds how long one chunk may
                            // stall, not the whole transfer, which may take far longer in total
                            // while data keeps arriving.
                            using (var cancellationTokenSource = new CancellationTokenSource(REQUEST_TIMEOUT_MS))
                            {
                                readLength = await contentStream.ReadAsync(buffer, 0, NETWORK_READ_BUFFER_SIZE, cancellationTokenSource.Token);
                                // filesize is reset before the loop, so it counts only the bytes
                                // of this attempt.
                                url.filesize += readLength;
                                await fileStream.WriteAsync(buffer, 0, readLength);
                            }
                        } while (readLength > 0);
                    }
                }
                catch (TaskCanceledException)
                {
                    Logger.Error("Timeout while reading from network");
                    // The partial file is deleted, and the timeout is rethrown as TimeoutException
                    // so that DownloadAsync counts it as a failed attempt and retries.
                    File.Delete(url.fullfilename);
                    throw new TimeoutException($"ContentStream timeout: could not read in {REQUEST_TIMEOUT_MS} ms");
                }
            }
            return Result.Ret.DownloadComplete;
        }

        public async Task<Result.Ret> DownloadAsync(DownloadManager.Url url)
        {
            Logger.Debug("DOWNBEGIN : " + url.fullfilename + ", URI:" + url.srcUrl);

            Result.Ret ret = Result.Ret.Unkonwn;
            // Example: attempts one and two throw and attempt three returns DownloadComplete, so
            // DownloadComplete is returned; three throws in a row give DownloadFail.
            for (int i = 0; i < RETRY_COUNT; i++)
            {
                try
                {
                    ret = await DownloadOnce(url);
                    break;
                }
                catch (Exception e)
                {
                    Logger.Debug("DownloadAsync " + e.GetType().Name + " for " + url.fullfilename + " , " + url.srcUrl + ": " + e.Message);
                    if (i == RETRY_COUNT - 1)
                    {
                        Logger.Debug("Download failed for " + url.fullfilename + ", " + url.srcUrl + " with: " + e.GetType().FullName + ":\n " + e.Message);
                        return Result.Ret.DownloadFail;
                    }
                    Logger.Debug($"Doing trial {i + 1} for {url.fullfilename} , {url.srcUrl}");
                }
            }

            if (ret != Result.Ret.EqualFile)
            {
                Logger.Debug("Download Complete :" + url.fullfilename + " URI:" + url.srcUrl + "   done " + ret.ToString());
            }

            Logger.Debug("DOWNEND   : " + url.fullfilename + ", URI:" + url.srcUrl);

            return ret;
        }

        public async Task DownloadAsync(DownloadManager.Url url, Result handler)
        {
            Result.Ret ret = await DownloadAsync(url);
            // A null handler just discards the result.
            handler?.OnResult(ret, url);
        }

        public void DownloadInBackground(DownloadManager.Url url, Result handler)
        {
            // The started task is not kept, so the caller learns the outcome only through handler.
            taskFactory.StartNew(async () => await DownloadAsync(url, handler));
        }
    }
}
