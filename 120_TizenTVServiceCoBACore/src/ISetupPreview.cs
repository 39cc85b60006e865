/*
 * Declares what a setup-preview provider gives: whether the preview should show, its UI data as
 * string pairs, and the action to run as a type, an application and a payload. It also takes a
 * callback for refresh.
 */
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    ///  Interface for check setupPreview
    /// </summary>
    internal interface ISetupPreview
    {
        bool NeedToShowSetupPreview();
        void UIData(out Dictionary<string,string> uiData);
        void ActionData(out string actionType, out string application, out Dictionary<string, string> payload);
        void SetRefreshCallback(Action callback);
    }
}
