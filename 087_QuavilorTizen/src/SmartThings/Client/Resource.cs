/*
 * Read-only snapshot of one remote resource: its URI, representation, data type, OCF error code
 * and plugin callback name, all held as strings. Only this assembly can construct it or assign the
 * values, because the constructor and every setter are internal.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class Resource
    {
        /// <summary>
        /// Every field starts as string.Empty rather than null, so a property read before anything
        /// assigns it returns an empty string.
        /// </summary>
        internal Resource()
        {
            _resUri = string.Empty;
            _rcsRep = string.Empty;
            _rcsDataType = string.Empty;
            _ocfErrorCode = string.Empty;
            _pluginCallbackName = string.Empty;
        }

        ~Resource()
        {
        }

        private string _resUri;
        public string Uri
        {
            get
            {
                return _resUri;
            }
            internal set
            {
                // The setters store the value exactly as given, null included, so the empty-string
                // default lasts only until a first assignment.
                _resUri = value;
            }
        }

        private string _rcsRep;
        public string Representation
        {
            get
            {
                return _rcsRep;
            }
            internal set
            {
                _rcsRep = value;
            }
        }

        private string _rcsDataType;
        public string DataType
        {
            get
            {
                return _rcsDataType;
            }
            internal set
            {
                _rcsDataType = value;
            }
        }

        private string _ocfErrorCode;
        /// <summary>
        /// The error code stays text and is never parsed or checked here, so callers must read its
        /// meaning themselves.
        /// </summary>
        public string OCFErrorCode
        {
            get
            {
                return _ocfErrorCode;
            }
            internal set
            {
                _ocfErrorCode = value;
            }
        }

        private string _pluginCallbackName;
        public string PluginCallbackName
        {
            get
            {
                return _pluginCallbackName;
            }
            internal set
            {
                _pluginCallbackName = value;
            }
        }
    }
}
