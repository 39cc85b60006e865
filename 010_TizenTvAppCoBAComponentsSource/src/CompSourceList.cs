/*
 * Declares the callback signatures, menu-enabler kinds and menu interfaces that source components
 * use for their menus. IMenuEnabler answers yes or no for each MenuEnablerType, and IMenuDelegator
 * supplies the add-to-home action, USB detail info and the payloads for the edit and set-up-TV
 * menus.
 */
using System.Collections.Generic;
using System.Timers;
using System.Web;
using Newtonsoft.Json;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System.Runtime.Loader;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;


namespace Tizen.Tv.App.CoBA.Components.Source {
    public delegate void DelegateAddToHome();
    internal delegate Component DelegateCreateSource(Component parent, string sourceID, SourceInfo sourceInfo);
    public delegate void DelegateExternalLayerStateChanged(TVPlusSupportedExternalLayerHandler.ChangedType type, int changedValue);
    public delegate void DelegateGetDetailInformation(out UsbDetailInfo viewInfo);
    public delegate void DelegateGetPayloadForEditMenu(out Dictionary<string, string> payload);
    public delegate void DelegateGetPayloadForSetUpTVMenu(out Dictionary<string, string> payload);
    /// <summary>
    /// The caller passes in its own list, and the handler may fill, reorder or replace it through
    /// the ref parameter.
    /// </summary>
    public delegate void DelegateGetSortedVisibleChildList(ref List<string> sortedChildList);

    /// <summary>
    /// Each value names one condition that CheckMenuEnabler is asked about when deciding whether a
    /// menu entry applies.
    /// </summary>
    public enum MenuEnablerType {
        MbrAbility,
        NotDuplicated,
        Editable,
        OriginalComponent,
        AnynetPlus,
        Usb,
        SetUpTVAvailable
    }

    public interface IMenuEnabler {
        bool CheckMenuEnabler(MenuEnablerType type);
    }

    /// <summary>
    /// The members that return data do so through out parameters, so every implementation must
    /// assign them on each path.
    /// </summary>
    public interface IMenuDelegator {
        void DelegateAddToHome();
        void DelegateGetDetailInformation(out UsbDetailInfo viewInfo);
        void DelegateGetPayloadForEditMenu(out Dictionary<string, string> payload);
        void DelegateGetPayloadForSetUpTVMenu(out Dictionary<string, string> payload);
    }
}
