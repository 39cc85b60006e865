using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Accessibility;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Represents the right/left style popup.
    /// </summary>
    // Buttons are vertically flexible.

    public class PopupRight : PopupBase
    {
        /// <summary>
        /// Create new right style popup. 
        /// This component can be useful to show useful information or choices to users.
        /// </summary>
        /// <param name="preset">Choose preset for this component.</param>
        public PopupRight(string preset = "P_PopupBasicRight_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Updates component's layout by minimum and max size, text width/height and so on.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public override void UpdateLayout()
        {
            // Sizes are clamped first so the custom height below is computed from the final popup
            // height.
            AdjustComponentSizeByMaxMinSize();
            // Adjusts the custom area height of popups with P_PopupBasicRight_01 preset.
            if (presetName == "P_PopupBasicRight_01")
            {
                int gap = 0;
                int customHeight = UnitSizeHeight;
                FluxLogger.InfoP("custom.H height = %d1", customHeight);
                Layout rootLayout = GetElement("FlexV") as Layout;
                if (rootLayout != null)
                {
                    // A fixed root layout height means the preset sizes its own children, so only
                    // the base layout is updated.
                    if (rootLayout.UnitSizeHeight > 0)
                    {
                        base.UpdateLayout(); // focusable widgets size may change. so must call base.UpdateLayout.

                        return;
                    }
                    gap = rootLayout.LayoutParam.ItemGap;
                    // Worked example: 800 units of height with 30 top and 30 bottom padding leaves
                    // 740 for the title, message, custom area and gaps.
                    customHeight = customHeight - rootLayout.LayoutParam.Padding.Top - rootLayout.LayoutParam.Padding.Bottom;
                }
                // Unlike the bottom popup, the button area is not subtracted here, because the
                // buttons sit beside the content rather than below it.
                if (popupBasePreset.Title != null)
                {
                    customHeight = customHeight - popupBasePreset.Title.UnitSizeHeight - gap;
                }
                if (popupBasePreset.Message != null)
                {
                    // An empty message is not counted, so the custom area grows into the space it
                    // would have used.
                    if (!String.IsNullOrEmpty(popupBasePreset.Message.Text))
                    {
                        customHeight = customHeight - popupBasePreset.Message.UnitSizeHeight - gap;
                    }
                }
                if (popupBasePreset.Custom != null)
                {
                    // A non-positive remainder leaves the custom height unchanged rather than
                    // setting zero or a negative size.
                    if (customHeight > 0)
                    {
                        popupBasePreset.Custom.UnitSizeHeight = customHeight;
                    }
                    if (popupBasePreset.Message != null)
                    {
                        FluxLogger.InfoP("Message.UnitSizeHeight = %d1", popupBasePreset.Message.UnitSizeHeight);
                    }
                }
            }
            base.UpdateLayout(); // focusable widgets size may change. so must call base.UpdateLayout.
        }
        /// <summary>
        /// Called when the key input is received on a this component.
        /// </summary>
        /// <param name="key"><see cref="Tizen.NUI.Key"/> is pressed. It is supported only for components that gain a FocusGroup.</param>
        /// <returns>True if the event is consumed. False otherwise.</returns>
        /// <since_tizen>9</since_tizen>
        public override bool OnKey(Tizen.NUI.Key key)
        {
            {
                // Only key presses are handled; releases and repeats in other states pass through
                // unconsumed.
                if (key.State != Key.StateType.Down) return false;
                var direction = key.KeyPressedNameInVerticalDirection();

                if (direction == "Up")
                {
                    // At the first button the Up key is not consumed, so focus can move out of the
                    // popup to another component.
                    if (FocusedButtonIndex <= 0) return false;
                    FocusedButtonIndex--;
                    return true;
                }
                else if (direction == "Down")
                {
                    // At the last button the Down key is likewise returned unconsumed; with no
                    // buttons, ButtonCount - 1 is -1 and Down is never consumed.
                    if (FocusedButtonIndex >= ButtonCount - 1) return false;
                    FocusedButtonIndex++;
                    return true;
                }
            }
            // Left, right and other keys are not handled here.
            return false;
        }

        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            if (disposed) return;

            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                // You should release all of your own disposable objects here.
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
        public static readonly BindableProperty ButtonLayoutAlignmentProperty = BindableProperty.Create(nameof(ButtonLayoutAlignment), typeof(Aligns), typeof(PopupRight), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupRight popupRight = (PopupRight)bindable;
            popupRight.privateButtonLayoutAlignment = (Aligns)newValue;
        });
        /// <summary>
        /// Sets layout align in horizontal direction of this component.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public Aligns ButtonLayoutAlignment
        {
            set
            {
                SetValue(ButtonLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// The alignment is not stored, so presets without a button layout drop it.
        /// </summary>
        private Aligns privateButtonLayoutAlignment
        {
            set
            {
                if (popupBasePreset.ButtonLayout != null)
                {
                    popupBasePreset.ButtonLayout.LayoutParam.Align = value;
                }
            }
        }
        #endregion
        #region Methods
        private void Initialize()
        {
        }
        #endregion
    }
}
