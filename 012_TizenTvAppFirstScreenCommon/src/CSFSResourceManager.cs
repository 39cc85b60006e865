using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Tizen.Applications;

using Logger = Tizen.Tv.App.FirstScreen.Common.Logger;

namespace Tizen.Tv.App.FirstScreen.Common
{
    public class ResourceBase
    {
        public static string BASE_PATH = "";

        public virtual void Initialize(string packagePath)
        {
            ResourceBase.BASE_PATH = packagePath;
            Logger.Info("Resource Base Path: " + ResourceBase.BASE_PATH);
        }

        public virtual string GetResourcePath()
        {
            return ResourceBase.BASE_PATH;
        }
    }

    public class CSFSResourceManager
    {
        public static string BASE_PATH = "";
        const string RES_PKG_FILENAME = ".resourcePackageName";
        const string DLL_PATH_FILENAME = ".additionalDLLPath";
        const string DN_SHARED_BASE = "/home/owner/share/voltapps/firstscreen_data";
        const string FN_CSFS_RESOURCE = "FirstScreenResPath.txt";
        const string PATH_RESOURCE = "/shared/res/";

        ///
        /// singleton class
        ///
        private static readonly CSFSResourceManager Instance = new CSFSResourceManager();

        public Dictionary<string, string> Installed
        {
            get
            {
                lock(autolock)
                {
                    return installed;
                }
            }

            private set
            {
            }
        }


        private Dictionary<string, string> installed = new Dictionary<string, string>();
        private System.Threading.Semaphore semCreate = null;
        private readonly object autolock = new object();

        public CSFSResourceManager()
        {
            semCreate = new System.Threading.Semaphore(0, 50);
            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((unused) => Initialize()));
            th.Start();
            semCreate.WaitOne();
        }

        private void Initialize()
        {
#if !UNITTEST
            string[] pklist = { PackageName.FIRST_SCREEN_RES, PackageName.FIRST_SCREEN_RES_LITE };
            lock (autolock)
            {
                semCreate.Release();
                foreach (string pkg in pklist)
                {
                    try
                    {
                        ApplicationInfo appInfo = ApplicationManager.GetInstalledApplication(pkg);
                        if (appInfo != null)
                        {
                            Logger.Debug("[Resource] " + pkg + " is installed. (SharedResourcePath: " + appInfo.SharedResourcePath + ")");
                            Package info = PackageManager.GetPackage(pkg);
                            installed.Add(pkg, info.RootPath + PATH_RESOURCE);
                        }
                        else
                        {
                            Logger.Debug("[Resource] " + pkg + " is NOT installed.");
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Debug("[Resource] " + pkg + " isn NOT installed. : " + e.Message);
                    }
                }
            }
#endif
        }

        public string GetResourcePkgPath()
        {
            using (new CheckTime("GetResourcePkgPath"))
            {
                #region AutoLock
                lock (autolock)
                {
                    string pkgName = null;
                    try
                    {
                        FileInfo info = new FileInfo(DB.PATH_DATA + RES_PKG_FILENAME);
                        if (info.Exists)
                        {
                            using (FileStream file_stream = info.Open(FileMode.Open))
                            {
                                using (StreamReader reader = new StreamReader(file_stream))
                                {
                                    pkgName = reader.ReadLine();
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Logger.Exception(e);
                    }

                    string pkgPath = null;
                    if (pkgName == null || installed.ContainsKey(pkgName) == false)
                    {
                        Logger.Warning("Can't find resource pakcage '" + pkgName + "'.");

                        if (installed.Count > 0)
                        {
                            // select first package ...
                            var item = installed.First();
                            SaveResourcePkgName(item.Key);

                            pkgName = item.Key;
                            pkgPath = item.Value;
                        }
                        else
                        {
                            throw new Exception("Can't find any installed CSFS Resource Package.");
                        }
                    }
                    else
                    {
                        pkgPath = installed[pkgName];
                    }
                    
                    return pkgPath;
                }
                #endregion
            }
        }

        public void SaveResourcePkgName(string packageName)
        {
            using (new CheckTime("Save ResourcePakcageName : " + packageName))
            {
                try
                {
                    // refresh
                    FileInfo info = new FileInfo(DB.PATH_DATA + RES_PKG_FILENAME);
                    info.Delete();
                    using (FileStream file_stream = info.Open(FileMode.OpenOrCreate))
                    {
                        using (StreamWriter writer = new StreamWriter(file_stream))
                        {
                            writer.WriteLine(packageName);
                        }
                    }

                    Package package = PackageManager.GetPackage(packageName);

                    SaveResourcePathToShare(package.RootPath + PATH_RESOURCE);
                }
                catch (System.Exception e)
                {
                    Logger.Exception(e);
                }
            }
        }

        private void SaveResourcePathToShare(string resourcePath)
        {
            try
            {
                string file_name = DN_SHARED_BASE + "/" + FN_CSFS_RESOURCE;

                if (!Directory.Exists(DN_SHARED_BASE))
                {
                    Logger.Info("'" + DN_SHARED_BASE + "' is NOT exist. try to create.");
                    // .../share/voltapps/firstscreen_data shoud be the movable package installed path.
                    Directory.CreateDirectory(DN_SHARED_BASE);
                }

                if (File.Exists(file_name))
                {
                    Logger.Info("delete previous file '" + file_name + "'.");
                    File.Delete(file_name);
                }

                Logger.Info("write resource path " + resourcePath + " to '" + file_name + "'.");
                FileInfo info = new FileInfo(file_name);
                using (FileStream file_stream = info.Open(FileMode.OpenOrCreate))
                {
                    using (StreamWriter writer = new StreamWriter(file_stream))
                    {
                        writer.WriteLine(resourcePath);
                    }
                }
                Logger.Info("write resource path DONE.");
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        public static CSFSResourceManager GetInstance()
        {
            return Instance;
        }
    }
}
