/*
 * Builds the reflection eliminator DLL. It copies the shipped DLL into a temp directory and
 * collects entry points from DLLs of installed apps found by metadata key.
 * ReflectionEliminatorManager adds direct invoke methods and saves the module. The result is then
 * check loaded, compiled ahead of time and moved into place, and a flag file marks completion. An
 * exception outside the load check is logged by the outer catch and leaves no flag.
 */
using ReflectionEliminatorManager;
using System;
using System.IO;
using System.Reflection;
using Tizen.Applications;

namespace ReflectionEliminatorService
{
    class InitializeCommand : ICommand
    {
        public InitializeCommand()
        {
        }

        public void Execute()
        {
            Tizen.Log.Info(ComData.LogTag, "Start Initializing!");

            try
            {
                // CreateDirectory also creates the missing base directory, and does nothing if the
                // path exists.
                Directory.CreateDirectory(ComData.ReflectionEliminatorTempPath);

				// Old temp outputs are removed first, so a native image left from an earlier run
				// cannot be moved below alongside a fresh DLL.
				FileUtils.DeleteFile(ComData.ReflectionEliminatorTempDllPath);
                FileUtils.DeleteFile(ComData.ReflectionEliminatorTempNIPath);
				FileUtils.CopyFile(ComData.ReflectionEliminatorOriginalDllPath, ComData.ReflectionEliminatorTempDllPath);
				// The manager is given the temp copy, and SaveModule later writes back to that
				// same path.
				ReflectionEliminatorManager.ReflectionEliminatorManager rem = new ReflectionEliminatorManager.ReflectionEliminatorManager(ComData.ReflectionEliminatorTempDllPath);


                foreach (ApplicationInfo appInfo in PackageUtils.GetAppInfoFromMetadataKey(ComData.MetadataKeyCoBAComponent))
				{
					Tizen.Log.Info(ComData.LogTag, "[App Shared/Res Path] : " + appInfo.SharedResourcePath);
					DirectoryInfo compDir = new DirectoryInfo(appInfo.SharedResourcePath);
					// The pattern also matches native images such as CompX.ni.dll, which the check
					// below skips, so only IL files are scanned.
					foreach (FileInfo f in compDir.GetFiles("Comp*.dll"))
					{
                        if(f.Name.EndsWith(".ni.dll") == true)
                        {
                            continue;
                        }
                        Tizen.Log.Info(ComData.LogTag, "[Comp File] : " + f.Name);
                        // Files for which no entry point comes back are passed over.
                        EntryPoint entry = EntryPointFinder.GetEntryPoint(f.FullName, ComData.CoBAComponentTypeName, ComData.CoBAComponentMethodName);

						if (entry != null)
						{
							rem.AddDirectInvokeMethods(entry);
						}
					}
					Tizen.Log.Info(ComData.LogTag, "-------------------------------------------------------------------------------");
				}

				foreach (ApplicationInfo appInfo in PackageUtils.GetAppInfoFromMetadataKey(ComData.MetadataKeyViewPlugin))
				{
					Tizen.Log.Info(ComData.LogTag, "[App Shared/Res Path] : " + appInfo.SharedResourcePath);
					DirectoryInfo compDir = new DirectoryInfo(appInfo.SharedResourcePath);
					foreach (FileInfo f in compDir.GetFiles("ViewPlugin*.dll"))
					{
                        // 확실하진 않지만, Hotel Home 에서 Removed Class 가 호출됨.. 이 부분의 문제인것으로 보임, Hotel Home 은 제외시켜줌.
                        if (f.Name.Contains("ViewPluginHotelHome") == true)
                        {
                            continue;
                        }
                        if (f.Name.EndsWith(".ni.dll") == true)
                        {
                            continue;
                        }

						Tizen.Log.Info(ComData.LogTag, "[ViewPlugin File] : " + f.Name);
						EntryPoint entry = EntryPointFinder.GetEntryPoint(f.FullName, ComData.ViewPluginTypeName, ComData.ViewPluginMethodName);

						if (entry != null)
						{
							rem.AddDirectInvokeMethods(entry);
						}
					}
					Tizen.Log.Info(ComData.LogTag, "-------------------------------------------------------------------------------");
				}

				string binpath2 = "/usr/apps/com.quavilor.tv.coba.viewdb/shared/res/ImplViewDB.dll";
				EntryPoint entry2 = EntryPointFinder.GetEntryPoint(binpath2, ComData.BPITypeName, ComData.BPIMethodName);

				Tizen.Log.Info(ComData.LogTag, "-------------------------------------------------------------------------------");


				foreach (ApplicationInfo appInfo in PackageUtils.GetAppInfoFromMetadataKey(ComData.MetadataKeyReflectionEliminator))
				{
					Tizen.Log.Info(ComData.LogTag, "[App Shared/Res Path] : " + appInfo.SharedResourcePath);
					DirectoryInfo compDir = new DirectoryInfo(appInfo.SharedResourcePath);
					// Every IL DLL here goes through the GetEntryPoint overload that takes no type
					// or method name.
					foreach (FileInfo f in compDir.GetFiles("*.dll"))
					{
                        if(f.Name.EndsWith(".ni.dll") == true)
                        {
                            continue;
                        }
                        Tizen.Log.Info(ComData.LogTag, "[RE DLL File] : " + f.Name);
                        EntryPoint entry = EntryPointFinder.GetEntryPoint(f.FullName);

						if (entry != null)
						{
							rem.AddDirectInvokeMethods(entry);
						}
					}
					Tizen.Log.Info(ComData.LogTag, "-------------------------------------------------------------------------------");
				}

				Tizen.Log.Info(ComData.LogTag, "Save Reflection Eliminator Temp DLL");

                // Create Direct Invoke Method	
                rem.SaveModule(ComData.ReflectionEliminatorTempDllPath);

                try
                {
                    // Loading the saved module and listing its types and methods acts as
                    // validation. An exception from LoadFile or GetTypes goes to the catch below.
                    Assembly assembly = Assembly.LoadFile(ComData.ReflectionEliminatorTempDllPath);
                    Type[] allTypes = assembly.GetTypes();

                    foreach (Type t in allTypes)
                    {
                        Tizen.Log.Info(ComData.LogTag, "Type name : " + t.Name);
                        MethodInfo[] methodInfos = t.GetMethods();
                        foreach (MethodInfo f in methodInfos)
                        {
                            Tizen.Log.Info(ComData.LogTag, "method name : " + f.Name);
                        }
                    }
                }
                catch (Exception e)
                {
                    Tizen.Log.Error(ComData.LogTag, "DLL Validation : Could not load reflection-eliminator DLL - Skip." + e.ToString());
                    // The temp DLL is deleted but the flag is still written, so the run counts as
                    // complete without a rewritten DLL.
                    FileUtils.DeleteFile(ComData.ReflectionEliminatorTempDllPath);
                    CreateInitFlagFile("Complete");
                    return;
                }

                Tizen.Log.Info(ComData.LogTag, "AOT");

                // The move below reads ReflectionEliminatorTempNIPath. If nothing is there,
                // TryMoveFile ignores the failure.
                AOTUtils.AOTDllByPath(ComData.ReflectionEliminatorTempDllPath);

                Tizen.Log.Info(ComData.LogTag, "AOT End");

                // An existing DLL at the base path is not replaced: new files stay in temp and the
                // flag is still written. Both files move only when no DLL is there yet.
                if (File.Exists(ComData.ReflectionEliminatorDllPath) == false)
                {
                    Tizen.Log.Info(ComData.LogTag, "Move Reflection Eliminator RW");
                    FileUtils.TryMoveFile(ComData.ReflectionEliminatorTempDllPath, ComData.ReflectionEliminatorDllPath);
                    FileUtils.TryMoveFile(ComData.ReflectionEliminatorTempNIPath, ComData.ReflectionEliminatorNIPath);
                }
                CreateInitFlagFile("Complete");
            }
            catch(Exception e)
            {
                Tizen.Log.Error(ComData.LogTag, "Exception : " + e.ToString());
            }
        }

        private void CreateInitFlagFile(string msg)
        {
            Tizen.Log.Info(ComData.LogTag, "Finish Initializing!");
            // The flag keeps its first content, and later runs do not rewrite it.
            if (File.Exists(ComData.rewriteFlagFilePath) == false)
            {
                File.WriteAllText(ComData.rewriteFlagFilePath, msg);
            }
        }
    }
}
