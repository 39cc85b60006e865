/*
 * A keypad key drawn as an image with a centered text label filling the whole key. The constructor
 * picks the label from the NumKey value. Text, TextColor and PointSize pass straight through to
 * that label. FakeFocus swaps the background between the pressed and normal images, but only for
 * digit keys, and it recognises those by the Name the caller assigns. Dispose releases the label
 * before the base image.
 */
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
namespace Com.Quavilor.TV.VirtualRemote
{
    public class ImageButton : ImageBox
    {
        private TextBox text = null;
        public ImageButton(KeyPad.NumKey numKey) : base()
        {
            CommLogger.Info("");
            text = new TextBox("C_TextBoxSingleLine_01");
            text.TextWeight = "QuavilorOneUI_200";
            text.HorizontalAlign = HorizontalAlignment.Center;
            text.VerticalAlign = VerticalAlignment.Center;
            text.WidthResizePolicy = ResizePolicyType.FillToParent;
            text.HeightResizePolicy = ResizePolicyType.FillToParent;
            Add(text);
            // Backspace and Done get word labels. Every other value is a digit.
            if (numKey == KeyPad.NumKey.BACKSPACE_BTN)
            {
                text.Text = "Delete";
            }
            else if (numKey == KeyPad.NumKey.DONE_BTN)
            {
                text.Text = "Done";
            }
            else
            {
                // NUM1_BTN through NUM9_BTN are 0 to 8, so the label is the value plus one; for
                // example, NUM5_BTN is 4 and shows "5". NUM0_BTN is 10 and would show "11", so it
                // is mapped to "0" instead.
                text.Text = ((int)numKey == (int)KeyPad.NumKey.NUM0_BTN) ? "0" : $"{(int)numKey + 1}";
            }
        }
        public string Text
        {
            set
            {
                text.Text = value;
            }
            get
            {
                return text.Text;
            }
        }
        public Color TextColor
        {
            set
            {
                text.TextColor = value;
            }
            get
            {
                return text.TextColor;
            }
        }
        public int PointSize
        {
            set
            {
                text.PointSize = value;
            }
            get
            {
                return text.PointSize;
            }
        }
        /// <summary>
        /// This property is write-only, and it only changes ResourceUrl. Backspace and Done are
        /// left with whatever image they already have.
        /// </summary>
        public bool FakeFocus
        {
            set
            {
                if (value)
                {
                    // Name is compared against the enum names that KeyPad assigns. Name must
                    // therefore be set before FakeFocus, or the two word keys would get the digit
                    // background too.
                    if ("BACKSPACE_BTN" != Name && "DONE_BTN" != Name)
                    {
                        ResourceUrl = $"{ResourceDef.LocalResPath}images/CONTROL_UI/IWB/password_bg_62_pre.png";
                    }
                }
                else
                {
                    if ("BACKSPACE_BTN" != Name && "DONE_BTN" != Name)
                    {
                        ResourceUrl = $"{ResourceDef.LocalResPath}images/CONTROL_UI/IWB/password_bg_62_nor.png";
                    }
                }
            }
        }
        private void OnExecute(object sender, Component.ExecuteEventArgs e)
        {
            CommLogger.Info("<<<<Time>>>> start");
            var s = sender as ImageButton;
            CommLogger.Info("Send key: " + s.Name);
            KeyMap.Instance.SendKey(s.Name);
            FlipFocusManager.Instance.CurrentFocusItem = s;
            CommLogger.Info("<<<<Time>>>> end");
        }
        protected override void Dispose(DisposeTypes type)
        {
            CommLogger.Info("");
            // The label is removed and disposed before the base image and then nulled, so a
            // repeated Dispose skips it.
            if (null != text)
            {
                Remove(text);
                text.Dispose();
                text = null;
            }
            base.Dispose(type);
        }
    }
}
