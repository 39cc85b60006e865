/*
 * Static helpers that scrollable components use for key-driven focus and view geometry. They map
 * key names to focus directions and index steps, check view ancestry, and sum positions up the
 * parent chain. They also decide whether a layout manager can scroll or should resolve focus in a
 * given direction.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    internal class ScrollableUtil
    {
        internal static View.FocusDirection GetFocusDirection(string direction)
        {
            // Any unrecognised name, including null, maps to Down.
            switch(direction)
            {
                case "Up":
                    return View.FocusDirection.Up;
                case "Down":
                    return View.FocusDirection.Down;
                case "Left":
                    return View.FocusDirection.Left;
                case "Right":
                    return View.FocusDirection.Right;
                default:
                    return View.FocusDirection.Down;
            }
        }

        internal static bool IsDescendant(View root, View child)
        {

            // A view does not count as its own descendant, because the walk starts from child's
            // parent.
            if((root == null || child == null))
            {
                return false;
            }
            Container parent = child.GetParent();
            while(parent != null && parent != root)
            {
                parent = parent.GetParent();
            }
            return parent == root;
        }

        internal static void GetRelatePosition(ref Vector2 pos, View ancestor, View child)
        {
            // An existing Vector2 is reused so callers can avoid allocating one, and it starts at
            // (0, 0).
            if(pos == null)
            {
                pos = new Vector2();
            }
            else
            {
                pos.X = 0.0f;
                pos.Y = 0.0f;
            }
            if(ancestor == null || child == null)
            {
                return;
            }
            // Sums the positions of child and every parent below ancestor, excluding ancestor's
            // own. For example, a child at (10, 5) inside a parent at (100, 50) under ancestor
            // gives (110, 55).
            pos.X = child.PositionX;
            pos.Y = child.PositionY;
            View parent = child?.GetParent() as View;
            while(parent != null && parent != ancestor)
            {
                pos.X += parent.PositionX;
                pos.Y += parent.PositionY;
                parent = parent.GetParent() as View;
            }
            // If ancestor was not reached, including when the walk meets a parent that is not a
            // View, the result is reset to (0, 0).
            if(parent != ancestor)
            {
                pos.X = 0;
                pos.Y = 0;
            }
        }

        internal static bool IsScrollable(ScrollableLayoutManager layout, View.FocusDirection direction)
        {
            // Horizontal scrolling pairs with Left and Right, and vertical scrolling with Up and
            // Down.
            if(layout.CanScrollHorizontally() && (direction == View.FocusDirection.Left || direction == View.FocusDirection.Right))
            {
                return true;
            }
            if(layout.CanScrollVertically() && (direction == View.FocusDirection.Up || direction == View.FocusDirection.Down))
            {
                return true;
            }
            return false;
        }

        internal static bool ShouldResolve(ScrollableLayoutManager layout, View.FocusDirection direction)
        {
            // Grid layouts always resolve focus. Linear layouts resolve it only along an axis they
            // can scroll, and any other layout never does.
            if(layout is GridLayoutManager)
            {
                return true;
            }
            LinearLayoutManager linearLayout = layout as LinearLayoutManager;
            if(linearLayout != null)
            {
                return IsScrollable(linearLayout, direction);
            }
            return false;
        }

        internal static int GetDiffByKeyName(string keyPressedName, bool shouldReverseLayout)
        {
            // Returns the index step for a key. For example, "Left" or "Up" gives -1, or +1 in a
            // reversed layout. Any other key gives 0.
            if(keyPressedName == "Left" || keyPressedName == "Up")
            {
                return shouldReverseLayout ? 1 : -1;
            }
            else if(keyPressedName == "Right" || keyPressedName == "Down")
            {
                return shouldReverseLayout ? -1 : 1;
            }
            return 0;
        }
    }
}
