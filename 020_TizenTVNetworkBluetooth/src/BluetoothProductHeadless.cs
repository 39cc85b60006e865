/*
 * Wraps the native headless device database functions in static methods. Each method first checks
 * BluetoothProductAdapter.IsBluetoothEnabled and then forwards its arguments unchanged to the
 * matching Interop.Bluetooth function. Any nonzero return is logged and passed to
 * BluetoothErrorFactory.ThrowBluetoothException. When Bluetooth is off, the native call is skipped
 * and the NotEnabled code goes to the same factory. A caller gets a database handle from
 * BtHeadlessOpenDB, passes it to the add, update, delete and query methods, and hands it back to
 * BtHeadlessCloseDB. No state is kept here; the handle lives only in the caller's variable.
 */
using System;
using Tizen.Network.Bluetooth;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Has no fields and all its methods are static, so calls share no instance state and are made
    /// through the class name.
    /// </summary>
    public class BluetoothProductHeadless
    {
        /// <summary>
        /// The handle is passed by ref so the native open can write it into the caller's variable.
        /// If Bluetooth is off, no native call happens and sdb keeps whatever value the caller
        /// supplied.
        /// </summary>
        static public void BtHeadlessOpenDB(ref IntPtr sdb)
        {
            // The enabled flag is read again on every call. Once Bluetooth is off, every method
            // here reports NotEnabled before touching the native layer, even with a handle opened
            // earlier.
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHeadlessOpenDB(ref sdb);
                if (nRet != 0)
                {
                    // Casting the native code to BluetoothError affects only the log text; a code
                    // that matches no enum member prints as its number. The raw nRet, not the
                    // cast, is what reaches the factory.
                    Log.Error("BTCSAPI", "Failed to Open Mobile Headless DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Also takes the handle by ref, so the native close can update the caller's variable. If
        /// Bluetooth is off, the handle is left as is and this call does not close it.
        /// </summary>
        static public void BtHeadlessCloseDB(ref IntPtr sdb)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHeadlessCloseDB(ref sdb);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Close Mobile Headless DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// remote_address is passed through exactly as given; this method does no format or null
        /// check on it.
        /// </summary>
        static public void BtAddHeadlessMobileInDB(IntPtr db, string remote_address)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet =  Interop.Bluetooth.BtAddHeadlessMobileInDB(db, remote_address);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtAddHeadlessMobileInDB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Same flow as BtAddHeadlessMobileInDB, with dev_type added as a second string passed
        /// straight through.
        /// </summary>
        static public void BtAddHeadlessDeviceInDB(IntPtr db, string remote_address, string dev_type)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtAddHeadlessDeviceInDB(db, remote_address, dev_type);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtAddHeadlessDeviceInDB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// bPermission is forwarded as a managed bool. BtUpdateHeadlessDevicePermissionInDB below
        /// takes the same four arguments and differs only in the native function it calls.
        /// </summary>
        static public void BtAddHeadlessDeviceWithPermissionInDB(IntPtr sdb, string remoteAddress, string devType, bool bPermission)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtAddHeadlessDeviceWithPermissionInDB(sdb, remoteAddress, devType, bPermission);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Add the BD address & Device Type of Mobile in DB with Permission Flag, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        static public void BtUpdateHeadlessDevicePermissionInDB(IntPtr sdb, string remoteAddress, string devType, bool bPermission)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtUpdateHeadlessDevicePermissionInDB(sdb, remoteAddress, devType, bPermission);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Update the BD address & Device Type of Mobile in DB with Permission Flag, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Takes a single address, whereas BtDeleteAllHeadlessMobileInDB below takes only the
        /// handle.
        /// </summary>
        static public void BtDeleteHeadlessMobileInDB(IntPtr db, string remoteAddress)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtDeleteHeadlessMobileInDB(db, remoteAddress);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Delete the BD address of Mobile in DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// The native call writes addressList through ref, and the pointer refers to memory on the
        /// native side. With Bluetooth off, the caller's pointer is left untouched.
        /// </summary>
        static public void BtGetAllHeadlessDeviceInDBByAddress(IntPtr sdb1, ref IntPtr addressList)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtGetAllHeadlessDeviceInDBByAddress(sdb1, ref addressList);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Get the BD address of Device Present in DB By Address, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// The result comes back only as a raw IntPtr in devList, so reading the entries needs
        /// marshalling code on the caller's side; nRet is used only for error handling.
        /// </summary>
        static public void BtGetAllHeadlessMobileInDB(IntPtr db, ref IntPtr devList)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtGetAllHeadlessMobileInDB(db, ref devList);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Get the BD address of Mobile Present in DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Differs from BtGetAllHeadlessMobileInDB only in the native function called; both return
        /// their data solely through the ref pointer.
        /// </summary>
        static public void BtGetAllHeadlessDeviceInDB(IntPtr db, ref IntPtr devList)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtGetAllHeadlessDeviceInDB(db, ref devList);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Get the BD address and Dev type of Mobile in Present in DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Takes only the handle and no address filter, unlike BtDeleteHeadlessMobileInDB.
        /// </summary>
        static public void BtDeleteAllHeadlessMobileInDB(IntPtr db)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtDeleteAllHeadlessMobileInDB(db);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Delete the All BD address of Mobile in DB, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// device_info is a struct passed by ref, so the native routine works on the caller's own
        /// variable and any change it makes is visible after the call. With Bluetooth off, the
        /// struct is never handed to the native side.
        /// </summary>
        static public void BtFreeHeadlessDeviceInfo(ref bt_adapter_headless_dev_info_s device_info)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtFreeHeadlessDeviceInfo(ref device_info);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to Frees headless dev info structures allocated previously, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
    }
}
