using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public partial class Component
    {
        /// <summary>
        /// The component's theme colours; the first read makes and keeps them.
        /// </summary>
        public static readonly BindableProperty ThemeColorProperty = BindableProperty.Create(nameof(ThemeColor), typeof(ThemeColor), typeof(Component), null, defaultValueCreator: CreateThemeColor);

        public ThemeColor ThemeColor => (ThemeColor)GetValue(ThemeColorProperty);

        /// <summary>
        /// The colour preset of the component's plane (its background).
        /// </summary>
        public string ThemeBackgroundColorPreset
        {
            get => ThemeColor[PlaneThemeColor].ColorPreset;
            set => ThemeColor[PlaneThemeColor].ColorPreset = value;
        }

        private ThemeColor themeColor;

        private static object CreateThemeColor(BindableObject bindable)
        {
            // The property reads through its creator each time: the one ThemeColor is kept here.
            Component component = (Component)bindable;
            return component.themeColor ??= new ThemeColor(component);
        }
    }
}
