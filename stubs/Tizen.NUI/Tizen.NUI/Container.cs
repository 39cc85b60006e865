// Stand-in for NUI's container of views (Tizen.NUI.Container): keeps its children in order and
// sets their parent; Add moves a child from its old parent.
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public abstract class Container : Animatable
    {
        public List<View> Children { get; } = new List<View>();

        protected Container()
        {
        }

        protected Container(global::System.IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
        }

        internal Container ParentContainer { get; set; }

        public uint ChildCount => (uint)Children.Count;

        public virtual void Add(View child)
        {
            if (child == null || child == this)
            {
                return;
            }
            child.ParentContainer?.Remove(child);
            Children.Add(child);
            child.ParentContainer = this;
            if (child.IsOnWindow)
            {
                child.RaiseWindowConnection(true);
            }
        }

        public virtual void Remove(View child)
        {
            bool onWindow = child != null && child.IsOnWindow;
            if (child != null && Children.Remove(child))
            {
                child.ParentContainer = null;
                if (onWindow)
                {
                    child.RaiseWindowConnection(false);
                }
            }
        }

        public View GetChildAt(uint index) => index < Children.Count ? Children[(int)index] : null;

        public uint GetChildCount() => ChildCount;

        public Container GetParent() => ParentContainer;

        /// <summary>
        /// The size children that fill their parent take.
        /// </summary>
        internal abstract Size ResolvedSize { get; }
    }
}
