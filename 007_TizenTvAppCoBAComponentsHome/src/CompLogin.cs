/*
 * A sign-in tile that is visible only while IsDisclaimerAgreeDefault returns false. Selecting it
 * opens the disclaimer in SmartHubSetup mode, with LaunchAppOnSelect turned off. Run registers it
 * for disclaimer changes. Each change recomputes the visibility and copies it to the parent.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompLogin : Component, IDisclaimerChangedListener
    {
        public static readonly string CLASS_ID = "d/login";

        public CompLogin(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.Debug();
            LaunchAppOnSelect = false;

            m_control = new ComponentControl(this, null);

            Elements = new Element[]{
                new CompLoginElement(this)
            };
            CurrentElement = Elements[0];

            Visible = !Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
        }

        ~CompLogin()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLogin(parent, instanceId);
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            FSLogger.ErrorC("%s1 Selected", ID);

            Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup);
        }

        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.DebugC("");
            Visible = !Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
            // The parent gets the same visibility, so the parent row hides or shows with this
            // tile. Both items are then refreshed so the change is drawn. Parent must be non-null
            // here.
            Parent.Visible = Visible;
            Parent.UpdateItem();
            UpdateItem();
        }
    }
}
