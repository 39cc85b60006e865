/*
 * Extends the FLUX root layout so that subscribers to UpdateLayoutEventHandler are told each time
 * UpdateLayout runs.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using System;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// FLUX RootLayout Extension for First Screen.
    /// </summary>
    public class FSRootLayout : RootLayout
    {
        public FSRootLayout(Layer layer, LayoutTypes type) : base(layer, type)
        {

        }
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            EventArgs e = new EventArgs();
            // Raised only after the base pass, so handlers see the finished layout; with no
            // subscribers nothing is invoked.
            updateLaout?.Invoke(this, e);
        }
        private EventHandler<EventArgs> updateLaout;
        public event EventHandler<EventArgs> UpdateLayoutEventHandler
        {
            add { updateLaout += value; }
            remove { updateLaout -= value; }
        }
    }
}
