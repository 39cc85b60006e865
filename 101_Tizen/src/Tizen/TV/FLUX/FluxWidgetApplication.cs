using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// A FLUX application that hosts widgets: the widget classes it can create, each with its
    /// widget id.
    /// </summary>
    public class FluxWidgetApplication : FluxApplication
    {
        public FluxWidgetApplication(Dictionary<Type, string> widgetTypes) : base()
        {
            WidgetTypes = new Dictionary<Type, string>(widgetTypes ?? throw new ArgumentNullException(nameof(widgetTypes)));
        }

        public IReadOnlyDictionary<Type, string> WidgetTypes { get; }

        /// <summary>
        /// Hands the widget classes to the platform's widget service, which then makes their
        /// instances as viewers ask.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Tizen.NUI.WidgetService.Register(WidgetTypes);
        }
    }
}
