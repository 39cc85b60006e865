using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core;

namespace Tizen.TV.Service.Wizard
{
    // <summary>
    // The base wizard activity class.
    // Override methods to implement your own wizard activity.
    // </summary>
    public abstract class WizardActivity
    {
        /// <summary>
        /// Activity ID of Activity.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public string ActivityId { get; private set; }

        /// <summary>
        /// Setting page name list of Activity.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public Dictionary<string, IWizardProdPage> ProdPageList { get; protected set; } = new Dictionary<string, IWizardProdPage>();

        /// <summary>
        /// Mobile page name list of Activity.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public Dictionary<string, IWizardMobilePage> MobilePageList { get; protected set; } = new Dictionary<string, IWizardMobilePage>();

        /// <summary>
        /// Activity constructor.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        protected WizardActivity(string activityId)
        {
            // The activity ID is only set here and cannot be changed later.
            this.ActivityId = activityId;
        }

        /// <summary>
        /// Create callback function.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public virtual void OnCreate(Layer contentlayer)
        {
        }

        /// <summary>
        /// Destory callback function.
        /// <para>Obsolete method : Please use OnDestroy.</para>
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        [Obsolete("Deprecated in version 4.0")]
        public virtual void OnDestory()
        {
            // The obsolete spelling is kept as its own override point. It clears both page lists
            // the same way OnDestroy does.
            this.ProdPageList.Clear();
            this.MobilePageList.Clear();
        }
        /// <summary>
        /// Overrides should call the base method so that both page dictionaries are emptied.
        /// </summary>
        public virtual void OnDestroy()
        {
            this.ProdPageList.Clear();
            this.MobilePageList.Clear();
        }

        /// <summary>
        /// AppControlReceived callback function.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public virtual void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Pause callback function.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public virtual void OnPause()
        {
        }

        /// <summary>
        /// Resume callback function.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public virtual void OnResume()
        {
        }

        /// <summary>
        /// MessageReceived callback function.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen> 
        public virtual bool OnMessageReceived(string from, string message, ref string reply)
        {
            // The default handler reports the message as handled and leaves reply unchanged.
            return true;
        }
    }
}
