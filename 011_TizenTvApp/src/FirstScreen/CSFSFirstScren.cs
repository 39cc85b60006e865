/*
 * Defines the first screen component, whose children come from CSFSCompFirstScreenCache and are
 * rebuilt when categories or disclaimer state change. The constructor wires a control with that
 * cache, one element, a 15-second timer, and listeners on the disclaimer and category managers.
 * When the timer fires, the demo checker singleton is fetched on a parallel task. Category changes
 * always reload the children. Disclaimer changes reload them only when default agreement no longer
 * holds, which is when the cache switches to its fixed category set.
 */
using System.Threading;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using static Tizen.Tv.App.FirstScreen.CategoryListManager;

namespace Tizen.Tv.App.FirstScreen
{
    /**
 * @ingroup CoreFramework
 * @addtogroup PermanentFirstScreen PermanentFirstScreen: Component
 * Component Specification
 *
 *
 * \subsection PageStructureSpec First Screen configuration
 * \subsection Render Rendering Policy
 *
 * \section CSFA_COMPONENT_CLASSID Component class ID
 *
 * | CLASS ID | s/firstscreen |
 * |-------|------------------------------|
 *
 * \subsection Operation User Operation
 * ongoing...
 *
 * \subsection Other Other options / requests
 *
 * \subpage CSFA_CATEGORY_LIST_SPEC  "Category List configuration"
 * @{
 */
    public class CSFSFirstScren : Component, ITimer, ICategoryChanged, IDisclaimerChangedListener
    {
        /// <summary>
        /// Class ID
        /// </summary>
        public static readonly string CLASS_ID = "s/firstscreen";

        /// <summary>
        /// Value is in milliseconds: 15 * 1000 gives 15 seconds.
        /// </summary>
        private static readonly uint TIMER_DELAY = 15 * 1000; //15 seconds for delay

        private CSTimer timer = null;

        public CSFSFirstScren(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CSFSCompFirstScreenCache());

            Elements = new Element[] { new CSFSFirstScreenElement(this) };
            CurrentElement = Elements[0];

            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            timer.SetHandler(this);
            timer.Start();

            Singleton<Disclaimer>.GetInstance().RegisterEventHandler(this);
            // The category manager keeps this listener only through a weak reference, so
            // registering does not keep the component alive.
            Singleton<CategoryListManager>.GetInstance().RegisterCategoryChangedListener(this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CSFSFirstScren(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.Debug("FirstScreen OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.Debug("FirstScreen OnPrepare");
            base.OnPrepare();
        }

        public bool OnTimer()
        {
            // Fetching the singleton is the whole job, so its construction happens on a parallel
            // task and not in the timer callback itself.
            FSParallelThread.Task((object o) =>
            {
                using (new CheckTime("DemoCheck"))
                {
                    Singleton<DemoChecker>.GetInstance();
                }
                return null;
            });
            return false;
        }

        public void OnCategoryChanged()
        {
            ReloadChild();
        }

        public void OnDisclaimerChanged(object arg)
        {
            FSLogger.Debug("");
            // While default agreement holds, the cache shows server categories, and their changes
            // arrive through OnCategoryChanged instead.
            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                ReloadChild();
            }
        }
    }
}
/**
 * @}
 */
