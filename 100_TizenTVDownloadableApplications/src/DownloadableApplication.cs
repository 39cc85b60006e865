namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// Where a downloadable app came from, as an app's InstalledSourceType gives it (the apps
    /// components (005) name the set-up (PNP) one; its value is not in this commit and is chosen).
    /// </summary>
    public static class DownloadableApplication
    {
        public enum Source
        {
            PNP = 2
        }
    }
}
