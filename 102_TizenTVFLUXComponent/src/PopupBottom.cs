using System;
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Represents the bottom style popup.
    /// </summary>
    public class PopupBottom : PopupBase
    {
        /// <summary>
        /// Create new bottom style popup. 
        /// This component can be useful to show notifications to users.
        /// </summary>
        /// <param name="preset">Choose preset for this component.</param>
        public PopupBottom(string preset = "P_PopupBasicBottom_01") : base(preset)
        {
            Initialize();
        }
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            if (disposed) return;

            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
            }
            // Release your own unmanaged resources here.
            // You should not access any managed member here except static instance.
            // because the execution order of Finalizes is non-deterministic.

            base.Dispose(type);
        }
        #region Fields
        #endregion
        #region Properties
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonsAreaOffProperty = BindableProperty.Create(nameof(ButtonsAreaOff), typeof(bool), typeof(PopupBottom), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBottom popupBottom = (PopupBottom)bindable;
            popupBottom.privateButtonsAreaOff = (bool)newValue;

        }, defaultValueCreator: (bindable) =>
        {
            PopupBottom popupBottom = (PopupBottom)bindable;
            return popupBottom.privateButtonsAreaOff;
        });
        /// <summary>
        /// Turns button area off
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public bool ButtonsAreaOff
        {
            get => (bool)GetValue(ButtonsAreaOffProperty);
            set => SetValue(ButtonsAreaOffProperty, value);
        }
        private bool buttonsAreaOff = false;
        private bool privateButtonsAreaOff
        {
            get => buttonsAreaOff;
            set
            {
                buttonsAreaOff = value;
                // Presets without a button layout ignore the setting; the value is still stored
                // and returned by the getter.
                if (popupBasePreset.ButtonLayout != null)
                {
                    if (buttonsAreaOff)
                    {
                        popupBasePreset.ButtonLayout.Hide();
                    }
                    else
                    {
                        popupBasePreset.ButtonLayout.Show();
                    }
                }
            }
        }
        #endregion
        #region Methods
        private void Initialize()
        {
        }
        /// <summary>
        /// Updates component's layout by minimum and max size, text width/height and so on.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public override void UpdateLayout()
        {
            // Sizes are clamped to the minimum and maximum first, so the custom area is derived
            // from the final popup height.
            AdjustComponentSizeByMaxMinSize();
            // Adjusts "P_PopupBasicBottom_01" custom area height by subtracting padding, title, message, button area and gaps.
            if (presetName == "P_PopupBasicBottom_01")
            {

                // With no root layout the gap stays zero and only the element heights are
                // subtracted.
                int gap = 0;
                int customHeight = UnitSizeHeight;
                Layout rootLayout = GetElement("FlexV") as Layout;
                if (rootLayout != null)
                {
                    // A root layout with a fixed height already sizes its children, so the custom
                    // area is left alone and only the base layout runs.
                    if (rootLayout.UnitSizeHeight > 0)
                    {

                        base.UpdateLayout(); // focusable widgets size may change. so must call base.UpdateLayout.

                        return;
                    }
                    gap = rootLayout.LayoutParam.ItemGap;
                    // Worked example: a popup of 600 units with 40 top and 40 bottom padding
                    // leaves 520 before the elements are subtracted.
                    customHeight = customHeight - rootLayout.LayoutParam.Padding.Top - rootLayout.LayoutParam.Padding.Bottom;
                    FluxLogger.InfoP("custom.H gap = %d1 rootLayout.LayoutParam.Padding.Top = %d2", gap, rootLayout.LayoutParam.Padding.Top);
                }
                if (popupBasePreset.Title != null)
                {
                    // Each element present takes its own height plus one gap, e.g. a 60-unit title
                    // with a 20-unit gap leaves 520 - 80 = 440.
                    customHeight = customHeight - popupBasePreset.Title.UnitSizeHeight - gap;
                }
                if (popupBasePreset.Message != null)
                {
                    // An empty message still occupies its element but takes no space in the stack,
                    // so it is not subtracted.
                    if (!String.IsNullOrEmpty(popupBasePreset.Message.Text))
                    {
                        customHeight = customHeight - popupBasePreset.Message.UnitSizeHeight - gap;
                    }
                }
                if (popupBasePreset.ButtonLayout != null)
                {
                    customHeight = customHeight - popupBasePreset.ButtonLayout.UnitSizeHeight - gap;
                    FluxLogger.InfoP("custom.H layout.UnitSizeHeight = %d1", popupBasePreset.ButtonLayout.UnitSizeHeight);
                }
                if (popupBasePreset.Custom != null)
                {
                    // A zero or negative remainder means the other elements already fill the
                    // popup; the custom area then keeps its previous height.
                    if (customHeight > 0)
                    {
                        popupBasePreset.Custom.UnitSizeHeight = customHeight;
                    }

                    FluxLogger.InfoP("custom.H = %d1 this.UnitSizeHeight = %d2", popupBasePreset.Custom.UnitSizeHeight, UnitSizeHeight);
                }
            }
            // Runs after the custom height is set so that focusable widgets are measured with
            // their final sizes.
            base.UpdateLayout(); // focusable widgets size may change. so must call base.UpdateLayout.
        }
        #endregion
    }
}
