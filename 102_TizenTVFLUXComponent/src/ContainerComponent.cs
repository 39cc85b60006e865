using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A component that holds views of its own beside its preset's tree (AddChildView) and that
    /// places something outside the UI (a window, a screen) where it stands (SetGeometry).
    /// </summary>
    public class ContainerComponent : Component
    {
        public ContainerComponent(string preset) : base(preset)
        {
        }

        /// <summary>
        /// Adds the view to the component, once.
        /// </summary>
        internal void AddChildView(View view)
        {
            if (view != null && view.GetParent() != this)
            {
                Add(view);
            }
        }

        /// <summary>
        /// Takes the view out of the component, when it is there.
        /// </summary>
        internal void RemoveChildView(View view)
        {
            if (view != null && view.GetParent() == this)
            {
                Remove(view);
            }
        }

        /// <summary>
        /// Places what the component stands for where the component is (or at the given rect
        /// when iconified); nothing to place here.
        /// </summary>
        internal virtual void SetGeometry(bool isIconified = false, int x = 0, int y = 0, int w = 0, int h = 0)
        {
        }
    }
}
