/*
 * Serves a native analyzer tool. Initialize connects to it under the current application's id and
 * registers two callbacks, and native code then drives the rest. A data request makes
 * AnalyzerSearchDump walk every layer of the default window through the recursive TraverseObject.
 * For each View this records geometry, focus, color, text, image and style as nested XML elements,
 * and the document is then saved to a fixed file path. A highlight request draws a red border over
 * a given rectangle, using one overlay view and one border visual that are created on first use
 * and afterward only moved and resized.
 */
using System;
using System.Xml;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

using static Tizen.NUI.NUIApplication;
using Window = Tizen.NUI.Window;

namespace Tizen.TV.NUI
{
    internal static class NUIAnalyzer
    {
        /// <summary>
        /// Created by the first highlight and kept for the life of the process; every later
        /// highlight reuses this same view.
        /// </summary>
        static VisualView visualView = null;
        /// <summary>
        /// Attached to visualView once under the key "borderVisual1"; after that only its Size
        /// changes.
        /// </summary>
        static BorderVisual borderVisualMap = null;

        /// <summary>
        /// XmlDocument.Save overwrites an existing file, so only the most recent dump is kept here.
        /// </summary>
        static readonly string ANALYZER_LOG_FILE_PATH = "/run/user/5001/dumpfile.log";
        /// <summary>
        /// Held in static fields so the delegates handed to native code stay reachable and are not
        /// collected while the native side can still invoke them.
        /// </summary>
        private static Interop.NUIAnalyzer.NUIAnalyzerCallback RequestDataCallback;
        private static Interop.NUIAnalyzer.NUIAnalyzerHighlightCallback HighlightCallback;

