/*
 * A minimal view plugin that paints its view black and shows its own instance ID in a red label;
 * it reads nothing from the JSON itself. Alloc wraps the constructor as a factory. Destroy removes
 * and disposes the label before the base unparents and disposes the view.
 */
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    internal class VIVSimple : ViewPlugin
    {
        public static readonly string CLASS_ID = "Simple";

        private TextLabel title;

        public VIVSimple(ViewPlugin parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.Debug("VIVSimple");
        }

        public static ViewPlugin Alloc(ViewPlugin parent, string instanceId)
        {
            FSLogger.Debug("VIVSimple Alloc : " + instanceId);

            return new VIVSimple(parent, instanceId);
        }

        public override void Create(View myView, JObject json)
        {
            FSLogger.Debug("VIVSimple Create: " + ClassID + " - " + InstanceID);

            // The base call sets MyView, which the lines below need.
            base.Create(myView, json);

            MyView.BackgroundColor = Color.Black;

            title = new TextLabel();
            title.Size2D = new Size2D(200, 60);
            title.Position = new Position(10, 10);
            title.TextColor = Color.Red;
            title.FontFamily = "QuavilorOneUI_400";
            title.PointSize = 35.0f;
            title.HorizontalAlignment = HorizontalAlignment.Begin;
            title.VerticalAlignment = VerticalAlignment.Center;
            // The label shows InstanceID, not a JSON field.
            title.Text = InstanceID;

            MyView.Add(title);
        }

        public override void Destroy()
        {
            FSLogger.Debug("VIVSimple Destroy : " + ClassID + " - " + InstanceID);

            // Title is not checked for null, so Destroy needs a completed Create and must not be
            // called twice.
            title.Hide();
            MyView.Remove(title);
            title.Dispose();
            title = null;

            // The base call runs last, because it disposes MyView, which the Remove above still
            // uses.
            base.Destroy();
        }

        public override void Update(JObject obj)
        {
            FSLogger.Debug("VIVSimple Update : " + ClassID + " - " + InstanceID);

            base.Update(obj);
        }
    }
}
