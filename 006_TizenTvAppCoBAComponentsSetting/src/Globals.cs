/*
 * Holds the package ID, the resource DLL names and the install path, which is looked up once and
 * cached.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting {
  public static class Globals
  {
    public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.setting";
    private static string basePath = null;
    public static string BASE_PATH
    {
      get
      {
        // A null lookup result is not cached, so the next read queries again.
        if(null == basePath)
        {
          basePath = PackageManagerAgent.GetInstance().Path( PACKAGE_ID );
          FSLogger.DebugC( "[%s1] Base Path : [%s2]", PACKAGE_ID, basePath );
        }
        return basePath;
      }
    }

    /// <summary>
    /// Static initialisers run in textual order, so PACKAGE_ID and basePath are already set when
    /// this reads BASE_PATH.
    /// </summary>
    public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";

    public static readonly string RESOURCE_LOGIC_DLL = "ResourceEdenSetting.dll";
    public static readonly string TEXT_RESOURCE_DLL = "TextResourceSetting.dll";
    public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceSetting.resources.dll";

  }
}
