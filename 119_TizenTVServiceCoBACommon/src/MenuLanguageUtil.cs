/*
 * Caches the menu language string, seeding it from the config adapter at construction and letting
 * callers refresh it from a vconf key. Reads go through a 5-second try-lock and reload from config
 * when the cached value is empty.
 */
using System;
using System.Threading;
using Tizen.TV.System;

namespace Tizen.TV.Service.CoBA.Common {
    public sealed class MenuLanguageUtil : Singleton<MenuLanguageUtil> {
        private string menuLanguage = "";
        private object autolock = new object();

        private MenuLanguageUtil() {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MenuLanguage, out menuLanguage);
            FSLogger.Error("Menu Language : {0}", menuLanguage);
        }

        ~MenuLanguageUtil() {
        }

        /// <summary>
        /// Overwrites the cache from vconf; a later MenuLanguage call returns this value unless it
        /// is empty, in which case config is read again.
        /// </summary>
        public void UpdateMenuLanguage() {
            menuLanguage = Vconf.GetString("db/menu_widget/language");
            FSLogger.Debug(menuLanguage);
        }

        public string MenuLanguage() {
            bool Locked = false;
            string retVal = null;
            Action action;

            try {
                action = () => {
                    if (string.IsNullOrEmpty(menuLanguage)) {
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MenuLanguage, out menuLanguage);
                        FSLogger.Error("Menu Language : {0}", menuLanguage);
                    }
                    retVal = menuLanguage;
                };

                // Locked becomes true only if the lock is obtained within 5 seconds. On timeout
                // the cached value is returned as is, without the empty-check reload, and finally
                // releases the lock only when it was taken.
                Monitor.TryEnter(autolock, TimeSpan.FromMilliseconds(5000), ref Locked);
                if (Locked) {
                    action();
                } else {
                    FSLogger.Error("Cannot TryEnter!!! Use Previous Value");
                    retVal = menuLanguage;
                }
            } finally {
                if (Locked) Monitor.Exit(autolock);
            }

            return retVal;
        }
    }
}
