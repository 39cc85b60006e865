/*
 * Defines the edit button component, visible only while the media launcher list has entries. It
 * registers with LauncherListManager in the constructor and unregisters in its finalizer. Each
 * list update recomputes visibility and refreshes the item only when visibility flips. On
 * selection it finds the launcher layer component, takes that component's last child and requests
 * a menu for it. It also tags the KPI reference as the edit button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompEdit : Component, ILauncherChanged
    {
        /// <summary>
        /// Class ID
        /// </summary>
        public static readonly string CLASS_ID = "d/edit";
        public CompEdit(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this);

            Elements = new Element[] { new CompEditElement(this) };
            CurrentElement = Elements[0];

            // Zero media entries hides the button; one or more shows it.
            Visible = LauncherListManager.GetInstance().GetCurrentList(LauncherType.Media).Count != 0;
            LauncherListManager.GetInstance().RegisterListener(LauncherType.Media, this);
        }

        ~CompEdit()
        {
            LauncherListManager.GetInstance().UnregisterListener(LauncherType.Media, this);
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompEdit(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.Debug("CompEdit OnShow");
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.Debug("CompEdit OnPrepare");
            base.OnPrepare();
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            FSLogger.Error(ID +  " Selected");
            var comp = new List<Component>();
            // Collects components of the launcher layer class into comp, and only the first of
            // them is used below.
            AppListManager.GetInstance().GetComponents(CompLauncherLayer.CLASS_ID, ref comp);
            if (comp.Count == 0)
            {
                FSLogger.Exception(new Exception("No Launcher"));
            }
            else
            {
                var launcher = comp.FirstOrDefault();
                var launcherChild = launcher.ChildAll();
                if (launcherChild.Count == 0)
                {
                    FSLogger.Error("No childs");
                }
                else
                {
                    // The menu opens for the launcher's last child: with children a, b and c, that
                    // is c.
                    var child = launcherChild.Last();
                    FSLogger.Error(child.ID);

                    Tizen.TV.Service.CoBA2.BPI.BPIFactory2.GetInstance().RequestMenu(child);
                    Singleton<KPILogger>.GetInstance().SetExtraReference("editbutton");
                }
            }
        }

        public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
        {
            var visible = LauncherListManager.GetInstance().GetCurrentList(LauncherType.Media).Count != 0; ;
            // Comparing first skips UpdateItem on list events that leave visibility unchanged.
            if (Visible != visible)
            {
                Visible = visible;
                //update current
                UpdateItem();
            }
        }
    }
}
