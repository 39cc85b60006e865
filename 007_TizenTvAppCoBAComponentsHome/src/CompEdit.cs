using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// Edit component
    /// </summary>
    public class CompEdit : Component, ILauncherChanged
    {
        /// <summary>
        /// Edit button class id
        /// </summary>
        public static readonly string CLASS_ID = "d/edit";
        /// <summary>
        /// Number of times the edit hint toast may still be shown; read from COUNT_PATH at
        /// construction and decremented on each select until it reaches zero.
        /// </summary>
        private int popupCount = 0;
        /// <summary>
        /// The file in the app's data folder that keeps popupCount from run to run.
        /// </summary>
        private readonly string COUNT_PATH = DB.PATH_DATA + ".editCountCache";
        /// <summary>
        /// Cached after the first launcher update so the system-info lookup runs only once; null
        /// means not yet read.
        /// </summary>
        private bool? isB2B = null;

        /// <summary>
        /// Edit button constructor using parent, instance id
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        public CompEdit(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            LaunchAppOnSelect = false;

            m_control = new ComponentControl(this, null);
            Elements   = new Element[] { new CompEditElement(this) };
            CurrentElement = Elements[0];
            // The button starts hidden when the media launcher list is empty and visible
            // otherwise; later changes arrive through OnLauncherListUpdated.
            Visible = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media).Count == 0 ? false : true;
            // Must run after the fields are set up; any failure to read leaves popupCount at 5, so
            // the hint is shown up to five times.
            ReadCount();
        }

        /// <summary>
        /// Destuctor.
        /// </summary>
        ~CompEdit()
        {
        }

        /// <summary>
        /// To allocate component's instances
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        /// <returns>instance of Component</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompEdit(parent, instanceId);
        }

        /// <summary>
        /// Called when the component was exit
        /// </summary>
        public override void OnExit()
        {
            // Pairs with the registration in Run; without it the manager would keep calling this
            // component after exit.
            Singleton<LauncherListManager>.GetInstance().UnregisterListener(LauncherType.Media, this);

            base.OnExit();
        }

        /// <summary>
        /// To make component running and register listener of media service launcher
        /// </summary>
        /// <param name="syncCount">Component's sync count</param>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // Registered only after base.Run, so list updates are not delivered before the
            // component is running.
            Singleton<LauncherListManager>.GetInstance().RegisterListener(LauncherType.Media, this);
        }

        /// <summary>
        /// Called when the component is on show
        /// </summary>
        public override void OnShow()
        {
            FSLogger.DEBUG("CompEdit OnShow");
            base.OnShow();
        }

        /// <summary>
        /// Called when the component is on prepare.
        /// </summary>
        public override void OnPrepare()
        {
            FSLogger.DEBUG("CompEdit OnPrepare");
            base.OnPrepare();
        }

        /// <summary>
        /// Called when the component's element is selected.
        /// </summary>
        /// <param name="element">Component's element</param>
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            FSLogger.ERROR("%s Selected", ID);
            // Selection can arrive before the component is attached to a parent; nothing is opened
            // in that case.
            if (Parent == null)
            {
                FSLogger.ERROR("Load not completed");
                return;
            }

            List<Component> launchers = new List<Component>();
            AppListManager.GetInstance().GetComponents(CompLauncherLayer.CLASS_ID, ref launchers);
            if (launchers.Count == 0)
            {
                FSLogger.ERROR("No Launcher");
                return;
            }

            // Only the first launcher layer is used if several are registered.
            Component launcher = launchers.FirstOrDefault<Component>();
            List<Component> childs = launcher.ChildAll();
            if (childs.Count == 0)
            {
                FSLogger.ERROR("No childs");
                return;
            }

            FSLogger.DEBUG("%d", popupCount);
            // The hint shows only while the count is above zero; at zero the menu still opens with
            // no toast.
            if (popupCount > 0)
            {
                // Decremented before saving, so with a count of 5 the toast appears on five
                // selects and the file ends holding 0.
                popupCount--;
                // The file write runs on a worker so the select handler does not wait on storage.
                FSParallelThread.Task(o =>
                {
                    SaveCount();
                    return null;
                }, null, false, 5000);

                new ToastPopup(ResourceLauncher.Text(ResourceLauncher.TextType.MediaMenuToastPopup), ToastPopup.Type.Toast, ToastPopup.Position.Bottom).Show();
            }
            // The edit menu is always requested for the last child of the launcher layer.
            Component comp = childs.Last();
            FSLogger.ERROR("%s", comp.ID);
            // If no extension instance is available the request is skipped without error.
            BPIFactory.GetExtInstance()?.RequestMenu(comp.Node);

            Singleton<KPILogger>.GetInstance().SetExtraReference("editbutton");
        }

        /// <summary>
        /// When launcher list is updated
        /// </summary>
        /// <param name="args"> Launcher list changed event args </param>
        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            bool isTressVersion = false;
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IS2023, out isTressVersion);

            if (isB2B == null)
            {
                isB2B = system_info.GetCustomBoolean("com.quavilor/featureconf/product.b2b_option_support");
            }

            // On B2B products, visibility is frozen unless the config reports the 2023 version.
            if (isB2B == true && isTressVersion == false)
            {
                return;
            }

            bool MediaMenuValid = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media).Count == 0 ? false : true;
            // The element is rebuilt only when visibility actually flips, which avoids redundant
            // UI updates on every list change.
            if (!Visible.Equals(MediaMenuValid))
            {
                Visible = MediaMenuValid;
                UpdateItem();
            }
        }

        private void ReadCount()
        {
            try
            {
                using (FSStreamReader reader = new FSStreamReader(COUNT_PATH))
                {
                    // A missing file, empty line or non-number throws and falls through to the
                    // default count.
                    popupCount = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                // Default hint budget used whenever the stored count cannot be read.
                popupCount = 5;
                FSLogger.DEBUG("Exception :%s", e.Message);
            }
        }

        private void SaveCount()
        {
            try
            {
                using (FSStreamWriter writer = new FSStreamWriter(COUNT_PATH))
                {
                    writer.WriteLine(popupCount.ToString());
                }
            }
            catch (Exception e)
            {
                // A failed save is only logged; the in-memory count still holds the decremented
                // value for this session.
                FSLogger.DEBUG("Exception :%s", e.Message);
            }
        }
    }
}
