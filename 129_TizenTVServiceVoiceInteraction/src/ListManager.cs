/*
 * Finds the list view a voice command should act on and forwards focus and paging requests to it.
 * The search starts from either the current focus view or a view given by ID and layer. It walks
 * up through parents to the first FLUX ListBase or NList and wraps that view in the matching
 * adapter. With no match, a plain VoiceInteractionList is used. The chosen adapter is kept in the
 * static list field and replaced on every request.
 */
using System;

using niui = Tizen.NUI;
using nbase = Tizen.NUI.BaseComponents;
using application = Tizen.TV.Application.Window;
using Tizen.Applications;
using fcomponent = Tizen.TV.FLUX.Component;
using fextension = Tizen.TV.FLUX.Component.Extension;

namespace Tizen.TV.Service.VoiceInteraction
{
    class ListManager
    {
        static string logTag = "VIHandler";
        static VoiceInteractionList list = null;
        /// <summary>
        /// At each ancestor, ListBase is tested before NList, so a view matching both gets the FLUX
        /// adapter.
        /// </summary>
        private static VoiceInteractionList GetFocusedListView()
        {
            niui.Layer layer = niui.Window.Instance.GetDefaultLayer();
            nbase.View focusView = niui.FocusManager.Instance.GetCurrentFocusView();
            niui.Container target = focusView;
            while (target is not null)
            {
                if (target is fcomponent.ListBase)
                {
                    return new FluxTypeUIList(target as fcomponent.ListBase);
                }
                if (target is fextension.NList)
                {
                    return new NTypeUIList(target as fextension.NList);
                }
                target = target.GetParent();
            }
            return new VoiceInteractionList();
        }
        /// <summary>
        /// The layer comes from LayerId, and the view is searched by ViewId inside that layer. A
        /// missing layer or view gives the plain list.
        /// </summary>
        private static VoiceInteractionList GetTargetListView((UInt32 ViewId, UInt32 LayerId, UInt32 WindowId) viewIDTuple)
        {
            uint layerId = viewIDTuple.LayerId;
            niui.Layer layer = niui.Window.Instance.GetLayer(layerId);
            if (layer is null)
            {
                return new VoiceInteractionList();
            }

            nbase.View focusView = layer.FindChildById(viewIDTuple.ViewId);
            niui.Container target = focusView;
            while (target is not null)
            {
                if (target is fcomponent.ListBase)
                {
                    return new FluxTypeUIList(target as fcomponent.ListBase);
                }
                if (target is fextension.NList)
                {
                    return new NTypeUIList(target as fextension.NList);
                }
                target = target.GetParent();
            }
            return new VoiceInteractionList();
        }
        private static void UpdateFocusedListItem()
        {
            list = GetFocusedListView();
        }
        public static void SetFocusByViewId((UInt32 ViewId, UInt32 LayerId, UInt32 WindowId) viewIDTuple)
        {
            list = GetTargetListView(viewIDTuple);
            if (list == null)
            {
                return;
            }

            list.SetFocusByViewId(viewIDTuple);
        }
        /// <summary>
        /// Index 0 returns true without looking up a list or changing focus. Any other index is
        /// handled by the adapter of the list that holds focus now.
        /// </summary>
        public static bool SetFocusOrdinalIndexItem(int index)
        {
            if (index == 0)
                return true;

            UpdateFocusedListItem();
            return list.SetFocusOrdinalIndexItem(index);
        }
        /// <summary>
        /// The focused list is looked up again on each call, so paging follows the current focus.
        /// </summary>
        public static bool MoveNextPage()
        {
            UpdateFocusedListItem();
            return list.MoveNextPage();
        }
        public static bool MovePreviousPage()
        {
            UpdateFocusedListItem();
            return list.MovePreviousPage();
        }
    }
}
