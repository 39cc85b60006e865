/*
 * Exercises a button drop-down wired the way an app joins one to its button. The button opens its
 * option list, a chosen row is reported and closes the list, and Back or a window resize closes
 * the list without choosing. MakeDropDown builds and shows the button and hooks up its handlers.
 * Each test presses keys through the shared input helper and checks the list's visibility, the
 * selection, the button's indicator and where focus ends up. The button is always unparented and
 * disposed afterwards.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Xunit;
using static Tests.TestInput;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class DropDownTests
    {
        // A drop-down joined the way 002's channel list joins its antenna button: Return (down) or
        // Execute opens the list with the selection focused; a chosen item closes it and gives the
        // focus back to the button.
        private static ButtonDropDown MakeDropDown(List<ListBase.ItemClickEventArgs> reported)
        {
            // Runs before any component here is made from a preset name.
            ComponentEntry.Initialize();
            ButtonDropDown button = new ButtonDropDown("C_ButtonDropdown_01") { Text = "Air" };
            button.ListOptionType = ButtonDropDown.ListOptionTypes.Type01;
            // Rows are 9 units high and at most 6 are shown, so all three options fit without
            // scrolling.
            button.ListOptionItemHeight = 9;
            button.ListOptionMaxWrapItemNum = 6;
            Window.Instance.Add(button);
            button.UpdateListOptionData(new List<ListOption.ItemData>
            {
                new ListOption.ItemData { MainText = "Air" }, new ListOption.ItemData { MainText = "Cable" }, new ListOption.ItemData { MainText = "Satellite" },
            });
            // Row 0, Air, starts selected to match the button text, and opening the list focuses
            // this row.
            button.ListOptionSelectItemIndex = 0;
            button.UpdateLayout();
            // Open does nothing while the list is already showing. Both the key handler and
            // Execute call it, and a second call would otherwise move focus off the current row.
            void Open()
            {
                if (!button.GetListOption().Visibility)
                {
                    button.ShowListOption();
                    // Focus goes to the selected row, not to whichever row was focused when the
                    // list last closed.
                    button.ListOptionFocusedItemIndex = button.GetListOption().SelectItemIndex;
                }
            }
            button.KeyEvent += (s, e) =>
            {
                if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
                {
                    Open();
                }
                // Returning false leaves the key unconsumed, so the component's own handling, such
                // as Execute, still runs.
                return false;
            };
            button.Execute += (s, e) => Open();
            button.ListOptionItemClickEvent += (s, e) =>
            {
                reported.Add(e);
                button.HideListOption();
                // Focus goes back to the button after the list hides, so it does not stay on a
                // hidden row.
                FocusManager.Instance.SetCurrentFocusView(button);
            };
            button.GetListOption().KeyEvent += (s, e) =>
            {
                if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "XF86Back")
                {
                    button.HideListOption();
                    FocusManager.Instance.SetCurrentFocusView(button);
                    // Back is consumed here, so it goes no further.
                    return true;
                }
                return false;
            };
            FocusManager.Instance.SetCurrentFocusView(button);
            return button;
        }

        [Fact]
        public void ReturnOpensTheListAndAChosenItemIsSelectedReportedAndClosesIt()
        {
            List<ListBase.ItemClickEventArgs> reported = new List<ListBase.ItemClickEventArgs>();
            ButtonDropDown button = MakeDropDown(reported);
            ListOption list = button.GetListOption();
            try
            {
                Press("Return");
                Assert.True(list.Visibility);
                Assert.Empty(reported);
                // The indicator points Down while the list is open and Up when it is closed.
                Assert.Equal(ButtonDropDown.IndicatorDirectionType.Down, button.IndicatorDirection);

                // Down moves focus from Air, row 0, to Cable, row 1, and Return chooses it.
                Press("Down");
                Press("Return");

                ListBase.ItemClickEventArgs chosen = Assert.Single(reported);
                Assert.Equal((1, "Click"), (chosen.ItemIndex, chosen.Type)); // 002 acts on "Click" and "Execute"
                Assert.Equal(1, list.SelectItemIndex);
                Assert.False(list.Visibility);
                Assert.Equal(ButtonDropDown.IndicatorDirectionType.Up, button.IndicatorDirection);
                Assert.Same(button, FocusManager.Instance.GetCurrentFocusView());
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                button.Unparent();
                button.Dispose();
            }
        }

        [Fact]
        public void BackOrAWindowResizeClosesTheListKeepingTheSelectionAndGivesTheFocusBack()
        {
            List<ListBase.ItemClickEventArgs> reported = new List<ListBase.ItemClickEventArgs>();
            ButtonDropDown button = MakeDropDown(reported);
            ListOption list = button.GetListOption();
            try
            {
                foreach (string close in new[] { "XF86Back", "resize" })
                {
                    Press("Return");
                    Assert.Equal("Item0-0", FocusManager.Instance.GetCurrentFocusView()?.Name); // the selection, not the item last moved to
                    Press("Down");
                    if (close == "resize")
                    {
                        // Setting the window size to its own value raises the resize that must
                        // close the list.
                        Window.Instance.WindowSize = Window.Instance.WindowSize;
                    }
                    else
                    {
                        Press(close);
                    }

                    Assert.False(list.Visibility, close);
                    // Back and resize close the list without choosing, so the selection stays on
                    // row 0 even though focus had moved to row 1.
                    Assert.Equal(0, list.SelectItemIndex);
                    Assert.Empty(reported);
                    Assert.Equal(ButtonDropDown.IndicatorDirectionType.Up, button.IndicatorDirection);
                    Assert.Same(button, FocusManager.Instance.GetCurrentFocusView());
                }
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
                button.Unparent();
                button.Dispose();
            }
        }
    }
}
