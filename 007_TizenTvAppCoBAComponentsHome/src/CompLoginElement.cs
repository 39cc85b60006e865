/*
 * Builds the login tile's UI JSON on each Update from ResourceLauncher. The JSON has the
 * AccountMessage type, a localized title, a focused background icon, a sign-in prompt as
 * displayText and a right-to-left focused icon.
 */
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompLoginElement : Element
    {
        public CompLoginElement(Entity parent, string json = null) : base(parent, json)
        { }

        public override void Update()
        {
            // The right-to-left icon and the prompt sit under extension, while the normal focused
            // icon and the title are top-level keys.
            JObject json = new JObject()
            {
                { "focused_bg_icon", ResourceLauncher.Image(ResourceLauncher.ImageType.CELL_TV_ACCOUNT_FOCUSED) },
                { "type", "AccountMessage"},
                { "title", ResourceLauncher.Text(ResourceLauncher.TextType.LOGIN_TV_ACCOUNT) },
                {
                    "extension",
                    new JObject()
                    {
                        {"displayText", ResourceLauncher.Text(ResourceLauncher.TextType.LOGIN_CLICK_TO_SIGN_IN) },
                        { "rtl_focused_bg_icon", ResourceLauncher.Image(ResourceLauncher.ImageType.CELL_TV_ACCOUNT_FOCUSED_RTL) }
                    }
                }
            };
            UIJson = json.ToString();
        }
    }
}
