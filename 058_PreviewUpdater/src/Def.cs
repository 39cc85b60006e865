/*
 * Holds shared string constants: three application-metadata keys for the preview-updater interval,
 * support and forced loading, plus the class name UpdatePreview.
 */
namespace PreviewUpdater
{
	public class Def
	{
		public static readonly string PREVIEW_UPDATER_INTERVAL_METADATA_KEY= "http://developer.quavilor.com/tizen/metadata/preview-updater-interval";
		public static readonly string PREVIEW_UPDATER_SUPPORT_METADATA_KEY= "http://developer.quavilor.com/tizen/metadata/preview-updater-support";
		/// <summary>
		/// Program looks up installed apps whose value for this key is "true" and loads them
		/// whatever the launcher holds.
		/// </summary>
		public static readonly string PREVIEW_UPDATER_FORCE_METADATA_KEY= "http://developer.quavilor.com/tizen/metadata/preview-updater-force";
		public static readonly string UPDATE_PREVIEW_CLASS_NAME = "UpdatePreview";
	}
}
