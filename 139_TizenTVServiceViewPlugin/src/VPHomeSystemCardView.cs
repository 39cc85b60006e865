/*
 * Home system card: a rounded card with a themed background, holding a centered linear layout of
 * an icon and a single-line title. Create builds this hierarchy and then calls UpdateView, which
 * Update also calls. UpdateView resolves the icon paths through rmInstance and applies the fixed
 * 35x19 card size to the flux view, the card and the layout. Focus changes swap the icon's overlay
 * color chip and the title's focus and selected state. Destroy disposes the child widgets before
 * the base class.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.ViewPlugin {

internal class VPHomeSystemCardView: VPHomeRoundedView {

	/** Class ID */
	public static readonly string CLASS_ID = "HomeMenuView";

	/** Doxygen */
	public static readonly string DOXYGEN =
		"This ViewPlugin is used to display system card in .\n" +
		"@Required Item : focused_icon, title";

	private Layout iconTextLayout = null;
	private TextBox title = null;
	private ImageBox icon = null;
	/// <summary>
	/// Fixed size in units. Create copies it into viewSize, which UpdateView then applies to the
	/// flux view, the card and the layout.
	/// </summary>
	private UnitSize cardSize = new UnitSize(35, 19);

	public
	VPHomeSystemCardView(ViewPluginBase parent, string classId, string instanceId)
		:base(parent, classId, instanceId) {
		DebugC("");
	}

	/**
	 * @brief Alloc the VPHomeSystemCardView
	 * @param[in] parent Parent objet.
	 * @param[in] instanceId InstanceId.
	 * @return Returns to alloc.
	 */
	public static ViewPluginBase
	Alloc(ViewPluginBase parent, string instanceId) {
		DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
		return new VPHomeSystemCardView(parent, CLASS_ID, instanceId);
	}

	private string
	IconResourceUrl {
		// Returns null while icon is null, as it is before Create builds it.
		get {
			return icon?.ResourceUrl;
		}
		// A null or empty URL clears and hides the icon, and the URL is only reassigned when it changes.
		set {
			if (icon != null) {
				if (string.IsNullOrEmpty(value)) {
					icon.ResourceUrl = string.Empty;
					icon.Hide();
				} else {
					if (icon.ResourceUrl != value) {
						icon.ResourceUrl = value;
					}
					icon.Show();
				}
			}
		}
	}

	private string
	TitleText {
		get {
			return title?.Text;
		}
		// Unlike the icon, whitespace-only text also hides the title, and the old text is kept
		// rather than cleared.
		set {
			if (title != null) {
				if (string.IsNullOrWhiteSpace(value)) {
					title.Hide();
				} else {
					if (title.Text != value) {
						title.Text = value;
					}
					title.Show();
				}
			}
		}
	}

	/**
	 *	@copydoc ViewPlugin::Create
	 */
	public override void
	Create(FluxView myView, Entity entity) {
		DebugC("Create: %s1 - %s2", ClassID, InstanceID);

		base.Create(myView, entity);
		// viewSize is assigned after base.Create, so the later layout steps use the card size.
		viewSize = cardSize;
		roundCard.ThemeBackgroundColorPreset = "CP_Plane110";

		iconTextLayout = new Layout(LayoutTypes.Linear);
		iconTextLayout.UnitSize = cardSize;
		iconTextLayout.LayoutParam.Align = Aligns.Center;
		iconTextLayout.LayoutParam.ItemGap = 0;
		iconTextLayout.LayoutParam.Padding.Top = 2;
		roundCard.Add(iconTextLayout);

		icon = new ImageBox();
		icon.UnitSize = new UnitSize(10, 10);
		icon.InputEnabler["Touch"] = false;
		icon.InputEnabler["Tap"] = false;
		iconTextLayout.Add(icon);

		title = new TextBox("C_TextBoxSingleLine_01");
		title.UnitSize = new UnitSize(31, 5);
		title.ThemeTextColorPreset = "CP_Info1100";
		title.TextWeight = "QuavilorOneUI_600";
		title.PointSize = Constant.T24;
		title.OverflowOption = 4;
		title.HorizontalAlign = HorizontalAlignment.Center;
		title.VerticalAlign = VerticalAlignment.Center;
		title.InputEnabler["Touch"] = false;
		title.InputEnabler["Tap"] = false;
		iconTextLayout.Add(title);

		// Content is filled last so that icon and title already exist. Before they are created,
		// both property setters do nothing because the fields are null.
		UpdateView(entity);
	}

	/**
	 *	@copydoc ViewPlugin::Destroy
	 */
	public override void
	Destroy() {
		DebugC("Destroy %s1 - %s2", ClassID, InstanceID);
		// The children are disposed before base.Destroy: the title and icon first, then the layout
		// that held them.
		EraseUtil.DisposeAndErase(ref title);
		EraseUtil.DisposeAndErase(ref icon);
		EraseUtil.DisposeAndErase(ref iconTextLayout);
		base.Destroy();
	}

	/**
	 *	@copydoc ViewPlugin::OnFocused
	 */
	public override void
	OnFocused(bool notifyEvent = true) {
		DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
		// icon and title are used here without a null check, so focus calls are only valid between
		// Create and Destroy.
		icon.ThemeOverlayColorChip = "CC_Basic2100";
		title.Selected = false;
		title.SetFocus();
		base.OnFocused(notifyEvent);
	}

	/**
	 *	@copydoc ViewPlugin::OnUnfocused
	 */
	public override void
	OnUnfocused(bool selected = false, bool notifyEvent = true) {
		DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
		icon.ThemeOverlayColorChip = "CC_Basic1100";
		// The title shows as selected only when the view is unfocused with selected true.
		// OnFocused always clears it.
		title.Selected = selected;
		title.KillFocus();
		base.OnUnfocused(selected, notifyEvent);
	}

	/**
	 *	@copydoc ViewPlugin::Update
	 */
	public override void
	Update(Entity entity) {
		DebugC("Update %s1 - %s2", ClassID, InstanceID);
		UpdateView(entity);
	}

	/**
	 *	@copydoc VPHomeBase::CalculateImageSize
	 */
	public override UnitSize
	CalculateImageSize(string imagePath) {
		// Any image path yields the card size, so image dimensions never resize the card.
		return cardSize;
	}

	private void
	UpdateView(Entity entity) {
		var uiData = GetUIData(entity);
		// Both icon paths are written into the focusedIcon and unfocusedIcon fields, but only
		// focusedIcon is displayed by this view.
		rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out focusedIcon, out unfocusedIcon);

		MyFluxView.UnitSize = viewSize;
		roundCard.UnitSize = viewSize;

		// When the URL differs, the setter either shows the new icon or, for a null or empty path,
		// clears and hides it.
		if (IconResourceUrl != focusedIcon)
			IconResourceUrl = focusedIcon;
		TitleText = uiData.title;

		iconTextLayout.UnitSize = viewSize;
		// The sizes are set before each UpdateLayout call so that the children are placed at the
		// new size: the inner layout first, then the card.
		iconTextLayout.UpdateLayout();

		roundCard.UpdateLayout();
	}

	/**
	 *	@copydoc VPHomeRoundedView::UnfocusedUnitSize
	 */
	public override UnitSize
	UnfocusedUnitSize() {
		// Returns the size UpdateView last set on the flux view, which is cardSize.
		return MyFluxView.UnitSize;
	}

	/**
	 *	@copydoc ViewPlugin::Doxygen
	 */
	public override string Doxygen() {
		return DOXYGEN;
	}
}

}
