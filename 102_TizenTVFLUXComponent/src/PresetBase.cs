using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A component's preset: the tree of views the component shows, built by tree index
    /// ("1" is the root layout, "1-2" its second slot, "1-2-4" a child of "1-2"), each element also
    /// found by name. SetComponentProperty gives the component the preset's sizes and colours.
    /// </summary>
    public partial class PresetBase
    {
        private readonly Dictionary<string, View> elementsByIndex = new Dictionary<string, View>();

        public PresetBase()
        {
        }

        /// <summary>
        /// The elements by tree index.
        /// </summary>
        protected internal Dictionary<string, View> elements => elementsByIndex;

        /// <summary>
        /// The tree index of each element name.
        /// </summary>
        public Dictionary<string, string> ElementName { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The root of the tree (tree index "1").
        /// </summary>
        public Layout RootLayout { get; internal set; }

        /// <summary>
        /// The property values the preset gives its component in each state.
        /// </summary>
        public ComponentState ComponentState { get; } = new ComponentState();

        /// <summary>
        /// The colour preset of the component's background, given to it by SetComponentProperty.
        /// </summary>
        public string ThemeBackgroundColorPreset { get; set; }

        /// <summary>
        /// The colour chip of the component's background, given to it by SetComponentProperty.
        /// </summary>
        public string ThemeBackgroundColorChip { get; set; }

        /// <summary>
        /// Puts the view at the tree index: it is added to the element at the parent index (the
        /// index less its last part) and can be found by the name.
        /// </summary>
        protected internal void AddToElementTree(string treeIndex, View view, string name)
        {
            if (treeIndex == null)
            {
                return;
            }
            // A slot with no view yet still gets its name, for the element made later.
            if (name != null)
            {
                ElementName[name] = treeIndex;
            }
            if (view == null)
            {
                return;
            }
            elementsByIndex[treeIndex] = view;
            // Elements put at child indexes before this one (a popup's title "1-2-1" before its
            // area "1-2") join it now, in index order.
            string childPrefix = treeIndex + "-";
            List<string> waiting = new List<string>();
            foreach (KeyValuePair<string, View> element in elementsByIndex)
            {
                if (element.Key.StartsWith(childPrefix) && element.Key.IndexOf('-', childPrefix.Length) < 0 && element.Value.GetParent() == null)
                {
                    waiting.Add(element.Key);
                }
            }
            waiting.Sort((a, b) => int.TryParse(a.Substring(childPrefix.Length), out int x) && int.TryParse(b.Substring(childPrefix.Length), out int y) ? x.CompareTo(y) : string.CompareOrdinal(a, b));
            waiting.ForEach(index => view.Add(elementsByIndex[index]));
            if (!AddToParentIndex(treeIndex, view) && RootLayout == null && view is Layout layout)
            {
                RootLayout = layout;
            }
        }

        /// <summary>
        /// Adds the view to the element at the parent index (the index less its last part), unless
        /// it is there already; false for a root index, which has no parent part.
        /// </summary>
        private bool AddToParentIndex(string treeIndex, View view)
        {
            int last = treeIndex.LastIndexOf('-');
            if (last < 0)
            {
                return false;
            }
            if (elementsByIndex.TryGetValue(treeIndex.Substring(0, last), out View parent) && view.Parent != parent)
            {
                parent.Add(view);
            }
            return true;
        }

        /// <summary>
        /// A new layout of the type put at the tree index.
        /// </summary>
        internal Layout CreateLayout(string treeIndex, LayoutTypes type)
        {
            Layout layout = new Layout(type);
            AddToElementTree(treeIndex, layout, null);
            return layout;
        }

        /// <summary>
        /// A new frame image box put at the tree index.
        /// </summary>
        internal FrameImageBox CreateFrameImageBox(string treeIndex)
        {
            FrameImageBox box = new FrameImageBox();
            AddToElementTree(treeIndex, box, null);
            return box;
        }

        /// <summary>
        /// Puts an empty component at the tree index, an area for content the component adds later.
        /// </summary>
        internal Component CreateComponentArea(string treeIndex)
        {
            Component area = new Component();
            AddToElementTree(treeIndex, area, null);
            return area;
        }

        /// <summary>
        /// The element at the tree index the name stands for (ElementName), or null.
        /// </summary>
        public View GetElement(string name)
        {
            if (name != null && ElementName.TryGetValue(name, out string treeIndex) && treeIndex != null
                && elementsByIndex.TryGetValue(treeIndex, out View view))
            {
                return view;
            }
            return null;
        }

        /// <summary>
        /// Gives the component the preset's settings.
        /// </summary>
        internal virtual void SetComponentProperty(Component component)
        {
            if (UnitSize != null)
            {
                component.UnitSize = UnitSize;
            }
            if (MinimumUnitSize != null)
            {
                component.MinimumUnitSize = MinimumUnitSize;
            }
            if (MaximumUnitSize != null)
            {
                component.MaximumUnitSize = MaximumUnitSize;
            }
            if (ThemeBackgroundColorChip != null)
            {
                component.ThemeBackgroundColorChip = ThemeBackgroundColorChip;
            }
        }

        /// <summary>
        /// The unit size the preset gives its component, and the least it may shrink to (null: the
        /// component keeps its own).
        /// </summary>
        public UnitSize UnitSize { get; set; }

        public UnitSize MinimumUnitSize { get; set; }

        public UnitSize MaximumUnitSize { get; set; }

        /// <summary>
        /// Releases what the preset holds; run when its component is disposed.
        /// </summary>
        internal virtual void Destroy()
        {
        }
    }
}
