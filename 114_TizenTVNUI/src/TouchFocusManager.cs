/*
 * Moves focus to a control tapped in touch mode and then places the inner focus on an item.
 * Controls that are not focusable in touch mode are only logged. If the currently focused view is
 * a LinearView and the control asks for it, selection is enabled on that view. Focus then goes to
 * the control, or to its parent when only the parent is focusable. The index pair is finally given
 * to whichever container type the control is.
 */
namespace Tizen.TV.NUI
{
    internal sealed class TouchFocusManager
    {
        public static TouchFocusManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Created once when the type is initialized, and the getter only returns it.
        /// </summary>
        private static readonly TouchFocusManager instance = new TouchFocusManager();

        public void SetFocus(Control control, int index1 = 0, int index2 = 0)
        {
            if (!control.StateFocusableOnTouchMode)
            {
                TNLog.I(string.Format("[Name : {0} : StateFocusableOnTouchMode = {1}", control.Name, control.StateFocusableOnTouchMode));
                return;
            }


            // This checks the view that held focus before this call, because focus moves only
            // after this step.
            if (Tizen.NUI.FocusManager.Instance.GetCurrentFocusView() is LinearView
                && control.StateLinearViewSelect)
            {
                (Tizen.NUI.FocusManager.Instance.GetCurrentFocusView() as LinearView).StateSelectEnable = true;
            }

            // If neither the control nor its parent is focusable, focus stays where it was, but
            // the index handling below still runs.
            if (!control.Focusable)
            {
                var parent = control.GetParent() as Tizen.NUI.BaseComponents.View;
                if (parent != null && parent.Focusable)
                {
                    Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(parent);
                }
            }
            else
            {
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(control);
            }

            var sController = control as LinearView;
            if (sController != null)
            {
                // An invalid pair is only logged. Focus has already moved to the view.
                if (sController.IsItemIndexValid(index1, index2))
                {
                    sController.SetFocusTo(index1, index2, true);
                }
                else
                {
                    TNLog.E($"{index1} and {index2} are invalid");
                }
            }
            else
            {
                var listview = control as ListView;
                if (listview != null)
                {
                    // ListView, BannerView and Popup use only index1, and index2 is ignored for
                    // them.
                    listview.FocusItemIndex = index1;
                }
                else
                {
                    var gridView = control as GridView;
                    if (gridView != null)
                    {
                        gridView.SetFoucsItemIndex(index1, index2);
                    }
                    else
                    {
                        var monthlyBannerView = control as BannerView;
                        if (monthlyBannerView != null)
                        {
                            monthlyBannerView.FocusItemIndex = index1;
                        }
                        else
                        {
                            var monthlyBanner = control as Banner;
                            if (monthlyBanner != null)
                            {
                                // Banner receives the indices in reverse order, index2 first and
                                // index1 second.
                                monthlyBanner.SetFoucsItemIndex(index2, index1);
                            }
                            else
                            {
                                var popup = control as Popup;
                                if (popup != null)
                                {
                                    popup.FocusedButtonIndex = index1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
