/*
 * Extends the FLUX RootLayout so other code can be told each time the layout is recomputed.
 * UpdateLayout runs the base layout pass first and only then raises UpdateLayoutEventHandler, so
 * subscribers see the finished layout.
 */
using System;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class FSRootLayout : RootLayout
    {
        private EventHandler<global::System.EventArgs> updateLaout;

        public event EventHandler<global::System.EventArgs> UpdateLayoutEventHandler
        {
            add
            {
                updateLaout += value;
            }
            remove
            {
                updateLaout -= value;
            }
        }

        public FSRootLayout(Layer layer, LayoutTypes type) : base(layer, type) { }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            System.EventArgs e = new System.EventArgs();
            // The null-conditional call skips raising when nobody has subscribed.
            updateLaout?.Invoke(this, e);
           
        }
    }
}
