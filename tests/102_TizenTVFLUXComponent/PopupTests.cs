using System.Collections.Generic;
using System.Diagnostics;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class PopupTests
    {
        private static Layer Open()
        {
            // As a FLUX app starts (ComponentEntry.Initialize, once per process, sets the focus search).
            ComponentEntry.Initialize();
            FocusManager.Instance.SetCustomAlgorithm(AutoFocusAlgorithm.Instance);
            Layer layer = new Layer();
            Window.Instance.AddLayer(layer);
            return layer;
        }

        private static void Done(Layer layer)
        {
            // The FLUX focus search is the whole window's: other parts' tests run without it.
            FocusManager.Instance.ClearFocus();
            FocusManager.Instance.SetCustomAlgorithm(null);
            Window.Instance.RemoveLayer(layer);
        }

        private static List<string> Shown(PopupBase popup, Layer layer, int buttons)
        {
            // As the apps make them: text, buttons, added to a layer, first button focused, laid out.
            popup.TitleText = "Remove";
            popup.MessageText = "Remove the channel?";
            popup.ButtonCount = buttons;
            for (int i = 0; i < buttons; i++)
            {
                popup.SetButtonText(i, "B" + i);
            }
            layer.Add(popup);
            var events = new List<string>();
            popup.ButtonEvent += (s, e) => events.Add(e.EventType + " " + e.ButtonIndex);
            popup.FocusedButtonIndex = 0;
            popup.UpdateLayout();
            return events;
        }

        [Fact]
        public void BottomPopupButtonsTakeLeftRightAndReturnReportsTheFocusedButtonOnce()
        {
            Layer layer = Open();
            try
            {
                PopupBottom popup = new PopupBottom("P_PopupBasicBottom_01");
                List<string> events = Shown(popup, layer, 2);
                Assert.Equal("B0", ((ButtonBasicText)FocusManager.Instance.GetCurrentFocusView()).Text);
                TextBox title = (TextBox)popup.GetElement("Title");
                Assert.Equal("Remove", title.Text);
                Assert.Equal(109, title.UnitSizeWidth); // shown across the popup's info area, inside its padding

                Press("Right");
                Assert.Equal(1, popup.FocusedButtonIndex);
                Press("Return");
                Assert.Equal(new[] { "ButtonFocusChanged 1", "ButtonClicked 1" }, events);

                Press("Left");
                Press("Return");
                Assert.Equal(new[] { "ButtonFocusChanged 1", "ButtonClicked 1", "ButtonFocusChanged 0", "ButtonClicked 0" }, events);
            }
            finally
            {
                Done(layer);
            }
        }

        [Fact]
        public void RightPopupButtonsTakeUpDownAndLeaveTheEndsToTheApp()
        {
            Layer layer = Open();
            try
            {
                PopupRight popup = new PopupRight("P_PopupBasicRight_01");
                List<string> events = Shown(popup, layer, 3);
                bool upReachedApp = false;
                Window.Instance.KeyEvent += OnWindowKey;
                void OnWindowKey(object s, Window.KeyEventArgs e) => upReachedApp |= e.Key.KeyPressedName == "Up";

                Press("Up");
                Assert.True(upReachedApp);
                Assert.Equal(0, popup.FocusedButtonIndex);
                Press("Down");
                Press("Down");
                Press("Down");
                Assert.Equal(2, popup.FocusedButtonIndex);
                Press("Return");
                Window.Instance.KeyEvent -= OnWindowKey;
                Assert.Equal(new[] { "ButtonFocusChanged 1", "ButtonFocusChanged 2", "ButtonClicked 2" }, events);
            }
            finally
            {
                Done(layer);
            }
        }

        [Fact]
        public void FewerButtonsDropTheLastOnesAndAnOkReleaseWithoutItsPressClicksNothing()
        {
            Layer layer = Open();
            try
            {
                PopupBottom popup = new PopupBottom("P_PopupBasicBottom_01");
                List<string> events = Shown(popup, layer, 3);
                Press("Right");
                Press("Right");
                Assert.Equal(2, popup.FocusedButtonIndex);

                // The count setter rebuilds from the old count (3 -> 1) and puts the focus back on the first.
                popup.ButtonCount = 1;
                Assert.Equal(1, popup.ButtonCount);
                Assert.Null(popup.GetButtonText(1));
                Assert.Null(popup.GetElement("Button2"));
                Assert.Equal("B0", ((ButtonBasicText)FocusManager.Instance.GetCurrentFocusView()).Text);

                // The release of the OK key that opened the popup (pressed before it took focus) is no click.
                events.Clear();
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Up));
                Assert.Empty(events);
                Press("Return");
                Assert.Equal(new[] { "ButtonClicked 0" }, events);
            }
            finally
            {
                Done(layer);
            }
        }

        [Fact]
        public void AToastAppearsWithItsMessageAndItsTimerHidesIt()
        {
            Layer layer = Open();
            try
            {
                // As the apps' toast views drive it: a hidden toast, then text, show and a hide timer.
                PopupToast toast = new PopupToast("P_PopupToast_03");
                layer.Add(toast);
                toast.Hide();
                toast.MessageText = "Channel removed";
                toast.UpdateLayout();
                toast.Show();
                Timer timer = new Timer(700);
                timer.Tick += (s, e) =>
                {
                    toast.Hide();
                    return false;
                };
                timer.Start();

                Assert.Equal("Channel removed", ((TextBox)toast.GetElement("Message")).Text);
                Assert.True(toast.SizeWidth > 0 && toast.SizeHeight > 0);
                Stopwatch clock = Stopwatch.StartNew();
                while (toast.Visibility && clock.ElapsedMilliseconds < 3000)
                {
                    MainLoop.RunPending();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.False(toast.Visibility);
                Assert.InRange(clock.ElapsedMilliseconds, 650, 3000);
                Assert.Equal(1f, toast.Opacity); // its appear animation (half a second) ran to the end meanwhile
            }
            finally
            {
                Done(layer);
            }
        }
    }
}
