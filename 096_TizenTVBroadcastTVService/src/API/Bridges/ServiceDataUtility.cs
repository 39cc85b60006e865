using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    ///<summary>
    /// Provides the ability to read service names.
    ///</summary>
    internal class ServiceDataUtility : TVSDisposable, IServiceDataUtility
    {
        [DllImport("libtvs-api.so", EntryPoint = "TCServiceDataUtility_GetServiceName")]
        public static extern bool TCServiceDataUtility_GetServiceName(ulong serviceId, ref uint sizeOfData, byte[] pData, bool remebered);

        [DllImport("libtvs-api.so", EntryPoint = "TCServiceDataUtility_GetMultilanguageServiceName")]
        public static extern bool TCServiceDataUtility_GetMultilanguageServiceName(IntPtr serviceDataHandle, ref uint sizeOfData, byte[] pData, int preferLang);

        /// <summary>
        /// Constructor of ServiceDataUtility
        /// </summary>
        internal ServiceDataUtility()
        {
        }

        /// <summary>
        /// Gets the name of a service.
        /// </summary>
        /// <param name="serviceId">A service identifier.</param>
        /// <param name="serviceName">The fetched service name.</param>
        /// <param name="remembered">Passed on to the native call.</param>
        /// <returns>The result of the native call.</returns>
        public bool GetServiceName(ulong serviceId, ref string serviceName, bool remembered = true)
        {
            Logger.Debug(String.Format("serviceId={0} remembered={1}", serviceId, remembered));

            // Holds the buffer's capacity in bytes going in, and the length the native call
            // reports coming out.
            uint size = 1024;
            byte[] buffer = new byte[size];

            bool ret = TCServiceDataUtility_GetServiceName(serviceId, ref size, buffer, remembered);

            Logger.Debug(String.Format("ret={0}", ret));

            // Decodes the whole buffer as UTF-16 big-endian, so 1024 bytes become 512 characters,
            // including any trailing zeros. This runs even when ret is false.
            string decoded = Encoding.BigEndianUnicode.GetString(buffer);
            // The returned size is treated as a character count: a size of 10 keeps the first 10
            // characters. A size above 512 makes Substring throw ArgumentOutOfRangeException.
            serviceName = decoded.Substring(0, (int)size);

            Logger.Debug("serviceName=" + serviceName);

            return ret;
        }

        /// <summary>
        /// Gets the name of a service in a preferred language.
        /// </summary>
        /// <param name="serviceData">The service data.</param>
        /// <param name="serviceName">The fetched service name.</param>
        /// <param name="preferLang">The preferred language.</param>
        /// <returns>The result of the native call.</returns>
        public bool GetMultilanguageServiceName(ServiceData serviceData, ref string serviceName, LanguageCode preferLang)
        {
            Logger.Debug(String.Format("preferLang={0}", preferLang));

            bool ret = false;

            // The formatter is disposed when this block ends, after the native call has read the
            // serialized data.
            using (Formatter formatter = new Formatter())
            {
                uint size = 1024;
                byte[] buffer = new byte[size];

                MessageBuffer messageBuffer = new MessageBuffer();

                // The service data is serialized under tag 10 as a one-element list. The native
                // side reads it through the buffer handle.
                formatter.Serialize(new TagAttribute() { Tag = 10 }, new List<object>() { serviceData });
                messageBuffer.PushConcatenated(formatter.GetInputStream());

                ret = TCServiceDataUtility_GetMultilanguageServiceName(messageBuffer.Handle, ref size, buffer, (int)preferLang);

                Logger.Info(String.Format("ret={0}", ret));

                string decoded = Encoding.BigEndianUnicode.GetString(buffer);
                // The same rule applies as for GetServiceName: size counts characters and must not
                // exceed 512.
                serviceName = decoded.Substring(0, (int)size);

                Logger.Debug("serviceName=" + serviceName);
            }

            return ret;
        }
    }
}
