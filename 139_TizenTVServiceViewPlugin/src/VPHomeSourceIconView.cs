/*
 * Source icon tile that sets its own width from the entity's bottom extension before the base tile
 * takes over. Both Create and Update call UpdateWidthAttr first, so ViewSize.Width is already
 * chosen for the entity when the base class runs. The width comes from the bottom extension only
 * when it lies in the range from 11 up to, but not including, defaultUnfocusedWidth. Otherwise it
 * falls back to defaultUnfocusedWidth.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.ViewPlugin {

internal class VPHomeSourceIconView: VPHomeImageTileBottom06 {

	/** Class ID */
	public static readonly string CLASS_ID = "SourcePreview";

	/** Doxygen */
	public static readonly string DOXYGEN =
		"This ViewPlugin is used to display sourceIcon in EdenView. SourcePreview is the subclass of iconpreview.\n"+
		"@Required Item : focused_icon, unfocused_icon\n" +
		"@Optional Item : title, subtitle\n" +
		"@Extension : icon_downscale, current_source, power_state, check_icon, power_off_icon, bottom_badge_icon\n" +
		"@UpdateAttribute : title_bindstyle, subtitle_bindstyle";

	public
	VPHomeSourceIconView(ViewPluginBase parent, string classId, string instanceId)
		:base(parent, classId, instanceId) {
		DebugC("");
	}

	/**
	 * @brief Alloc the VPHomeSourceIconView
	 * @param[in] parent Parent objet.
	 * @param[in] instanceId InstanceId.
	 * @return Returns to alloc.
	 */
	public static ViewPluginBase
	Alloc(ViewPluginBase parent, string instanceId) {
		DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
		return new VPHomeSourceIconView(parent, CLASS_ID, instanceId);
	}

	/**
	 *	@copydoc ViewPlugin::Create
	 */
	public override void
	Create(FluxView myView, Entity entity) {
		// The width must be set before base.Create so that the base sees the width for this
		// entity, not the one left from an earlier call.
		UpdateWidthAttr(entity);
		base.Create(myView, entity);
	}

	/**
	 *	@copydoc ViewPlugin::Update
	 */
	public override void
	Update(Entity entity) {
		UpdateWidthAttr(entity);
		base.Update(entity);
	}

	private void
	UpdateWidthAttr(Entity entity) {
		var uiData = GetUIData(entity);
		var bottomExt = GetBottomExtension(uiData);
		// Both null-conditional comparisons are false when bottomExt is null, so a missing
		// extension takes the default branch. Example: with defaultUnfocusedWidth 30, a width of
		// 20 gives 20, while a width of 8 or 30 gives 30.
		if (bottomExt?.width >= 11 && bottomExt?.width < defaultUnfocusedWidth) {
			ViewSize.Width = (int)bottomExt.width;
			DebugC("%s1 : width = %d1 -> %d2",
				uiData.title, bottomExt.width, ViewSize.Width);
		} else {
			ViewSize.Width = defaultUnfocusedWidth;
		}
	}

	/**
	 *	@copydoc ViewPlugin::Doxygen
	 */
	public override string Doxygen() {
		return DOXYGEN;
	}
}

}
