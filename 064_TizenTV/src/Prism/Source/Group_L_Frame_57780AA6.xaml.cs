/*
 * Code-behind for a frame-type layout. The constructor loads the XAML, runs the property and
 * app-logic hooks (both empty here), and then recalculates the layout.
 */
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;


namespace Tizen.TV.Prism.Source
{
    public partial class Group_L_Frame_57780AA6 : Layout
    {
        public Group_L_Frame_57780AA6() : base(LayoutTypes.Frame)
        {
            InitializeComponent();
            SetProperties();
            InitializeAppLogic();
            this.UpdateLayout();
        }
        /// <summary>
        /// This override point runs after SetProperties and before UpdateLayout, so a subclass can
        /// adjust children before layout is computed.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }

        /**
         * set all property of Component except Layout
         */
        void SetProperties()
        {
        }

        /**
         * Remove all Xaml
         *
         * @param[in] type dispose type
         */
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            // Returning early makes a second Dispose call a no-op.
            if (Disposed)
            {
                return;
            }

            // The XAML is torn down only on explicit disposal; implicit disposal goes straight to
            // the base class.
            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                ExitXaml();
            }
            base.Dispose(type);
        }
    }
}
