/*
 * Holds the event-argument classes that carry native network results to subscribers, plus two
 * helpers used by the static API wrappers. Each event-argument class only stores the integers
 * given to its internal constructor, and for some a raw pointer or a TcpSynUserData, and exposes
 * them read-only. CallTracker writes an entry log line when built and an exit line when finalized.
 * PriviledgeChecker does all its work in its constructor: it checks a platform privilege and then
 * a get or set network privilege, and throws MethodAccessException when either is refused.
 */
using System;
using Tizen.TV.Security.Privilege;
using static Tizen.Log;
using System.IO;

namespace Tizen.TV.Network.TVConnection
{
    /// <summary>
    /// Plain public fields, handed to subscribers through TcpSynStateChangedEventArgs.UserData.
    /// </summary>
    public class TcpSynUserData
    {
        public string target;
        public int timeout;
        public int port;

        /// <summary>
        /// With no access modifier this constructor is private, so code outside this class cannot
        /// create an instance with new. The target default is the four-letter text "null", not a
        /// null reference, so a null check will not spot an unset target.
        /// </summary>
        TcpSynUserData()
        {
            target = "null";
            timeout = 0;
            port = 0;
        }
    }

    public class ClientRegistrationStateChangedEventArgs : EventArgs
    {
        private int _result;
        /// <summary>
        /// Native pointer stored and returned unchanged; this class neither reads nor frees it.
        /// </summary>
        private IntPtr _eventData;

        internal ClientRegistrationStateChangedEventArgs(int result, IntPtr eventData)
        {
            _result = result;
            _eventData = eventData;
        }
        public int Result => _result;
        public IntPtr EventData => _eventData;
    }

    public class DNSLookupStateChangedEventArgs : EventArgs
    {
        private int _result;
        private int _error;
        /// <summary>
        /// Parameters arrive as (error, result), the reverse of the field order, so callers must
        /// pass the error code first.
        /// </summary>
        internal DNSLookupStateChangedEventArgs(int error, int result)
        {
            _result = result;
            _error = error;
        }
        public int Result => _result;
        public int Error => _error;
    }

    public class IsOnlineAsyncStateChangedEventArgs : EventArgs
    {
        private int _result;
        internal IsOnlineAsyncStateChangedEventArgs(int result)
        {
            _result = result;
        }

        public int Result => _result;
    }

    public class IsOnlineIPV6AsyncStateChangedEventArgs : EventArgs
    {
        private int _result;
        internal IsOnlineIPV6AsyncStateChangedEventArgs(int result)
        {
            _result = result;
        }

        public int Result => _result;
    }

    public class TcpSynStateChangedEventArgs : EventArgs
    {
        private int _result;
        private TcpSynUserData _userData;
        internal TcpSynStateChangedEventArgs(int result, TcpSynUserData userData)
        {
            _result = result;
            _userData = userData;
        }
        public int Result => _result;
        public TcpSynUserData UserData => _userData;
    }
    public class WifiIsOnlineAsyncStateChangedEventArgs : EventArgs
    {
        private int _result;

        internal WifiIsOnlineAsyncStateChangedEventArgs(int result)
        {
            _result = result;
        }

        public int Result => _result;
    }
    public class WifiIsOnlineIPV6AsyncStateChangedEventArgs : EventArgs
    {
        private int _result;

        internal WifiIsOnlineIPV6AsyncStateChangedEventArgs(int result)
        {
            _result = result;
        }

        public int Result => _result;
    }
    public class WifiScanFinishedStateChangedEventArgs : EventArgs
    {
        private int _error;
        internal WifiScanFinishedStateChangedEventArgs(int error)
        {
            _error = error;
        }

        public int Error => _error;
    }

    public class WifiAPGatewayAsyncStateChangedEventArgs : EventArgs
    {
        private int _error;
        internal WifiAPGatewayAsyncStateChangedEventArgs(int error)
        {
            _error = error;
        }

