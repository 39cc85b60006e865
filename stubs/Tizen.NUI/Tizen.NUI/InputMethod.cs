// Stand-in for NUI's input method settings (Tizen.NUI.InputMethod): the keyboard layout and
// capitalisation, given to a text field as a property map (OutputMap).
namespace Tizen.NUI
{
    public class InputMethod
    {
        public enum PanelLayoutType
        {
            Normal,
            Number,
            Email,
            URL,
            PhoneNumber,
            IP,
            Month,
            NumberOnly,
            HEX,
            Terminal,
            Password,
            Datetime,
            Emoticon,
            Voice,
        }

        public enum AutoCapitalType
        {
            None,
            Word,
            Sentence,
            Allcharacter,
        }

        public enum ActionButtonTitleType
        {
            Default,
            Done,
            Go,
            Join,
            Login,
            Next,
            Previous,
            Search,
            Send,
            SignIn,
            Unspecified,
            None,
        }

        public PanelLayoutType PanelLayout { get; set; } = PanelLayoutType.Normal;

        public AutoCapitalType AutoCapital { get; set; } = AutoCapitalType.None;

        public ActionButtonTitleType ActionButton { get; set; } = ActionButtonTitleType.Default;

        public PropertyMap OutputMap
        {
            get
            {
                PropertyMap map = new PropertyMap();
                // OutputMap here holds only the panel layout and capitalisation; ActionButton is
                // kept but never written to the map, whereas NUI's InputMethod also adds it (as
                // "BUTTON_ACTION").
                map.Add("PANEL_LAYOUT", new PropertyValue((int)PanelLayout));
                map.Add("AUTO_CAPITALIZE", new PropertyValue((int)AutoCapital));
                return map;
            }
        }
    }
}
