/*
 * Carries an application id, message and parameter with a focus event.
 */
using System;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class FocuseMessageEventArgs : EventArgs
    {
        public string ApplicationId;
        public string Message;
        public string Param;
    }
}
