/*
 * Exposes the data folder path set by DB.Initialize, and throws instead of returning null while it
 * is unset.
 */
using System;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    public sealed partial class DB
    {
        public static string PATH_DATA
        {
            get
            {
                if(_PATH_DATA == null)
                {
                    throw new Exception("Please call DB.Initialize  function");
                }
                return _PATH_DATA;
            }
        }
    }
}
