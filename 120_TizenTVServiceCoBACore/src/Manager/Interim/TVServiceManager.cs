namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Interim form of src/Manager/TVServiceManager*.cs (pending: it needs the TV-service
    /// platform API). IsUsed turns true once the instance is asked for.
    /// </summary>
    public sealed class TVServiceManager
    {
        private static TVServiceManager instance = null;

        public static bool IsUsed { get; private set; } = false;

        public static TVServiceManager GetInstance()
        {
            IsUsed = true;
            if (instance == null)
            {
                instance = new TVServiceManager();
            }
            return instance;
        }

        public void Finish()
        {
            instance = null;
            IsUsed = false;
        }
    }
}
