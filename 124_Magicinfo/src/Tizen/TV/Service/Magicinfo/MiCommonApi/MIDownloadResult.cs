namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    /// <summary>
    /// Private constructor, so the class only groups download result codes; 0 means success, and
    /// the failures are numbered from 2000.
    /// </summary>
    public class MIDownloadResult
    {
        private MIDownloadResult()
        {
        }

        /* Download success */
        public static readonly int DOWN_ERROR_NONE          = 0;
        /* Failed to connect to the network */
        public static readonly int DOWN_ERROR_NETWORK       = 2000;
        /* Failed to connect to the file server */
        public static readonly int DOWN_ERROR_FILESERVER    = 2001;
        /* No permission to receive the content approval file. */
        public static readonly int DOWN_ERROR_APPROVED      = 2002;
        /* Failed to save the downloaded content */
        public static readonly int DOWN_ERROR_STORAGE       = 2003;
        /* Errors in content approval */
        public static readonly int DOWN_ERROR_REJECTED      = 2004;
    }
}
