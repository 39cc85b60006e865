namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// The app middleware's install sources, as an app's InstalledSourceType gives them (the apps
    /// components (005) name the USB one; its value is not in this commit and is chosen).
    /// </summary>
    public abstract class ApplicationManagerMiddlewareBase
    {
        public enum InstallSourceType
        {
            INSTALLED_FROM_USB = 3
        }
    }
}
