/*
 * Gives the settings icon tile round corners on one overlay plate. After the base class has run
 * Create, it looks up the "AdditionalInfo2" element of imageTile. When that element is an
 * ImageTileBasic holding a "UIPlate" element of type UIPlate, it sets the plate type to
 * "RoundRect". Alloc is the static factory and always passes CLASS_ID as the class ID.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.ViewPlugin {

internal class VPHomeSettingRoundIconView: VPHomeSettingIconView {

	/** Class ID */
	public static readonly string CLASS_ID = "SettingRoundPreview";

	/** Doxygen */
	public static readonly string DOXYGEN =
		"This ViewPlugin is used to display RoundIconView in Home.";

	public
	VPHomeSettingRoundIconView(ViewPluginBase parent, string classId, string instanceId)
		:base(parent, classId, instanceId) {
		DebugC("");
	}

	/**
	 * @brief Alloc the VPHomeSettingRoundIconView
	 * @param[in] parent Parent objet.
	 * @param[in] instanceId InstanceId.
	 * @return Returns to alloc.
	 */
	public static ViewPluginBase
	Alloc(ViewPluginBase parent, string instanceId) {
		DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
		return new VPHomeSettingRoundIconView(parent, CLASS_ID, instanceId);
	}

	/**
	 *	@copydoc ViewPlugin::Doxygen
	 */
	public override string Doxygen() {
		return DOXYGEN;
	}

	/**
	 *	@copydoc ViewPlugin::Create
	 */
	public override void
	Create(FluxView myView, Entity entity) {
		// The base class runs first, so the lookups below act on imageTile as it stands once the
		// base Create is done.
		base.Create(myView, entity);

		var overlay = imageTile.GetElement("AdditionalInfo2") as ImageTileBasic;
		// Either lookup can miss or find another type. The `as` casts then yield null, and the
		// plate is left as the base class set it.
		if (overlay != null) {
			var plate = overlay.GetElement("UIPlate") as UIPlate;
			if (plate != null)
				plate.PlateType = "RoundRect";
		}
	}
}

}
