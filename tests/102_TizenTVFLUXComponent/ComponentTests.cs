/*
 * Checks Component: building its element tree from a registered preset, raising Execute from the
 * OK key, and reading a responsive-rule version regardless of the current culture. FocusManager,
 * the window and PolicyManager are shared by the whole process. The tests that change them restore
 * them in finally.
 */
using System.Globalization;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class ComponentTests
    {
        [Fact]
        public void AComponentShowsItsPresetsTreeAndFindsItsElements()
        {
            // The preset must be registered before the constructor names it. An unregistered name
            // gives a component without a RootLayout element, as the last check shows.
            PresetManager.RegisterPreset("P102_Template", typeof(StackUp2Preset));
            Component component = new Component("P102_Template", "page") { UnitSizeWidth = 100, UnitSizeHeight = 50 };

            component.UpdateLayout();

            Layout root = (Layout)component.GetElement("RootLayout");
            Assert.Same(component, root.Parent);
            Assert.Equal(new Tizen.TV.FLUX.UnitSize(100, 50), root.UnitSize);
            Assert.Same(root, component.GetElement(TemplatePresetBase.BodyName).Parent);
            Assert.Null(new Component("P102_Unknown").GetElement("RootLayout"));
        }

        [Fact]
        public void TheOkKeyReleasedOnAFocusedComponentRaisesExecute()
        {
            Component button = new Component() { Focusable = true };
            Layout parent = new Layout();
            parent.Add(button);
            int executed = 0;
            button.Execute += (s, e) => executed++;
            FocusManager.Instance.SetCurrentFocusView(button);
            try
            {
                // Execute is expected on release, not on press: nothing after Return Down, one
                // call after Return Up, and none from releasing Down.
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Down));
                Assert.Equal(0, executed);
                Window.Instance.FeedKey(new Key("Return", Key.StateType.Up));
                Window.Instance.FeedKey(new Key("Down", Key.StateType.Up));
                Assert.Equal(1, executed);
            }
            finally
            {
                FocusManager.Instance.ClearFocus();
            }
        }

        [Fact]
        public void ARuleVersionWithADotIsTakenOnADeviceWhoseLocaleWritesACommaDecimal()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The clone is a writable invariant culture with a comma decimal and a dot group
            // separator. A culture-aware float.Parse("2.5") under it would yield 25, not 2.5.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                ComponentEntry.ResponsiveRuleMinimumVersion = "2.5";

                Assert.Equal(2.5f, PolicyManager.Instance.Version);
                Assert.Equal("2.5", ComponentEntry.ResponsiveRuleMinimumVersion);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                // Version is process-wide, so it is set back to 1.0 for later tests.
                PolicyManager.Instance.Version = 1.0f;
            }
        }
    }
}