        /// <summary>
        /// Any exception in the sequence is logged and swallowed, so application startup continues,
        /// but the steps after the failing one are skipped and the analyzer stays unusable.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                RequestDataCallback = new Interop.NUIAnalyzer.NUIAnalyzerCallback(NUIAnalyzerCallback);
                HighlightCallback = new Interop.NUIAnalyzer.NUIAnalyzerHighlightCallback(NUIHighlightCallback);
                // The native side is initialized, then connected under the application id, and
                // only after that are the two callbacks registered.
                Interop.NUIAnalyzer.Initialize();
                Interop.NUIAnalyzer.Connect(Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId);
                Interop.NUIAnalyzer.RegisterRequestCallback(RequestDataCallback);
                Interop.NUIAnalyzer.RegisterHighlighyCallback(HighlightCallback);

            }
            catch (Exception exception)
            {
                TNLog.E("NUI Analyzer Initial Fail. Can not use Analyzer " + exception.Message);
            }
        }

        /// <summary>
        /// Moves and sizes the overlay to the given rectangle. For example, a call with (50, 60,
        /// 300, 120) places the view at (50, 60) and gives both the view and its 5-unit red border
        /// a 300 by 120 size.
        /// </summary>
        private static void NUIHighlightCallback(int x, int y, int w, int h)
        {
            if (visualView == null)
            {
                // A transparent background keeps the overlay from covering the highlighted area,
                // so only the border visual is seen.
                visualView = new VisualView();
                visualView.BackgroundColor = Color.Transparent;
                visualView.Position2D = new Position2D(x, y);
                visualView.Size2D = new Size2D(w, h);
                visualView.RaiseToTop();
                Window.Instance.GetDefaultLayer().Add(visualView);
            }
            else
            {
                visualView.Position2D = new Position2D(x, y);
                visualView.Size2D = new Size2D(w, h);
            }

            if (borderVisualMap == null)
            {
                borderVisualMap = new BorderVisual();
                borderVisualMap.Color = Color.Red;
                borderVisualMap.BorderSize = 5.0f;
                borderVisualMap.Size = new Vector2((float)w, (float)h);
                // visualView is non-null here because the block above creates it whenever it is
                // missing.
                visualView.AddVisual("borderVisual1", borderVisualMap);
            }
            else
            {
                borderVisualMap.Size = new Vector2((float)w, (float)h);
            }
        }

        /// <summary>
        /// Native entry point for data requests. The catch keeps a failed dump, such as one hitting
        /// a null layer, from propagating back into the native caller; the failure is only logged.
        /// </summary>
        private static void NUIAnalyzerCallback()
        {
            TNLog.E("ALEX NUIAnalyzerCallback");
            try
            {
                AnalyzerSearchDump();
            }
            catch (Exception exception)
            {
                TNLog.E("NUI Analyzer dump failed " + exception.Message);
            }
        }
        /// <summary>
        /// Builds a tree rooted at an NUI element with one object element per layer, in layer index
        /// order. Saving happens only after every layer has been traversed, so an exception during
        /// traversal leaves the previous file untouched.
        /// </summary>
        static void AnalyzerSearchDump(View parent = null)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateElement("NUI");
            doc.AppendChild(root);

            for (int layeridx = 0; layeridx < Window.Instance.LayerCount; layeridx++)
            {
                Layer layer = Window.Instance.GetLayer((uint)layeridx);
                if (layer == null)
                {
                    // Aborts the whole dump; the exception is caught in NUIAnalyzerCallback and
                    // nothing is saved.
                    throw new ArgumentNullException("Layer is null!!!");
                }
                // Traversal starts at depth 1, and the layer's own visibility seeds the visibility
                // flag passed to its children.
                TraverseObject(doc, root, layer, 1, layer.Visibility);
            }

            doc.Save(ANALYZER_LOG_FILE_PATH);
        }

        /// <summary>
        /// Appends eleven elements in a fixed order: X, Y, Pivot, PivotX, PivotY, W, H, Visible,
        /// Focusable, Focus and BGcolor. Numbers are written with float.ToString, which follows the
        /// current culture's formatting.
        /// </summary>
        private static void GetBaseInfo(View obj, XmlDocument doc, XmlNode item)
        {
            XmlNode childX = doc.CreateElement("X");
            float posX = 0.0f;
            // When positions use the pivot point, the pivot fraction of the current width is
            // subtracted. For example, ScreenPosition.X = 100, PivotPoint.X = 0.5 and width 40
            // give X = 80. Without the flag, ScreenPosition.X is written unchanged.
            if (obj.PositionUsesPivotPoint)
            {
                posX = obj.ScreenPosition.X - obj.PivotPoint.X * obj.CurrentSize.Width;
            }
            else
            {
                posX = obj.ScreenPosition.X;
            }
            childX.InnerText = posX.ToString();
            item.AppendChild(childX);

            XmlNode childY = doc.CreateElement("Y");
            float posY = 0.0f;
            // Same adjustment as for X, using PivotPoint.Y and the current height.
            if (obj.PositionUsesPivotPoint)
            {
                posY = obj.ScreenPosition.Y - obj.PivotPoint.Y * obj.CurrentSize.Height;
            }
            else
            {
                posY = obj.ScreenPosition.Y;
            }
            childY.InnerText = posY.ToString();
            item.AppendChild(childY);

            XmlNode childPivot = doc.CreateElement("Pivot");
            childPivot.InnerText = obj.PositionUsesPivotPoint.ToString();
            item.AppendChild(childPivot);

            XmlNode childPivotX = doc.CreateElement("PivotX");
            childPivotX.InnerText = obj.PivotPoint.X.ToString();
            item.AppendChild(childPivotX);

            XmlNode childPivotY = doc.CreateElement("PivotY");
            childPivotY.InnerText = obj.PivotPoint.Y.ToString();
            item.AppendChild(childPivotY);

            XmlNode childW = doc.CreateElement("W");
            childW.InnerText = obj.CurrentSize.Width.ToString();
            item.AppendChild(childW);

            XmlNode childH = doc.CreateElement("H");
            childH.InnerText = obj.CurrentSize.Height.ToString();
            item.AppendChild(childH);

            XmlNode childVisible = doc.CreateElement("Visible");
            childVisible.InnerText = obj.Visibility.ToString();
            item.AppendChild(childVisible);

            XmlNode childFocusable = doc.CreateElement("Focusable");
            childFocusable.InnerText = obj.Focusable.ToString();
            item.AppendChild(childFocusable);

            XmlNode childFocus = doc.CreateElement("Focus");
            // Focus records whether the view holds focus right now, while Focusable only records
            // whether it may take focus.
            childFocus.InnerText = obj.HasFocus().ToString();
            item.AppendChild(childFocus);

            XmlNode childBgColor = doc.CreateElement("BGcolor");
            childBgColor.InnerText = obj.BackgroundColor.ToString();
            item.AppendChild(childBgColor);
        }

        /// <summary>
        /// Only TextEditor, TextField and TextLabel produce a TEXT element, and the first type
        /// check that matches decides which Text is read. A null Text is written as " none ", while
        /// an empty string gives an empty element; any other view gets no TEXT element at all.
        /// </summary>
        private static void GetTextInfo(View obj, XmlDocument doc, XmlNode item)
        {
            string txt = null;
            bool display = false;

            XmlNode child = doc.CreateElement("TEXT");
            if (obj is TextEditor)
            {
                var te = obj as TextEditor;
                txt = te.Text;
                display = true;
            }
            else if (obj is TextField)
            {
                var te = obj as TextField;
                txt = te.Text;
                display = true;
            }
            else if (obj is TextLabel)
            {
                var te = obj as TextLabel;
                txt = te.Text;
                display = true;
            }

            if (display == true)
            {
                if (txt != null)
                {
                    child.InnerText = txt;
                }
                else
                {
                    child.InnerText = " none ";
                }
                item.AppendChild(child);
            }
        }

        /// <summary>
        /// Writes an IMG element only for ImageView instances, recording an empty ResourceUrl as "
        /// none ".
        /// </summary>
        private static void GetImageInfo(View obj, XmlDocument doc, XmlNode item)
        {
            if (obj is ImageView)
            {
                var imgObj = obj as ImageView;
                XmlNode child = doc.CreateElement("IMG");
                if (imgObj.ResourceUrl != "")
                {
                    child.InnerText = imgObj.ResourceUrl;
                }
                else
                {
                    child.InnerText = " none ";
                }
                item.AppendChild(child);
            }
        }

        /// <summary>
        /// Writes a Style element only for Control instances, with " none " standing for an empty
        /// ControlStyle.
        /// </summary>
        private static void GetStyleInfo(View obj, XmlDocument doc, XmlNode item)
        {
            if (obj is Control)
            {
                var imgObj = obj as Control;
                XmlNode child = doc.CreateElement("Style");
                if (imgObj.ControlStyle != "")
                {
                    child.InnerText = imgObj.ControlStyle;
                }
                else
                {
                    child.InnerText = " none ";
                }
                item.AppendChild(child);
            }
        }

        /// <summary>
        /// Builds an object element for obj, fills it, and recurses into the children. Only after
        /// that is the element appended to parent, so each subtree is attached complete. Null
        /// objects, and objects that are neither a View nor a Layer, return early and leave no
        /// element, which also drops everything beneath them.
        /// </summary>
        static void TraverseObject(XmlDocument doc, XmlNode parent, Animatable obj, int depth, bool parentVisiblity)
        {
            if (obj == null)
                return;

            XmlNode item = doc.CreateElement("object");

            XmlNode childType = doc.CreateElement("Type");
            childType.InnerText = obj.GetType().Name;
            item.AppendChild(childType);

            XmlNode childID = doc.CreateElement("ID");
            childID.InnerText = obj.GetHashCode().ToString();
            item.AppendChild(childID);

            // View is tested before Layer, so an object matching both would be dumped with the
            // full View details.
            if (obj is View)
            {
                View currentView = obj as View;

                GetBaseInfo(currentView, doc, item);
                GetTextInfo(currentView, doc, item);
                GetImageInfo(currentView, doc, item);
                GetStyleInfo(currentView, doc, item);

                // Children are visited in index order, so the XML order mirrors the child order.
                // The flag passed down is this view's Visibility ANDed with the flag it received.
                for (int childidx = 0; childidx < currentView.ChildCount; childidx++)
                    TraverseObject(doc, item, currentView.GetChildAt((uint)childidx), depth + 1, currentView.Visibility & parentVisiblity);
            }
            else if (obj is Layer)
            {
                Layer currentlyer = obj as Layer;
                // A layer contributes only its Type and ID, plus its children; no detail elements
                // are written for it.
                for (int childidx = 0; childidx < currentlyer.ChildCount; childidx++)
                    TraverseObject(doc, item, currentlyer.GetChildAt((uint)childidx), depth + 1, currentlyer.Visibility & parentVisiblity);
            }
            else
            {
                return;
            }
            parent.AppendChild(item);
        }
    }
}
