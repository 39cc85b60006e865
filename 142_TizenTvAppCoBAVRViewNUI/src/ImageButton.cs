/*
 * A keypad key: an image box of 8x8 units whose label fills it and is centered. The constructor
 * chooses the label from the NumKey value: localized Delete or Done text, "0", or a digit derived
 * from the enum position. FakeFocus swaps the background between pressed and normal images for
 * digit keys, deciding by Name, which KeyPad sets to the enum member's name after construction.
 * Text, TextColor and PointSize pass straight through to the label, and Dispose removes and
 * disposes the label before the base disposal.
 */
using System.Text;
using Tizen.NUI;
using Tizen.TV.FLUX;
using VirtualRemoteTextResources;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class ImageButton : ImageBox
    {
        private TextBox text = null;

        public ImageButton(KeyPad.NumKey numKey)
        {
            UnitSize = new UnitSize(8, 8);
            CommLogger.Info("");
            text = new TextBox("C_TextboxSingleLine_01");

            if (numKey == KeyPad.NumKey.BACKSPACE_BTN)
            {
                text.Text = Resources.ResourceManager.GetString("COM_SID_DELETE", Resources.Culture);
            }
            else if (numKey == KeyPad.NumKey.DONE_BTN)
            {
                text.Text = Resources.ResourceManager.GetString("COM_SID_DONE", Resources.Culture);
            }
            else if (numKey == KeyPad.NumKey.NUM0_BTN)
            {
                text.Text = "0";
            }
            else
            {
                // NUM1_BTN through NUM9_BTN have enum values 0 to 8, so adding 1 gives the digit.
                // NUM5_BTN has the value 4, which yields "5". This only holds because NUM0, Delete
                // and Done are handled above.
                text.Text = ((int)(numKey + 1)).ToString();
            }
            text.UnitSize = new UnitSize(8, 8);
            text.TextWeight = "QuavilorOneUI_200";
            text.HorizontalAlign = HorizontalAlignment.Center;
            text.VerticalAlign = VerticalAlignment.Center;
            text.WidthResizePolicy = ResizePolicyType.FillToParent;
            text.HeightResizePolicy = ResizePolicyType.FillToParent;

            Add(text);
        }

        /// <summary>
        /// Only the Delete and Done labels are reloaded from the resources; digit labels never
        /// change.
        /// </summary>
        public void UpdateItem(KeyPad.NumKey numKey)
        {
            if (numKey == KeyPad.NumKey.BACKSPACE_BTN)
            {
                this.text.Text = Resources.ResourceManager.GetString("COM_SID_DELETE", Resources.Culture);
            }
            else if (numKey == KeyPad.NumKey.DONE_BTN)
            {
                this.text.Text = Resources.ResourceManager.GetString("COM_SID_DONE", Resources.Culture);
            }
        }

        public string Text
        {
            get { return text.Text; }
            set { text.Text = value; }
        }

        public Color TextColor
        {
            get { return text.TextColor; }
            set { text.TextColor = value; }
        }

        public int PointSize
        {
            get { return text.PointSize; }
            set { text.PointSize = value; }
        }

        /// <summary>
        /// This property is write-only. The Delete and Done keys are skipped in both branches, so
        /// their background image is never swapped by the highlight. The check uses Name, so it
        /// only works once KeyPad has assigned the enum name.
        /// </summary>
        public bool FakeFocus
        {
            set
            {
                if (value)
                {
                    if (Name != "BACKSPACE_BTN" && Name != "DONE_BTN")
                    {
                        ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/IWB/password_bg_62_pre.png";
                    }
                }
                else
                {
                    if (Name != "BACKSPACE_BTN" && Name != "DONE_BTN")
                    {
                        ResourceUrl = ResourceDef.LocalResPath + "images/CONTROL_UI/IWB/password_bg_62_nor.png";
                    }
                }
            }
        }

        /// <summary>
        /// Sends the key named by the sender's Name through KeyMap, then moves the highlight to
        /// that button; a sender that is not an ImageButton is logged and ignored.
        /// </summary>
        private void OnExecute(object sender, ExecuteEventArgs e)
        {
            CommLogger.Info("<<<<Time>>>> start");

            var button = sender as ImageButton;

            if (null == button)
            {
                CommLogger.Info("button is null");
                return;
            }
            CommLogger.Info("Send key: " + button.Name);
            KeyMap.Instance.SendKey(button.Name);
            FlipFocusManager.Instance.CurrentFocusItem = button;
            CommLogger.Info("<<<<Time>>>> end");
        }

        protected override void Dispose(DisposeTypes type)
        {
            CommLogger.Info("");
            // Setting the field to null means a second Dispose call skips the label.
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
