/*
 * Walks every layer of the window breadth-first and collects each focusable view into a
 * FocusableObject. Each entry holds the view's ID, its layer index, a title, its screen position,
 * its pixel size, focus, visibility and whether it is a text field. GetObjectDumpInfo builds a
 * fresh list on every call and returns it typed as object.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// A dump of the focusable views shown in the window's layers, for voice control.
    /// </summary>
    public static class ObjectDumpInfo
    {
        public class FocusableObject
        {
            public uint ID { get; set; }
            public uint LayerID { get; set; }
            public uint TextID { get; set; }
            public string Title { get; set; }
            public Tuple<int, int> Position { get; set; }
            public Tuple<int, int> Size { get; set; }
            public bool Focused { get; set; }
            public bool Visible { get; set; }
            public bool Editable { get; set; }
        }

        /// <summary>
        /// Lists every focusable view of the window's layers (a List of FocusableObject).
        /// </summary>
        public static object GetObjectDumpInfo()
        {
            var list = new List<FocusableObject>();
            Window window = Window.Instance;
            // Depth is the layer's index in the window, and it is stored as each entry's LayerID.
            for (uint depth = 0; depth < window.LayerCount; depth++)
            {
                var queue = new Queue<View>(window.GetLayer(depth).Children);
                while (queue.Count > 0)
                {
                    View view = queue.Dequeue();
                    // Children are queued before the focus test, so focusable views under a
                    // non-focusable parent are still found.
                    view.Children.ForEach(queue.Enqueue);
                    if (!view.Focusable)
                    {
                        continue;
                    }
                    // Title is a TextLabel's Text, or the view's Name when the view is not a
                    // TextLabel or its Text is null. Screen positions are truncated to whole
                    // pixels.
                    list.Add(new FocusableObject
                    {
                        ID = view.ID,
                        LayerID = depth,
                        Title = (view as TextLabel)?.Text ?? view.Name,
                        Position = Tuple.Create((int)view.ScreenPosition.X, (int)view.ScreenPosition.Y),
                        Size = Tuple.Create(view.Size2D.Width, view.Size2D.Height),
                        Focused = view.HasFocus(),
                        Visible = view.Visibility,
                        Editable = view is TextField,
                    });
                }
            }
            return list;
        }
    }
}
