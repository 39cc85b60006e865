/*
 * Base list handler for voice requests. It focuses a view found by id in a window layer, and its
 * ordinal and paging operations return false so that subclasses such as NTypeUIList can override
 * them. Focusing moves up to the nearest focusable view and asks the enclosing ScrollView to bring
 * it on screen.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class VoiceInteractionList
    {
        protected static string logTag = "VIHandler";
        public VoiceInteractionList()
        {
            Log.Info(logTag, "Default List Manager");
        }

        /// <summary>
        /// The nearest ScrollView is searched from the original item, not from the focusable
        /// ancestor that actually gets focus.
        /// </summary>
        protected bool SetCurrentFocus(View item)
        {
            if(item == null)
            {
                return false;
            }
            var newFocused = GetFocusableParent(item);
            if(newFocused == null)
            {
                return false;
            }
            FocusManager.Instance.SetCurrentFocusView(newFocused);

            ScrollView parentScrollView = GetScrollViewParent(item);
            if(parentScrollView != null)
            {
                parentScrollView.RequestChildOnScreen(newFocused as FluxView);
            }

            return true;
        }

        /// <summary>
        /// Item2 is used as the layer index and Item1 as the view id. A missing layer or view
        /// leaves focus unchanged.
        /// </summary>
        public virtual void SetFocusByViewId((uint, uint, uint) viewIDTuple)
        {
            uint windowID = viewIDTuple.Item2;
            Layer layer = Window.Instance.GetLayer(windowID);
            if(layer == null)
            {
                return;
            }

            View view = layer.FindChildById(viewIDTuple.Item1);

            SetCurrentFocus(view);
        }

        public virtual bool SetFocusOrdinalIndexItem(int index)
        {
            return false;
        }

        public virtual bool MoveNextPage()
        {
            return false;
        }

        public virtual bool MovePreviousPage()
        {
            return false;
        }

        /// <summary>
        /// The search starts at the parent, so the child itself is never returned even if it is a
        /// ScrollView.
        /// </summary>
        protected ScrollView GetScrollViewParent(View child)
        {
            for (Container parent = child.GetParent(); parent != null; parent = parent.GetParent())
            {
                if((parent as ScrollView)!=null)
                {
                    return parent as ScrollView;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetScrollViewParent, this checks the child itself before its ancestors.
        /// </summary>
        protected View GetFocusableParent(View child)
        {
            if(child.Focusable == true)
            {
                return child as View;
            }

            for (Container parent = child.GetParent(); parent != null; parent = parent.GetParent())
            {
                View view = parent as View;
                if(view != null && view.Focusable == true)
                {
                    return view;
                }
            }

            return null;
        }
    }
}
