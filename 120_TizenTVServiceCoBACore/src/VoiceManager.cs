using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// This defines VoiceManager
    /// </summary>
    /// <since_tizen> x.x </since_tizen>
    public sealed class VoiceManager : Singleton<VoiceManager>
    {
        /// <summary>
        /// The constructor is private; instances come through Singleton&lt;VoiceManager&gt;.
        /// </summary>
        private VoiceManager()
        {
        }

        /// <summary>
        /// The finalizer has an empty body and releases nothing.
        /// </summary>
        ~VoiceManager()
        {
        }

        /// <summary>
        /// Register the VoiceCommand
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <param name="sid">SID information of the voice command to register</param>
        /// <param name="action">Action to be called when the registered voice command is executed</param>
        /// <param name="data">data of the action that url or CallBack object</param>
        public void RegisterVoiceCommand(string sid, VCAction action, object data, bool applyNow = true)
        {
        }

        /// <summary>
        /// Register the VoiceCommand
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <param name="list">List of object to bind with the voicecommand</param>
        /// <param name="action">Action to be called when the registered voice command is executed</param>
        public void RegisterVoiceCommandList(List<Component> list, VCAction action, bool applyNow = true)
        {
        }

        /// <summary>
        /// Remove the Voicecommand.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <param name="sid">SID information of voice command to remove</param>
        /// <param name="action">ACTION information of voice command to remove</param>
        /// <param name="data">data of the action that url or CallBack object</param>
        public void UnregisterVoiceCommand(string sid, VCAction action, object data, bool applyNow = true)
        {
        }

        /// <summary>
        /// Remove the Voicecommand.
        /// </summary>
        /// <since_tizen> x.x </since_tizen>
        /// <param name="list">list of object information of voice command to remove</param>
        /// <param name="action">ACTION information of voice command to remove</param>
        public void UnregisterVoiceCommandList(List<Component> list, VCAction action, bool applyNow = true)
        {
        }

        /// <summary>
        /// The body is empty, so calling it releases no state and is harmless to call repeatedly.
        /// </summary>
        public void Finish()
        {
        }

    }
}
