/*
 * Serializes and parses the two parcel layouts this IPC uses. A function call carries a method ID,
 * a function ID and an encoded bundle. A listener record carries a method ID, a delegate ID, a
 * once flag and a listener ID. The parse methods start after the method ID, because the caller
 * reads it first to choose the layout.
 */
using System;

using Tizen.Applications.RPCPort;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC
{
    internal sealed class ParcelUtil
    {
        internal static void MakeParcel(Parcel parcel, int methodID, string functionID, Bundle bundle)
        {
            parcel.WriteInt(methodID);
            parcel.WriteString(functionID);
            // A null bundle is sent as a one-item bundle holding the no-param marker, so the
            // receiver's ParseParcel turns it back into null.
            if (bundle == null)
            {
                bundle = new Bundle();
                bundle.AddItem(CommonKey.KEY_NO_PARAM, "no_param");
            }
            parcel.WriteString(bundle.Encode());
        }

        internal static void MakeParcel(int methodID, Parcel parcel, CallbackBase param)
        {
            parcel.WriteInt(methodID);
            parcel.WriteInt(param.delegateId);
            parcel.WriteBool(param.once);
            parcel.WriteString(param.ListenerId);
        }

        internal static void ParseParcel(Parcel parcel, out string functionID, out Bundle bundle)
        {
            functionID = parcel.ReadString();
            string bndlstr = parcel.ReadString();

            // An empty string and a bundle carrying the no-param marker both come out as a null
            // bundle.
            if (String.IsNullOrEmpty(bndlstr))
            {
                FSLogger.DebugC("Empty string in parcel");
                bundle = null;
            }
            else
            {
                bundle = Bundle.Decode(bndlstr);

                string tmp;
                bundle.TryGetItem(CommonKey.KEY_NO_PARAM, out tmp);
                if (!string.IsNullOrEmpty(tmp))
                {
                    FSLogger.DebugC("No param");
                    bundle = null;
                }
            }
        }

        internal static void ParseParcel(Parcel parcel, CallbackBase param)
        {
            param.delegateId = parcel.ReadInt();
            param.once = parcel.ReadBool();
            param.ListenerId = parcel.ReadString();
        }
    }
}
