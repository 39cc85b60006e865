/*
 * Keeps a single pillar view behind the fullscreen application and decides its background from two
 * sources: the fullscreen app's metadata, applied whenever CurrentFullscreenApplicationId is set,
 * and AppControl extra data, applied per request. Both update paths return early when the
 * configured proportion is 16:9, so at that ratio the view is never created or changed. The static
 * skipMetaData flag can only be switched by an AppControl request, and it then governs every later
 * fullscreen change. Dispose detaches and releases the view, and any later PillarView access
 * creates and attaches a fresh one.
 */
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using TvApp = Tizen.TV.Application;

/// <summary>
/// PillarBox
/// </summary>
namespace PillarBox
{
  /// <summary>
  /// PillarManager
  /// </summary>
  public class PillarManager
  {
    /// <summary>
    /// Created on the first read of Instance and then reused for the life of the process.
    /// </summary>
    private static PillarManager instance;
    private PillarView pillarView = null;

    private string appId = null;

    /// <summary>
    /// Defaults to false; while true, fullscreen changes still record the id but leave the view
    /// untouched.
    /// </summary>
    private static bool skipMetaData;

    /// <summary>
    /// instance of the pillar manager.
    /// </summary>
    private PillarManager()
    {
    }

    /// <summary>
    /// instance of the pillar manager.
    /// </summary>
    public static PillarManager Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new PillarManager();
        }

