using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using PanelKeyApp.TizenTV.Infrastructures;

using Tizen.TV.FLUX.Component;



namespace Tizen.TV.Prism.Five
{
    public partial class PanelButtonMenuForSmartMonitor : RootLayout
	{
        /// <summary>
        /// Elements are looked up first, so SetProperties, InitializeAppLogic overrides and
        /// UpdateLayout can all use the element fields.
        /// </summary>
        public PanelButtonMenuForSmartMonitor(Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
        {
            InitializeComponent();
            SetProperties();

            InitializeAppLogic();

            UpdateLayout();
        }
        
        /// <summary>
        /// Subclass hook that runs inside this constructor, before the subclass constructor body.
        /// Subclass fields set in that body are still unassigned here.
        /// </summary>
        protected virtual void InitializeAppLogic()
        {
        }


        private void SetProperties()
        {
        }

        #region dispose pattern

        /// <summary>
        /// Element references are released only on an explicit dispose. base.Dispose must remain
        /// the last call.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                ExitXaml();
            }

            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.
            //because the execution order of Finalizes is non-deterministic.

            //You must call base.Dispose(type) just before exit.
            base.Dispose(type);
        }

        #endregion
    }
}
