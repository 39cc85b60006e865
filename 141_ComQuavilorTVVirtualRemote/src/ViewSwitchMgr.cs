/*
 * Reacts to EventMgr view-change events by moving between key pad views, as a lazily created
 * singleton. A switch to the colour pad relaunches the app through LaunchProcess with the pad type
 * "color". The other switches release a grabbed key, inject a key code through KeyMap and grab the
 * key again, pausing 20 ms between steps. Every handled switch except the colour one also calls
 * LaunchCountMemory.SetSwitch(1). OnCreate creates the LaunchProcess and subscribes, so it must
 * run before events arrive; OnDestory unsubscribes and drops the LaunchProcess.
 */
using System;
using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    class ViewSwitchMgr
    {
        static ViewSwitchMgr instance = null;
        private LaunchProcess selfProcess = null;


        public void OnCreate()
        {
            CommLogger.Error("");
            if (selfProcess == null)
            {
                selfProcess = new LaunchProcess();
            }

            EventMgr.Instance.ViewChangeEvent += OnViewChangeEvent;
        }


        /// <summary>
        /// Option2Number and Option2Channel share one handler; unlisted change types are ignored.
        /// </summary>
        private void OnViewChangeEvent(EventMgr.ViewChangeType type)
        {
            switch (type)
            {
                case (EventMgr.ViewChangeType.Number2Option):
                        Num2Option();
                        LaunchCountMemory.SetSwitch(1);
                        break;
                case (EventMgr.ViewChangeType.Channel2Option):
                        Channel2Option();
                        LaunchCountMemory.SetSwitch(1);
                        break;
                case (EventMgr.ViewChangeType.Option2Number):
                case (EventMgr.ViewChangeType.Option2Channel):
                        Option2Number();
                        LaunchCountMemory.SetSwitch(1);
                        break;
                case (EventMgr.ViewChangeType.Color2Option):
                        Color2Option();
                        LaunchCountMemory.SetSwitch(1);
                        break;
                case (EventMgr.ViewChangeType.Secret2Number):
                        Secret2Number();
                        LaunchCountMemory.SetSwitch(1);
                        break;
                case (EventMgr.ViewChangeType.Channel2Color):
                case (EventMgr.ViewChangeType.Number2Color):
                case (EventMgr.ViewChangeType.Option2Color):
                        Pads2Color();
                        break;
            }

        }

        /// <summary>
        /// IP, PIN, SPIN and ZIP pads stay as they are. Any other pad sets the colour view,
        /// overwrites realPadType with "color" and relaunches with the "switch_color" argument.
        /// </summary>
        private void Pads2Color()
        {
            CommLogger.Error("Pads2Color");
            if (KeyPadCheck.realPadType == ResourceDef.LayoutNumIp
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumPin
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumSpin
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("When Enter IP, Pin, Spin, Zip code can not switch pad to color");
                return;
            }
            AppEntry.Instance.DisplayViewType = KeyPadCheck.ViewType.E_VIEW_COLOR;
            KeyPadCheck.realPadType = "color";
            selfProcess.LaunchSelf(KeyPadCheck.realPadType, null, null, null, null, "switch_color");
        }

        /// <summary>
        /// Sets the option view, then injects key code 385 with ColorKey released, so this app's
        /// own grab does not hold the injected key.
        /// </summary>
        private void Color2Option()
        {
            CommLogger.Error("Color2Option");
            AppEntry.Instance.DisplayViewType = KeyPadCheck.ViewType.E_VIEW_OPTION;
            KeyMap.Instance.UnGrabKey(ResourceDef.ColorKey);
            // These sleeps block the calling thread to space the ungrab, send and regrab steps.
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.SendKey(385);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.GrabKey(ResourceDef.ColorKey);
        }

        /// <summary>
        /// Sets the option view and injects key code 148 while MoreKey is released.
        /// </summary>
        private void Secret2Number()
        {
            CommLogger.Error("Color2Option");
            AppEntry.Instance.DisplayViewType = KeyPadCheck.ViewType.E_VIEW_OPTION;
            KeyMap.Instance.UnGrabKey(ResourceDef.MoreKey);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.SendKey(148);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.GrabKey(ResourceDef.MoreKey);
        }

        /// <summary>
        /// Uses the same MoreKey and 148 sequence as Secret2Number, but leaves DisplayViewType
        /// unchanged.
        /// </summary>
        private void Option2Number()
        {
            CommLogger.Error("Option2NumberChannel");
            KeyMap.Instance.UnGrabKey(ResourceDef.MoreKey);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.SendKey(148);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.GrabKey(ResourceDef.MoreKey);
        }

        /// <summary>
        /// Uses the same ColorKey and 385 sequence as Color2Option, but leaves DisplayViewType
        /// unchanged.
        /// </summary>
        private void Channel2Option()
        {
            CommLogger.Error("Channel2Option");
            KeyMap.Instance.UnGrabKey(ResourceDef.ColorKey);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.SendKey(385);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.GrabKey(ResourceDef.ColorKey);
        }

        /// <summary>
        /// Same sequence as Channel2Option.
        /// </summary>
        private void Num2Option()
        {
            KeyMap.Instance.UnGrabKey(ResourceDef.ColorKey);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.SendKey(385);
            System.Threading.Thread.Sleep(20);
            KeyMap.Instance.GrabKey(ResourceDef.ColorKey);
        }

        /// <summary>
        /// Drops the LaunchProcess and removes the view-change handler added by OnCreate.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("");
            if (selfProcess != null)
            {
                selfProcess = null;
                GC.Collect();
            }

            EventMgr.Instance.ViewChangeEvent -= OnViewChangeEvent;
        }

        /// <summary>
        /// Created on first read; setting null triggers a garbage collection so the next read
        /// builds a new manager.
        /// </summary>
        public static ViewSwitchMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ViewSwitchMgr();
                }
                return instance;
            }
            set
            {
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

    }
}