        return instance;
      }
    }

    internal PillarView PillarView
    {
      get
      {
        if (null == pillarView)
        {
          pillarView = new PillarView();
          // The first read of PillarView also attaches the new view to the main window, so merely
          // reading the property has that side effect.
          Window.Instance.Add(pillarView);
        }

        return pillarView;
      }
    }

    internal string CurrentFullscreenApplicationId
    {
      get => appId;
      set
      {
        // The id is stored before the skip check, so the getter reports the latest fullscreen app
        // even when its metadata was skipped.
        appId = value;
        if (!skipMetaData)
        {
          UpdateFromMetadata(appId);
        }
        else
        {
          Tizen.Log.Info(Log.Tag, "skip metadata by caller!");
        }
      }
    }

    internal string Proportion => Utility.ReadProportionFromFMS();

    /// <summary>
    /// Update the information from Pillar Meta data.
    /// </summary>
    /// <param name="appId"></param>
    public void UpdateFromMetadata(string appId)
    {
      // Checked before PillarView is touched, so at 16:9 no view is created or reset.
      if (Utility.Is16x9Ratio())
      {
        // We should do nothing when proportion is 16:9
        Tizen.Log.Fatal(Log.Tag, "16:9 do not change");
        return;
      }

      // Resets to a full-size view at the top-left corner, which clears any position or height
      // that an earlier AppControl request set.
      PillarView.SetDefaultPillarView();

      if (string.IsNullOrEmpty(appId))
      {
        Tizen.Log.Info(Log.Tag, "AppId is empty or null, use default resource.");
        PillarView.BackgroundColor = Color.Black;

        return;
      }

      Tizen.Log.Info(Log.Tag, "Current appId: " + appId);
      // A null or missing metadata value falls through to the default branch below and ends as a
      // black background.
      string path = Utility.ReadPillarMatadata(appId, out string sharedPath);
      Tizen.Log.Info(Log.Tag, "Get pillar matadata is: " + path);

      switch (path)
      {
        case "nodisplay":
          Tizen.Log.Info(Log.Tag, "Only show black background");

          PillarView.BackgroundColor = Color.Black;
          break;
        case "transparent":
          Tizen.Log.Info(Log.Tag, "Only show transparent background");

          PillarView.BackgroundColor = Color.Transparent;
          break;
        case "home-work":
          Tizen.Log.Info(Log.Tag, "Show home-work picture");

          PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-work.png";
          break;
        case "home-game":
          Tizen.Log.Info(Log.Tag, "Show home-game picture");

          PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-game.png";
          break;
        case "home-media":
          Tizen.Log.Info(Log.Tag, "Show home-media picture");

          PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-media.png";
          break;
        case "default":
          Tizen.Log.Info(Log.Tag, "Show Quavilor apps common picture");

          PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-quavilor-apps-common.png";
          break;
        default:
          // Only values ending in ".png" or ".jpg" are treated as app-supplied files; the suffix
          // check is case-sensitive, and the value is appended to sharedPath with no separator
          // inserted.
          if (!string.IsNullOrEmpty(path) && (path.EndsWith(".png") || path.EndsWith(".jpg")))
          {
            Tizen.Log.Info(Log.Tag, "Metadata url:" + path);
            PillarView.BackgroundImage = sharedPath + path;
          }
          else
          {
            Tizen.Log.Info(Log.Tag, "Metadata don't set url, use default black color");
            PillarView.BackgroundColor = Color.Black;
          }

          break;
      }
    }

    /// <summary>
    /// Update information from AppControl Data.
    /// </summary>
    /// <param name="appControl"></param>
    public void UpdateFromAppControl(ReceivedAppControl appControl)
    {
      if (Utility.Is16x9Ratio())
      {
        // We should do nothing when proportion is 16:9
        Tizen.Log.Fatal(Log.Tag, "16:9 do not change");
        return;
      }

      // The ratio check runs first, so at 16:9 a null request is ignored without being logged.
      if (appControl == null)
      {
        Tizen.Log.Fatal(Log.Tag, "appControl is null");
        return;
      }

      if (appControl.ExtraData == null)
      {
        Tizen.Log.Fatal(Log.Tag, "AppControl ExtraData is null");
        return;
      }

      // Deal with received Data
      AppControl.ExtraDataCollection collection = appControl.ExtraData;

      // Keys are applied in the order the collection returns them and unknown keys are ignored, so
      // when BGImage, BGColor and BGType are all present, the later ones overwrite what the
      // earlier ones set.
      foreach (var key in collection.GetKeys())
      {
        Tizen.Log.Info(Log.Tag, "ExtraData key: " + key);

        switch (key)
        {
          case Pillar.UnitX:
            if (collection.TryGet(Pillar.UnitX, out string ux))
            {
              // Unit values go through float parsing and are then truncated, so "2.7" becomes 2,
              // and text that fails to parse becomes 0.
              PillarView.UnitPositionX = (int)Utility.ToFloat(ux);
            }
            break;
          case Pillar.PixelX:
            if (collection.TryGet(Pillar.PixelX, out string px))
            {
              // Pixel values keep their fraction, and unparseable text also becomes 0.
              PillarView.PositionX = Utility.ToFloat(px);
            }
            break;
          case Pillar.UnitY:
            if (collection.TryGet(Pillar.UnitY, out string uy))
            {
              PillarView.UnitPositionY = (int)Utility.ToFloat(uy);
            }
            break;
          case Pillar.PixelY:
            if (collection.TryGet(Pillar.PixelY, out string py))
            {
              PillarView.PositionY = Utility.ToFloat(py);
            }
            break;
          case Pillar.UnitH:
            if (collection.TryGet(Pillar.UnitH, out string uh))
            {
              PillarView.UnitSizeHeight = (int)Utility.ToFloat(uh);
            }
            break;
          case Pillar.PixelH:
            if (collection.TryGet(Pillar.PixelH, out string ph))
            {
              PillarView.SizeHeight = Utility.ToFloat(ph);
            }
            break;

          case Pillar.BGImage:
            if (collection.TryGet(Pillar.BGImage, out string bgImg))
            {
              PillarView.BackgroundImage = bgImg;
            }
            break;
          case Pillar.BGColor:
            if (collection.TryGet(Pillar.BGColor, out string bgClr))
            {
              // ToColor returns null when the string cannot be converted.
              PillarView.BackgroundColor = Utility.ToColor(bgClr);
            }
            break;

          // Uses the same image names as the metadata values; an unrecognised type leaves the
          // current background unchanged.
          case Pillar.BGType:
            if (collection.TryGet(Pillar.BGType, out string bgType))
            {
              switch (bgType)
              {
                case "default":
                  Tizen.Log.Info(Log.Tag, "BG Common Type");
                  PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-quavilor-apps-common.png";
                  break;
                case "home-work":
                  Tizen.Log.Info(Log.Tag, "BG home-work Type");
                  PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-work.png";
                  break;
                case "home-game":
                  Tizen.Log.Info(Log.Tag, "BG home-game Type");
                  PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-game.png";
                  break;
                case "home-media":
                  Tizen.Log.Info(Log.Tag, "BG home-media Type");
                  PillarView.BackgroundImage = "*Resource*/images/pillarbox-image_-" + Proportion + "-home-media.png";
                  break;
                case "nodisplay":
                  Tizen.Log.Info(Log.Tag, "nodisplay Type");
                  PillarView.BackgroundColor = Color.Black;
                  break;
                case "transparent":
                  Tizen.Log.Info(Log.Tag, "transparent Type");
                  PillarView.BackgroundColor = Color.Transparent;
                  break;
                default:
                  Tizen.Log.Info(Log.Tag, "No Setting Type");
                  break;
              }
            }
            break;

          // Only affects later fullscreen changes; the view's current background stays as it is.
          case Pillar.SkipMetaDataKey:
            if (collection.TryGet(Pillar.SkipMetaDataKey, out string strSkip))
            {
              Tizen.Log.Info(Log.Tag, "set skip meta data " + strSkip);
              switch (strSkip)
              {
                case "on":
                  // The flag is static and persists until another request sends "off".
                  skipMetaData = true;
                  break;
                case "off":
                  skipMetaData = false;
                  break;
                default:
                  Tizen.Log.Info(Log.Tag, "No Vaid value");
                  break;
              }
            }

            break;
        }
      }
    }

    /// <summary>
    /// Removes the view from its parent before disposing it, and clearing the field lets the
    /// PillarView getter rebuild it on a later access.
    /// </summary>
    public void Dispose()
    {
      if (null != pillarView)
      {
        Container parent = pillarView.GetParent();

        if (null != parent)
        {
          parent.Remove(pillarView);
        }

        pillarView.Dispose();
        pillarView = null;
      }
    }
  }
}
