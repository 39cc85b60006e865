/*
 * Loads a layout from XAML and keeps its inner flex component in the public layout field. During
 * construction it hides the basic text button and removes it from that component. SetProperties
 * then still adjusts that button's InfoArea item gap, because the component field keeps its
 * reference after the removal. Explicit disposal tears down the XAML, and the focus handler passes
 * focus to whichever ButtonBasicText raised it.
 */
using System.Collections.Generic;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.Prism.Source
{

    public partial class Layout_1_3_L_FlexV_4A9B38CD : Layout
    {
        public Layout layout;
        public Layout_1_3_L_FlexV_4A9B38CD() : base(LayoutTypes.Vertical)
        {
            InitializeComponent();
            Initialize();
            SetProperties();
            InitializeAppLogic();
            this.UpdateLayout();
        }

        void Initialize()
        {
            layout = _componentL_FlexH_44D17A13;

            // The null-conditional calls let construction continue if the XAML produced no button
            // or no inner layout.
            _componentC_ButtonBasicText_01_244A9C22?.Hide();
            layout?.Remove(_componentC_ButtonBasicText_01_244A9C22);
        }
        protected virtual void InitializeAppLogic()
        {
        }

        /**
         * set all property of Component except Layout
         */
        void SetProperties()
        {
            // Because of the as cast, a missing InfoArea or one that is not a Layout gives null,
            // and the gap is left unchanged.
            Layout infoArea = _componentC_ButtonBasicText_01_244A9C22?.GetElement("InfoArea") as Layout;
            if (infoArea != null)
            {
                infoArea.LayoutParam.ItemGap = 2;
            }
        }

        /**
         * Remove all Xaml
         *
         * @param[in] type dispose type
         */
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            base.Dispose(type);
        }

        /// <summary>
        /// Senders that are not ButtonBasicText are ignored; a matching button is given focus.
        /// </summary>
        void button_FocusGained(object sender, global::System.EventArgs e)
        {
            ButtonBasicText basicText = sender as ButtonBasicText;
            if (basicText != null)
            {
                basicText.SetFocus();
            }
        }

    }
}
