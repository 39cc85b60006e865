using System;
using System.Globalization;

using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application;
using Tizen.TV.System;
using TvApp = Tizen.TV.Application;

namespace PillarBox
{
  /// <summary>
  /// Pillar since the path strings are very long, too hard to read.
  /// </summary>
  public static class Pillar
  {
    /// <summary>
    /// AppControl extraData/button key, Unit postion for X
    /// </summary>
    public const string UnitX = "UnitX";

    /// <summary>
    /// AppControl extraData/button key, Unit position for Y
    /// </summary>
    public const string UnitY = "UnitY";

    /// <summary>
    /// AppControl extraData/button key, Unit Height for Pillar
    /// </summary>
    public const string UnitH = "UnitH";

    /// <summary>
    /// AppControl extraData/button key, Pixel position for X
    /// </summary>
    public const string PixelX = "PixelX";

    /// <summary>
    /// AppControl extraData/button key, Pixel position for Y
    /// </summary>
    public const string PixelY = "PixelY";

    /// <summary>
    /// AppControl extraData/button key, Pixel height for Pillar
    /// </summary>
    public const string PixelH = "PixelH";

    /// <summary>
    /// AppControl extraData/button key, BG Image for Pillar
    /// </summary>
    public const string BGImage = "BGImage";

    /// <summary>
    /// AppControl extraData/button key, BG Color Pillar
    /// </summary>
    public const string BGColor = "BGColor";
    
    /// <summary>
    /// AppControl extraData/button key, BG Default
    /// </summary>
    public const string BGType = "BGType";

    /// <summary>
    /// The key of FMS should be located in: opt/etc/config/system.info
    /// [tv]
    /// aul_extension.pillarbox_resolution=0
    /// </summary>
    public const string FMSKey = "com.quavilor/featureconf/appfw.aul_extension.pillarbox_resolution";

    /// <summary>
    /// The key of metadata added in application.xml, for example:
    /// <metadata key="http://quavilor.com/tv/metadata/pillarbox/type" value="home-work"/>
    /// <metadata key="http://quavilor.com/tv/metadata/pillarbox/type" value="home-game"/>
    /// <metadata key="http://quavilor.com/tv/metadata/pillarbox/type" value="home-media"/>
    /// <metadata key="http://quavilor.com/tv/metadata/pillarbox/type" value="nodisplay"/>
    /// <metadata key="http://quavilor.com/tv/metadata/pillarbox/type" value="transparent"/>
    /// </summary>
    public const string MetadataKey = "http://quavilor.com/tv/metadata/pillarbox/type";

    /// <summary>
    /// The appId of Pillarbox
    /// </summary>
    public const string MyAppId = "com.quavilor.tv.pillarbox";

    /// <summary>
    /// AppControl extraData/button key, Skip MetaData
    /// </summary>
    public const string SkipMetaDataKey = "metadata_skip";
  }
  /// <summary>
  /// Utility Class and util functions
  /// </summary>
  public static class Utility
  {
    /// <summary>
    /// CurrentFullscreenApplicationId.
    /// </summary>
    public static string CurrentFullscreenApplicationId
    {
      // Queried on each read; nothing is cached.
      get => AppContextExtension.GetFullscreenApplicationId();
    }

    /// <summary>
    /// ReadPillarMatadata
    /// </summary>
    /// <param name="appId"></param>
    /// <returns></returns>
    public static string ReadPillarMatadata(this string appId, out string sharedPath)
    {
      ApplicationInfo info = new ApplicationInfo(appId);

      // Get the counts of metadata from application.xml
      Tizen.Log.Info(Log.Tag, string.Format("applicationInfo.Metadata.Count: {0}", info.Metadata.Count));

      // Get the path which is a stringconcerned with the pillar background set by the app, Ex,: /etc/package.info/{package name}/res/wgt
      Tizen.Log.Info(Log.Tag, "applicationInfo.SharedResourcePath: " + info.SharedResourcePath);
      sharedPath = info.SharedResourcePath;

      // Get value of metadata from application.xml
      info.Metadata.TryGetValue(Pillar.MetadataKey, out string path);
      // Disposed only after sharedPath and the metadata value have been read out.
      info.Dispose();

      // Null when the app has no pillarbox metadata key.
      return path;
    }

    /// <summary>
    /// ReadProportionFromFMS
    /// </summary>
    /// <returns></returns>
    public static string ReadProportionFromFMS()
    {
      // Read on every call, so a changed setting applies at the next update without restart.
      int value = Tizen.TV.System.Config.system_info.GetCustomInt(Pillar.FMSKey);
      Tizen.Log.Info(Log.Tag, string.Format("Get FMS value: {0}", value));

      string image = null;
      // Only 0, 1 and 2 are mapped; any other value returns null, which makes Is16x9Ratio false
      // and leaves an empty proportion in image names.
      switch (value)
      {
        case 0:
          image = "169";
          break;
        case 1:
          image = "219";
          break;
        case 2:
          image = "329";
          break;
      }

      return image;
    }

    /// <summary>
    /// Is16x9Ratio
    /// </summary>
    /// <returns></returns>
    public static bool Is16x9Ratio()
    {
      // Example: a config value of 0 gives "169" and true; 1 gives "219" and false.
      return ReadProportionFromFMS() == "169";
    }

    /// <summary>
    /// ToFloat
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float ToFloat(this string value)
    {
      // Returned unchanged when parsing fails, so null, empty or malformed text gives 0.
      float ret = 0.0f;

      // Invariant culture makes "1.5" parse as one and a half whatever the device locale.
      try
      {
        // Use CultureInfo.InvariantCulture to convert.
        ret = float.Parse(value, CultureInfo.InvariantCulture);
      }
      catch (Exception e)
      {
        Tizen.Log.Fatal(Log.Tag, "ToFloat throw exception: " + e.Message);
      }
      return ret;
    }

    /// <summary>
    /// Converts a colour string with NUI's ColorTypeConverter; failures are logged, not thrown.
    /// </summary>
    public static Color ToColor(this string value)
    {
      // Stays null when conversion throws, and that null is returned to the caller.
      Color color = null;

      try
      {
        ColorTypeConverter converter = new ColorTypeConverter();
        color = (Color)converter.ConvertFromInvariantString(value);
      }
      catch (Exception e)
      {
        Tizen.Log.Fatal(Log.Tag, "ToColor throw exception: " + e.Message);
      }

      return color;
    }
  }
}
