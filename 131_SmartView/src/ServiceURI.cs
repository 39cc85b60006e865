/*
 * Holds one lazily created, shared ServiceURI instance whose Uri property stores a service address
 * that callers set and read.
 */
using System;

namespace SmartView {
    /* This is Singleton class to hold the service URI */
    internal sealed class ServiceURI {
        private static readonly object _lock = new object();
        /// <summary>
        /// Stays null until some caller assigns Uri, so readers may get null.
        /// </summary>
        private Uri _uri = null;
        private static ServiceURI inst = null;

        private ServiceURI() {
        }

        public static ServiceURI Instance {
            get {
                // The lock stops two racing threads from each creating an instance.
                lock (_lock) {
                    if (inst == null) {
                        inst = new ServiceURI();
                    }

                    return inst;
                }
            }
        }

        public Uri Uri {
            get {
                return _uri;
            }
            set {
                _uri = value;
            }
        }
    }
}
