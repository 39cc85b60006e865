// Stand-in for the Tizen platform's application directories (Tizen.Applications.DirectoryInfo):
// the running program's resources are its build output's res/ folder; its data and shared folders
// lie under the build output (apps/<id>/...) and are created on first use.
using System;
using System.IO;

namespace Tizen.Applications
{
    public class DirectoryInfo
    {
        private readonly string _applicationId;

        internal DirectoryInfo(string applicationId)
        {
            _applicationId = applicationId;
        }

        private string Folder(string name)
        {
            string path = ApplicationRegistry.AppRoot(_applicationId) + name + "/";
            Directory.CreateDirectory(path);
            return path;
        }

        public string Resource => Path.Combine(AppContext.BaseDirectory, "res") + "/";

        public string Data => Folder("data");

        public string Cache => Folder("cache");

        public string SharedData => Folder("shared/data");

        public string SharedResource => Folder("shared/res");

        public string SharedTrusted => Folder("shared/trusted");

        public string ExternalData => Folder("external/data");
    }
}
