/*
 * A view plugin that paints its given view white and adds a blue title label and a 200×200 image,
 * taken from the JSON "title" and "image" fields. Alloc is the constructor in factory form and has
 * the same shape as VIVSimple.Alloc. Create must run before Destroy, because Destroy removes the
 * children from MyView and then lets the base dispose it. Update only defers to the base, whose
 * Update is empty.
 */
using System;
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    internal class VIVImage : ViewPlugin
    {
        public static readonly string CLASS_ID = "VIVImage";

        private TextLabel title;
        private ImageView image;
        public VIVImage(ViewPlugin parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.Debug("VIVImage");
        }

        public static ViewPlugin Alloc(ViewPlugin parent, string instanceId)
        {
            FSLogger.Debug("VIVImage Alloc : " + instanceId);

            return new VIVImage(parent, instanceId);
        }

        public override void Create(View myView, JObject json)
        {
            FSLogger.Debug("VIVImage Create: " + ClassID + " - " + InstanceID);

            // This must run first because it sets MyView, which every step below uses.
            base.Create(myView, json);

            // The explicit cast returns null for a missing key, so the label gets null text; a
            // field that holds an object or array makes the cast throw.
            string titleText = (string)json["title"];
            FSLogger.Debug("title: " + titleText);

            string imagePath = (string)json["image"];
            FSLogger.Debug("image: " + imagePath);

            MyView.BackgroundColor = Color.White;

            title = new TextLabel();
            title.Size2D = new Size2D(400, 60);
            title.Position = new Position(10, 10);
            title.TextColor = Color.Blue;
            title.FontFamily = "QuavilorOneUI_400";
            title.PointSize = 35.0f;
            title.HorizontalAlignment = HorizontalAlignment.Begin;
            title.VerticalAlignment = VerticalAlignment.Center;
            title.Text = titleText;

            MyView.Add(title);

            

            // Checked after the title is already added, so on a missing file Create throws with
            // the title attached and image still null; Destroy then skips the image step.
            if (!global::System.IO.File.Exists(imagePath))
            {
                throw new Exception("image not found : " + imagePath);
            }

            image = new ImageView(imagePath);
            image.Size2D = new Size2D(200, 200);
            // The image sits directly under the title: the title covers y 10 to 70 (position 10
            // plus height 60), and the image starts at y 70.
            image.Position = new Position(10, 70);
            image.RaiseToTop();

            MyView.Add(image);
        }

        /// <summary>
        /// Children are hidden, removed and disposed before the base disposes MyView; a child left
        /// null by an incomplete Create is skipped.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.Debug("VIVImage Destroy " + ClassID + " - " + InstanceID);

            if (title != null)
            {
                title.Hide();
                MyView.Remove(title);
                title.Dispose();
                title = null;
            }

            if (image != null)
            {
                image.Hide();
                MyView.Remove(image);
                image.Dispose();
                image = null;
            }

            base.Destroy();
        }

        /// <summary>
        /// Changes to the JSON after Create are not applied to the title or the image, because the
        /// base Update does nothing.
        /// </summary>
        public override void Update(JObject obj)
        {
            FSLogger.Debug("VIVImage Update " + ClassID + " - " + InstanceID);

            base.Update(obj);
        }
    }
}
