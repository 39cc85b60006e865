/*
 * Shows a small entry button (a background image holding setting, numeric and option icons) that
 * fades in, stays on screen for a while, fades out and then removes itself. OnCreate first tears
 * down any earlier run, then builds a transparent root layout and starts a fade-in. The fade's
 * Finished event drives OnProgressFinished, which in DISPLAY_MORE starts a one-shot hold timer.
 * The timer tick switches the state to HIDE_MORE and starts a fade-out, and when that ends every
 * view is destroyed and EventMgr is notified. The state field, the animation field and the timer
 * field are shared by these callbacks, and each step clears the previous animation or timer before
 * creating the next.
 */
extern alias TizenSystem;
using System;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI.Components;
using TizenSystem::Tizen.System;
using Tizen.NUI.Constants;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Application;
using Tizen.Uix.Tts;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class SwitchWidget
    {
        private static SwitchWidget instance;

        /// <summary>
        /// Two-state machine read by OnProgressFinished and OnDisplayTimedEvent: DISPLAY_MORE
        /// covers the fade-in and the hold period, and HIDE_MORE covers the fade-out.
        /// </summary>
        private enum Display
        {
            DISPLAY_MORE,
            HIDE_MORE,
        }


        private Layout entryBg = null;
        private ImageBox settingIcon = null;
        private ImageBox numberIcon = null;
        private ImageBox optionIcon = null;

        private Layout Parent = null;
        private Display display = Display.DISPLAY_MORE;
        private Tizen.NUI.Timer displayTimer = null;
        private Tizen.NUI.Animation OpacityAni = null;

        Layout rootLayout = null;

        /// <summary>
        /// Builds the linear root at the keypad switch size, with children centered vertically and
        /// 2 units apart. Opacity starts at 0 so the fade-in started by CreateMorePad begins from
        /// invisible.
        /// </summary>
        private void CreateRootLayout(Layout parent, bool DisplayBG = true)
        {
            rootLayout = new Layout(LayoutTypes.LayoutLinear)
            {
                UnitSize = new UnitSize(ResourceDef.KeyPadSwitchWidth, ResourceDef.KeyPadSwitchHeight),
            };
            rootLayout.LayoutParam.Align = Aligns.CenterVertical;
            rootLayout.LayoutParam.ItemGap = 2;

            rootLayout.Opacity = 0.0f;
            parent.Add(rootLayout);
        }

        /// <summary>
        /// Builds the root and the entry button, forces a layout pass so sizes are resolved before
        /// anything animates, sets the state to DISPLAY_MORE and starts fading to full opacity;
        /// OnProgressFinished runs when the fade completes.
        /// </summary>
        private void CreateMorePad(Layout parent)
        {
            CommLogger.Error("[SWITCH]: CreateMorePad");
            CreateRootLayout(parent, false);
            CreateMoreButton(rootLayout);
            rootLayout.UpdateLayout();
            display = Display.DISPLAY_MORE;
            OpacityAni = OnShowOpcAnimation(rootLayout, 1.0f, OnProgressFinished);
        }

        /// <summary>
        /// Creates a child layout of fixed unit height and adds it to parent before returning it. A
        /// width of 0 means fill the parent's width, and any other value is a fixed unit width;
        /// CreateEntryButton passes 18 and 18 for an 18x18 square.
        /// </summary>
        Layout CreateLayout<T>(T parent, LayoutTypes types, Aligns align, int height, int width = 0) where T : View
        {
            var layout = new Layout(types)
            {
                UnitSizeHeight = height
            };
            layout.LayoutParam.Align = align;
            layout.LayoutParam.ItemGap = 0;

            if (width == 0)
            {
                layout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            }
            else
            {
                layout.UnitSizeWidth = width;
            }
            parent.Add(layout);
            return layout;
        }

        /// <summary>
        /// The icons go before their container entryBg, and each field is passed by ref to the
        /// destroy helper.
        /// </summary>
        void DestoryEntryButton()
        {
            DestroyUtility.DestroyView(ref optionIcon);
            DestroyUtility.DestroyView(ref settingIcon);
            DestroyUtility.DestroyView(ref numberIcon);
            DestroyUtility.DestroyView(ref entryBg);
        }

        /// <summary>
        /// Builds the 18x18 background with three 6x6 icons, added in the order setting, numeric,
        /// option.
        /// </summary>
        private void CreateEntryButton(Layout parent)
        {
            entryBg = CreateLayout(parent, LayoutTypes.LayoutLinear, Aligns.CenterHorizontal, 18, 18);
            entryBg.BackgroundImage = ResourceDef.LocalResPath + "images/CONTROL_UI/entry/contolui_ic_entrybg.svg";

            settingIcon = new ImageBox
            {
                UnitSize = new UnitSize(6, 6),
                ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/entry/controlui_ic_setting.svg",

            };
            entryBg.Add(settingIcon);

            numberIcon = new ImageBox
            {
                UnitSize = new UnitSize(6, 6),
                ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/entry/controlui_ic_numeric.svg",

            };
            entryBg.Add(numberIcon);

            optionIcon = new ImageBox
            {
                UnitSize = new UnitSize(6, 6),
                ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/entry/controlui_ic_option_01.svg",
            };
            // When CheckApi reports default color mode support, the option icon switches to its
            // alternate image.
            if (CheckApi.isSupportDefaultColorMode) {
                optionIcon.ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/entry/controlui_ic_option_02.svg";
            }
            entryBg.Add(optionIcon);

            parent.Add(entryBg);
        }

        private void CreateMoreButton(Layout parent)
        {
            CreateEntryButton(parent);
        }

        /// <summary>
        /// Calling OnDestory first lets OnCreate be repeated: any running timer, animation and
        /// earlier views are cleared before new ones are built.
        /// </summary>
        public void OnCreate(Layout parent)
        {
            OnDestory();
            Parent = parent;
            CreateMorePad(parent);
        }

        public void OnDestory()
        {
            OnEndTimer();

            // The handler is detached before the animation is destroyed, so OnProgressFinished is
            // not called for an animation that is being torn down.
            if (OpacityAni != null)
            {
                OpacityAni.Finished -= OnProgressFinished;
            }
            DestroyUtility.DestroyAnimation(ref OpacityAni);

            DestoryEntryButton();

            DestroyUtility.DestroyView(ref rootLayout);
        }

        /// <summary>
        /// Runs when a fade ends. After the fade-in (DISPLAY_MORE) it frees the animation and holds
        /// the button for twice the fade duration; for example, a 300 ms fade gives a 600 ms hold.
        /// After the fade-out (HIDE_MORE) it destroys the views and tells EventMgr the switch
        /// display has finished.
        /// </summary>
        private void OnProgressFinished(object sender, EventArgs e)
        {
            if (display == Display.DISPLAY_MORE)
            {
                OpacityAni.Finished -= OnProgressFinished;
                DestroyUtility.DestroyAnimation(ref OpacityAni);
                OnStartTimer(ResourceDef.DisplayTimeUint * 2);
            }
            else if (display == Display.HIDE_MORE)
            {
                OpacityAni.Finished -= OnProgressFinished;
                DestroyUtility.DestroyAnimation(ref OpacityAni);
                DestoryEntryButton();
                DestroyUtility.DestroyView(ref rootLayout);
                EventMgr.Instance.OnFinishedDisplaySwitchEventHandler();
            }
            else
            {
                CommLogger.Error(string.Format("Error State : {0}!!", display));
            }
        }

        /// <summary>
        /// The handler parameter has the same name as the method OnProgressFinished, but it is
        /// whatever delegate the caller passes. The animation lasts DisplayTimeUint ms and moves
        /// Opacity from its current value to progress, so 1.0 fades in and 0.0 fades out.
        /// </summary>
        Tizen.NUI.Animation OnShowOpcAnimation(Layout layout, float progress = 1.0f, EventHandler OnProgressFinished = null)
        {
            Tizen.NUI.Animation animation = new Tizen.NUI.Animation((int)ResourceDef.DisplayTimeUint);
            animation.Finished += OnProgressFinished;
            animation.AnimateTo(layout, "Opacity", progress);
            animation.Play();
            return animation;
        }

        /// <summary>
        /// Fires once, after the hold. Only in DISPLAY_MORE does it switch to HIDE_MORE and start
        /// the fade-out. In every state the timer is then disposed, and false is returned so it
        /// does not repeat.
        /// </summary>
        private bool OnDisplayTimedEvent(object sender, Tizen.NUI.Timer.TickEventArgs e)
        {
            if (display == Display.DISPLAY_MORE)
            {
                display = Display.HIDE_MORE;
                OpacityAni = OnShowOpcAnimation(rootLayout, 0.0f, OnProgressFinished);
            }
            OnEndTimer();
            return false;
        }

        /// <summary>
        /// Unsubscribes, stops and disposes together so no tick stays pending; does nothing when no
        /// timer exists.
        /// </summary>
        private void OnEndTimer()
        {
            if (displayTimer != null)
            {
                displayTimer.Tick -= OnDisplayTimedEvent;
                displayTimer.Stop();
                displayTimer.Dispose();
                displayTimer = null;
            }
        }

        /// <summary>
        /// Any existing timer is disposed first so only one Tick subscription is active; the new
        /// timer fires after ms milliseconds.
        /// </summary>
        private void OnStartTimer(uint ms)
        {
            if (displayTimer != null)
            {
                OnEndTimer();
            }
            displayTimer = new Tizen.NUI.Timer(ms);
            displayTimer.Tick += OnDisplayTimedEvent;
            displayTimer.Start();
        }

        /// <summary>
        /// Creates the shared instance on first read. The setter can replace it, and assigning null
        /// makes the next read build a fresh one.
        /// </summary>
        public static SwitchWidget Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SwitchWidget();
                }
                return instance;
            }

            set
            {
                instance = value;
            }
        }
    }
}
