/*
 * Enumerations shared by the viewer: AOT kinds, animation easing styles, label font presets and
 * package install states.
 */
namespace AppInfoViewer
{
	public enum AOTTypes
	{
		Full,
		Dynamic,
		None
	}

	public enum AnimationStyle
	{
		Elastic,
		Out,
		Basic,
		BreathIn,
		BreathOut
	}

	public enum FontStyle
	{
		R_BLACKTEXT_TITLEITEM,
		R_BLACKTEXT_INFO,
		R_BLACKTEXT_INFO_MINI
	}

	public enum InstallStates
	{
		Installed,
		Installing,
		Uninstalled,
		Uninstalling,
		BGInstalled,
		Unknown,
		NotInstalled,
		NotUpdated,
		Completed
	}
}
