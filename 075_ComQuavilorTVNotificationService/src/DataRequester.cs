using System;
using System.IO;
using System.Net.Http;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Downloads the images that a notification names by URL into the shared resource folder, where
    /// NotificationController records them for the later clean-up.
    /// </summary>
    internal static class DataRequester
    {
        private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Saves the image at url as fileName under SharedRes and returns its path; null when the
        /// download or the write fails.
        /// </summary>
        public static string DownloadImage(string url, string fileName)
        {
            string path = Resource.Path.SharedRes + "/" + fileName;
            try
            {
                byte[] image = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                File.WriteAllBytes(path, image);
                ComUtil.LOGI("downloaded:" + path);
                return path;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is InvalidOperationException || e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                ComUtil.LOGE("failed to download " + url + ":" + e.Message);
                return null;
            }
        }
    }
}
