using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Interim form of the source manager (src/Manager/SourceManager*.cs, pending: it needs the
    /// source-list platform API). Only the members the built files call; built only while
    /// src/Manager/** stays out, and to be dropped when it builds. Holds the sources it is told of.
    /// </summary>
    public sealed class SourceManager
    {
        private static SourceManager instance = null;
        private readonly Dictionary<string, SourceInfo> sources = new Dictionary<string, SourceInfo>();

        public static bool IsCreated => instance != null;

        public static SourceManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SourceManager();
            }
            return instance;
        }

        public void SetSourceInfo(string id, SourceInfo info)
        {
            lock (sources)
            {
                sources[id] = info;
            }
        }

        public void GetCurrentSourceInfoList(out Dictionary<string, SourceInfo> list)
        {
            lock (sources)
            {
                list = new Dictionary<string, SourceInfo>(sources);
            }
        }

        public void GetSourceInfo(string id, out SourceInfo info)
        {
            lock (sources)
            {
                sources.TryGetValue(id ?? "", out info);
            }
        }

        public void Finish()
        {
            lock (sources)
            {
                sources.Clear();
            }
            instance = null;
        }
    }
}