        public int Error => _error;
    }

    public class WifiAPGateway6AsyncStateChangedEventArgs : EventArgs
    {
        private int _error;
        internal WifiAPGateway6AsyncStateChangedEventArgs(int error)
        {
            _error = error;
        }

        public int Error => _error;
    }

    public class WifiSingleChannelScanStateChangedEventArgs : EventArgs
    {
        private int _error;
        internal WifiSingleChannelScanStateChangedEventArgs(int error)
        {
            _error = error;
        }

        public int Error => _error;
    }

    public class ConnProfileCheckGatewayStateChangedEventArgs : EventArgs
    {
        private int _result;
        private IntPtr _eventData;

        internal ConnProfileCheckGatewayStateChangedEventArgs(int result, IntPtr eventData)
        {
            _result = result;
            _eventData = eventData;
        }
        public int Result => _result;
        public IntPtr EventData => _eventData;
    }

    public class ConnProfileCheckGateway6StateChangedEventArgs : EventArgs
    {
        private int _result;
        private IntPtr _eventData;

        internal ConnProfileCheckGateway6StateChangedEventArgs(int result, IntPtr eventData)
        {
            _result = result;
            _eventData = eventData;
        }
        public int Result => _result;
        public IntPtr EventData => _eventData;
    }


    /// <summary>
    /// Logs "Entered" plus the name at construction and "Left" plus the name in its finalizer. The
    /// finalizer runs when the garbage collector reclaims the object, so the "Left" line can appear
    /// well after the tracked method returns, and in a different order from the calls.
    /// </summary>
    internal class CallTracker
    {
        private string FuncName;
        public CallTracker(string function)
        {
            FuncName = function;
            Info("Tizen.TV.Network.TVConnection", "Entered " + FuncName );
        }

        ~CallTracker()
        {
            Info("Tizen.TV.Network.TVConnection", "Left " + FuncName );
        }
    }

    /// <summary>
    /// The instance keeps no state and is built only to run the checks. Passing true demands the
    /// network.set privilege, false the network.get privilege.
    /// </summary>
    internal class PriviledgeChecker
    {
        /// <summary>
        /// The only CynaraCheck result treated as a grant; any other value counts as a refusal.
        /// </summary>
        private const int CynaraAllowed = 2;

        public PriviledgeChecker( bool type)
        {
            string smack;
            string app_id = "";
            string user_id;
            // A nonzero result is only logged; the label read and the checks below still run.
            if ( Cynara.CynaraInitialize(false) != 0)
            {
                Info("Tizen.TV.Network.TVConnection", "error : Failed to initialize cynara structure" );
            }

            // The process's security label is read from procfs and passed to each check as the
            // client; app_id stays empty.
            try { smack = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smack = ""; } // a host without a security module has no label: the check runs unlabelled
            user_id = Cynara.GetUid();

            Info("Tizen.TV.Network.TVConnection", "Cynara initialized" );

            try
            {
                // The platform privilege is checked first, so a caller without it fails with that
                // privilege name as the exception message even if it holds the network one.
                if (Cynara.CynaraCheck(smack, app_id, user_id, "http://tizen.org/privilege/internal/default/platform") != CynaraAllowed)
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                string api;
                if (type == true)
                api = "http://tizen.org/privilege/network.set";
                else
                api = "http://tizen.org/privilege/network.get";
                if (Cynara.CynaraCheck(smack, app_id, user_id, api) != CynaraAllowed)
                {
                    Info("Tizen.TV.Network.TVConnection", "Throwing exception" );
                    throw new MethodAccessException(api);
                }
                Cynara.CynaraFinish();
            }
            catch (ObjectDisposedException e)
            {
                // The ObjectDisposedException is kept as InnerException, so it surfaces as the
                // same exception type used for refusals.
                Info("Tizen.TV.Network.TVConnection", " error case : "+ e.ToString() );
                throw new MethodAccessException(e.Message, e);
            }
        }
    }
}
