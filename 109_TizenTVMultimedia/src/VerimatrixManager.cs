using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// This class is for managing Verimatrix DRM.
    /// </summary>
    internal sealed class VerimatrixManager : DRMManager
    {
        /// <summary>
        /// Serialized to JSON in Open, the same way as in the PlayReady manager.
        /// </summary>
        private Dictionary<string, object> _properties;

        internal VerimatrixManager() : base()
        {
            _properties = new Dictionary<string, object>();
        }

        /// <summary>
        /// Initializes the DRM manager.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="appId">The application id.</param>
        public override void Init(string appId = null)
        {
            base.Init(appId);
        }

        /// <summary>
        /// Opens the DRM video stream.
        /// </summary>
        public override void Open()
        {
            // Here the JSON is sent even when it is empty, and the result is not checked.
            Interop.DRMManagerAPI.SetData(DRMSession, "json_string",
            Marshal.StringToHGlobalAnsi(GetJsonFromProperties(_properties)));

            base.Open();
        }

        /// <summary>
        /// Add the Verimatrix property contents
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="propertyName">The name of each Verimatrix property field.</param>
        /// <param name="propertyValue">The value of each Verimatrix property field.</param>
        public override void AddProperty(string propertyName, object propertyValue)
        {
            // Throws ArgumentException if propertyName is already present.
            _properties.Add(propertyName, propertyValue);
        }

        /// <summary>
        /// Remove a specific Verimatrix property content
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="propertyName">The name of each Verimatrix property field.</param>
        /// <returns>True if successful; otherwise false.</returns>
        public override bool RemoveProperty(string propertyName)
        {
            return _properties.Remove(propertyName);
        }
        /// <summary>
        /// Returns the UID string that the native layer reports for this session.
        /// </summary>
        internal override string GetUID()
        {
            IntPtr ptr = IntPtr.Zero;
            DRMErrorCodeExtensions.ThrowIfFailed(Interop.DRMManagerAPI.GetData(DRMSession, "GetUID", out ptr), this,
                        string.Format("Get UID for {0} is failed.", Type.ToString()));

            // PtrToStringAuto reads the native buffer using the platform's default character
            // encoding.
            return Marshal.PtrToStringAuto(ptr);
        }
    }
}
