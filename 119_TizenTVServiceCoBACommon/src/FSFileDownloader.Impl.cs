/*
 * Downloads one URL into a local file over HTTP. The whole body is read into a memory buffer
 * bounded by a size limit, and only then written to disk; the downloaded image can optionally be
 * passed through PictureEnhancer afterwards. Tasks run on a scheduler that lets at most two run at
 * once, and a 30-second client timeout is turned into TimeoutException. failList is shared with
 * DownloadInBackground: it records URLs that failed on an HTTP error status or on size, and those
 * URLs are later refused at once. The enhancer is created lazily under autolock on the first
 * enhanced download and released in the finalizer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Multimedia.Aifw.Api;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed partial class FSFileDownloader
    {
        /// <summary>
        /// Callback base for results: subclasses override OnFSResult, and the default does nothing.
        /// </summary>
        public class FSResult
        {
            public virtual void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
            {
            }
        };

        /// <summary>
        /// Byte limit used when a URL carries no positive limit of its own.
        /// </summary>
        public int MaxFileSize { get; set; }

        private static readonly int MAX_CONCURRENT_THREADS = 2;
        private static readonly int RETRY_COUNT = 3;
        /// <summary>
        /// Size of each read chunk, and also the extra room added to the download buffer.
        /// </summary>
        private static readonly int NETWORK_READ_BUFFER_SIZE = 65536; //64kb

        private static readonly int REQUEST_TIMEOUT_MS = 30 * 1000; //30seconds
        /// <summary>
        /// When this timeout expires, it surfaces as TaskCanceledException, which DownloadOnce
        /// rethrows as TimeoutException.
        /// </summary>
        private HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromMilliseconds(REQUEST_TIMEOUT_MS) };
        /// <summary>
        /// Tasks from this factory run on the concurrent side of a scheduler pair capped at
        /// MAX_CONCURRENT_THREADS, so at most two of them run at the same moment.
        /// </summary>
        private TaskFactory taskFactory = new TaskFactory(new ConcurrentExclusiveSchedulerPair(TaskScheduler.Default, MAX_CONCURRENT_THREADS).ConcurrentScheduler);

        /// <summary>
        /// Static, so the log index counts across every instance.
        /// </summary>
        private static int nIndex = 0;

        /// <summary>
        /// When true, the body goes to a side file and the final file is produced by the enhancer.
        /// </summary>
        internal bool useEnhance = false;
        /// <summary>
        /// When false, an existing local file for a URL that is not new is reused without any
        /// request.
        /// </summary>
        internal bool updateCheck = true;
        /// <summary>
        /// When true, every downloaded file must pass ImageChecker or it is deleted and the attempt
        /// throws.
        /// </summary>
        internal bool checkValidation = false;
        private object autolock = new object();
        /// <summary>
        /// Set only after Init succeeds, so a failed Init is attempted again on the next enhanced
        /// download.
        /// </summary>
        private bool isAIReady = false;
        private PictureEnhancer enhancement = null;
        /// <summary>
        /// Source URLs that failed on an HTTP error status or on size.
        /// </summary>
        private List<string> failList = new List<string>();

        /// <summary>
        /// 368640 bytes equals 360 * 1024, the same limit the parameterless constructor sets.
        /// </summary>
        public FSFileDownloader(int max = 368640)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("Max file size : %d1", max);
            this.MaxFileSize = max;
        }

        public FSFileDownloader()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.MaxFileSize = 1024 * 360;   // 360kbyte
        }
        
        /// <summary>
        /// Releases the enhancer under the same lock used for init. Errors are logged rather than
        /// rethrown, because an exception escaping a finalizer ends the process.
        /// </summary>
        ~FSFileDownloader()
        {
            FSLogger.DebugC("Destroy");
            try
            {
                lock (autolock)
                {
                    if (enhancement != null)
                    {
                        enhancement.Deinit();
                        enhancement = null;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Returns Equal, Success or Fail for a single attempt. Timeouts, other network errors and
        /// failed validation are thrown instead, so that DownloadAsync can retry them.
        /// </summary>
        private async Task<FSDLResult> DownloadOnce(FSDownloadManager.FSUrl url)
        {
            int index = nIndex ++;

            FSLogger.DebugC("IDX[%d1] DownloadOnce: %s1 / %s2", index, url.srcUrl, (useEnhance ? "T" : "F"));

            // A positive per-URL limit wins over the instance limit: url.maxFileSize 0 with
            // MaxFileSize 368640 gives 368640.
            int maxFileSize = (url.maxFileSize > 0) ? url.maxFileSize : this.MaxFileSize;

            FSLogger.DebugC("IDX[%d1] MaxFileSize = %d2 bytes (%d3 vs %d4))", index, maxFileSize, url.maxFileSize, this.MaxFileSize);

            FileInfo f = new FileInfo(url.fullfilename);
            string path = url.fullfilename;
            bool fileCreated = false;

            // This shortcut makes no network request at all.
            if (!updateCheck && !url.newUrl)
            {
                if (f.Exists)
                {
                    FSLogger.DebugC("IDX[%d1] file Equal", index);
                    return FSDLResult.Equal;
                }
            }

            if (useEnhance)
            {
                // The size comparison below still uses f, which is the final file and not this
                // side file.
                path = url.fullfilename + ".origin.jpg";
            }

            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, url.srcUrl))
                {
                    // ResponseHeadersRead returns as soon as the headers arrive, so the size
                    // checks run before any of the body is read.
                    using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                    {
                        // Stays 0 when the server sends no Content-Length header.
                        long contentLength = 0;
                        if (response.Content.Headers.ContentLength.HasValue)
                        {
                            contentLength = response.Content.Headers.ContentLength.Value;
                        }

                        if (f.Exists)
                        {
                            FSLogger.DebugC("IDX[%d1] ServerFileSize:%d2 LocalFileSize:%d3 url.filesize:%d4", index, contentLength, f.Length, url.filesize);
                            // A match with either the local file length or the recorded
                            // url.filesize counts as unchanged. For example, a local file of 1000
                            // bytes and a server length of 1000 gives Equal, or Success for a new
                            // URL.
                            if (f.Length == contentLength || url.filesize == contentLength)
                            {
                                FSLogger.DebugC("IDX[%d1] FileDownloader engine don't download this file because the size of this file is equal to the file size of server. : ", index);
                                if(url.newUrl)
                                {
                                    return FSDLResult.Success;
                                }
                                return FSDLResult.Equal;
                            }
                        }

                        FSLogger.DebugC("IDX[%d1] FileExist : %s1 -> %s2", index, url.srcUrl, f.Exists ? "T" : "F");

                        bool fail = false;

                        // Any status from 400 to 599 is a failure.
                        if (response.StatusCode >= HttpStatusCode.BadRequest && response.StatusCode < (HttpStatusCode) 600)
                        {
                            FSLogger.ErrorC("IDX[%d1] StatusCode : %s1 %s2", index, FSLogger.GetEnumName(response.StatusCode), url.srcUrl);
                            fail = true;
                        }
                        // UNLIMITED skips this check. When the header is missing, contentLength is
                        // 0, so this check passes and only the buffer bound limits the size.
                        if (url.maxFileSize != FSDownloadManager.UNLIMITED && contentLength > maxFileSize)
                        {
                            FSLogger.ErrorC("IDX[%d1] ServerFileSize (%d2) is larger than %d3. %s1", index, response.Content.Headers.ContentLength.HasValue ? response.Content.Headers.ContentLength.Value : -1, maxFileSize, url.srcUrl);
                            fail = true;
                        }
                        if (fail)
                        {
                            if(!failList.Contains(url.srcUrl))
                            {
                                failList.Add(url.srcUrl);
                            }
                            return FSDLResult.Fail;
                        }

                        // With no header and a limit of 368640, the buffer below is 368640 + 65536
                        // = 434176 bytes.
                        int bufferSize = contentLength > 0 ? (int) contentLength : maxFileSize;
                        FSLogger.DebugC("bufferSize: IDX[%d1] %d2", index, bufferSize);

                        try
                        {
                            // Throws for any non-2xx status left after the 4xx and 5xx check; that
                            // path returns Fail without adding the URL to failList.
                            response.EnsureSuccessStatusCode();
                            FSLogger.DebugC("IDX[%d1] DEBUG 2 ContentLength:%d2 -> %s1", index, response.Content.Headers.ContentLength.HasValue ? response.Content.Headers.ContentLength.Value : -1, url.fullfilename);
                        }
                        catch (Exception e)
                        {
                            return FSDLResult.Fail;
                        }

                        // Reset so that the field counts the bytes received in this attempt; the
                        // callback gets this running total.
                        url.filesize = 0;
                        
                        // The extra chunk of room lets a body longer than expected be caught: a
                        // failure is declared only once pos fills the whole buffer.
                        byte[] buffer = new byte[bufferSize + NETWORK_READ_BUFFER_SIZE];
                        using (Stream contentStream = await response.Content.ReadAsStreamAsync())
                        {
                            // FileMode.Create truncates any existing file. fileCreated tells the
                            // exception handlers to delete it.
                            using (FileStream fileStream = new FileStream(path, FileMode.Create))
                            {
                                fileCreated = true;
                                int readLength = 0;
                                int pos = 0;
                                do
                                {
                                    // Checked before each read, so a body whose length equals
                                    // buffer.Length exactly also fails, even if the stream ended
                                    // there.
                                    if (pos >= buffer.Length)
                                    {
                                        FSLogger.ErrorC("IDX[%d1] Content is larger than %d2. %s1", index, bufferSize, url.srcUrl);
                                        fail = true;
                                        break;
                                    }
                                    // Read returns 0 at the end of the stream, which ends the
                                    // loop.
                                    readLength = contentStream.Read(buffer, pos, Math.Min(NETWORK_READ_BUFFER_SIZE, buffer.Length - pos));
                                    url.filesize += readLength;
                                    pos += readLength;

                                    if (url.callback != null)
                                    {
                                        url.callback(contentLength, url.filesize);
                                    }
                                } while (readLength > 0);

                                if (!fail)
                                {
                                    FSLogger.DebugC("IDX[%d1] Download Size: %s1 -> pos:%d2 complete : %d3  filesize:%d4", index, url.srcUrl, pos, readLength, url.filesize);

                                    // Nothing is written until the whole body has been read, so a
                                    // failed download leaves only an empty created file, and it is
                                    // deleted below.
                                    fileStream.Write(buffer, 0, (int) url.filesize);
                                    fileStream.Flush(true);
                                }
                            }
                        }

                        if (fail)
                        {
                            File.Delete(path);
                            if (!failList.Contains(url.srcUrl))
                            {
                                failList.Add(url.srcUrl);
                            }
                            return FSDLResult.Fail;
                        }
                    }
                }
            } catch (TaskCanceledException e)
            {
                // The timeout case: the created file is removed and a TimeoutException is thrown,
                // which the retry loop in DownloadAsync catches.
                if (fileCreated)
                {
                    File.Delete(path);
                }
                throw new TimeoutException(string.Format("IDX[{0}] ContentStream timeout: could not read in {1} ms", index, REQUEST_TIMEOUT_MS));
            }
            catch (Exception e)
            {
                // Other errors also delete the created file before being rethrown to the retry
                // loop.
                if (fileCreated)
                {
                    File.Delete(path);
                }
                throw e;
            }

            FSLogger.DebugC("IDX[%d1] Download done:%s1", index, url.srcUrl);

            // Throwing here, instead of returning Fail, makes DownloadAsync try again.
            if(checkValidation && !ImageChecker.CheckImageValidation(path))
            {
                File.Delete(path);
                throw new Exception(string.Format("IDX[{0}] Invalid image", index));
            }

            if (useEnhance)
            {
                using (var dl = new CheckDeadlock("AI"))
                {
                    try
                    {
                        // Checked without the lock; InitPictureEnhancer checks again under
                        // autolock before it does any work.
                        if (!isAIReady)
                        {
                            InitPictureEnhancer();
                        }

                        FSLogger.DebugC("Call API : IDX[%d1] %s1", index, path);
                        // Called with the side file and the final name; the side file is deleted
                        // afterwards.
                        enhancement.RunFile(path, url.fullfilename);
                        FSLogger.DebugC("Call API END: IDX[%d1] %s1", index, path);

                        File.Delete(path);
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception: %s1", path);
                        FSLogger.Error(e);
                        // Fallback: when the side file still exists, the unenhanced image is
                        // copied to the final name and the result stays Success. When it is gone,
                        // any final file is removed and the result is Fail.
                        try
                        {
                            if (File.Exists(path))
                            {
                                File.Copy(path, url.fullfilename, true);
                                File.Delete(path);
                            }
                            else
                            {
                                if (File.Exists(url.fullfilename))
                                {
                                    File.Delete(url.fullfilename);
                                }
                                return FSDLResult.Fail;
                            }
                        }
                        catch (Exception ex)
                        {
                            return FSDLResult.Fail;
                        }
                    }
                }
            }

            return FSDLResult.Success;
        }

        /// <summary>
        /// Initializes once under autolock. An existing enhancer instance is kept after a failed
        /// Init. On failure isAIReady stays false and the exception reaches DownloadOnce, which
        /// falls back to the original image.
        /// </summary>
        private void InitPictureEnhancer()
        {
            lock(autolock)
            {
                if (isAIReady)
                {
                    return;
                }

                try
                {
                    using (new CheckTime("InitPictureEnhance"))
                    {
                        if (enhancement == null)
                        {
                            enhancement = new PictureEnhancer();
                        }

                        enhancement.Init(PictureEnhancerType.DynamicPhoto);

                        isAIReady = true;
                    }
                }
                catch (Exception e)
                {
                    isAIReady = false;
                    throw e;
                }
            }
        }

    }
}
