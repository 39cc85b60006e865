namespace Tizen.Tv.App.CoBA.Widget.Source
{
    /// <summary>
    /// The key names the widget's popups compare a pressed key with.
    /// </summary>
    public static class WidgetKeyConst
    {
        public const string UP = "Up";
        public const string DOWN = "Down";
        public const string LEFT = "Left";
        public const string RIGHT = "Right";
        public const string RETURN = "Return";
        public const string BACK = "XF86Back";
    }
}
