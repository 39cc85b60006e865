/*
 * Defines the launcher component, whose children are the ad layer, the launcher layer and the edit
 * layer listed by CompLauncherCache. Every child event is logged. Selection events are also
 * reported to KPI on a thread-pool task, so the handler does not wait for the report. Other child
 * event types only reach the base class.
 */
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompLauncher : Component
    {
        /// <summary>
        /// Class ID
        /// </summary>
        public static readonly string CLASS_ID = "d/launcher";
        public CompLauncher(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompLauncherCache());

            Elements = new Element[] { new CompLauncherElement(this) };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLauncher(parent, instanceId);
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);
            FSLogger.Debug(string.Format("{0}, {1}", type, comp.ID));
            switch (type)
            {
                case ChildEvent.Selected:
                    OnChildSelected(comp);
                    break;
            }
        }

        private void OnChildSelected(Component comp)
        {
            Task.Run(() =>
            {
                KPIManager.SendSelectLauncher(comp);
            });
        }

        public override bool WantToFocus(ref int priority)
        {
            // Focus is always requested, with the fixed priority 5 whatever the state.
            priority = 5; //BLOCK_CONTROL
            return true;
        }
    }
}
