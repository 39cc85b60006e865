/*
 * Picks a CultureInfo for voice control from the TV menu language. The private constructor makes
 * sure VoiceControlClient is initialized and caches its supported languages once.
 * CurrentCultureInfo trims the menu language to five characters and swaps an unsupported code for
 * a fallback. It then converts the result into a culture name. Ext adds a helper that returns a
 * weak reference's target or null.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Tizen.Uix.VoiceControl;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class VoiceLocale : Singleton<VoiceLocale>
    {
        List<string> SupportedLanguageList = new List<string>();
        private VoiceLocale()
        {
            // Initialize is called only when the client is in neither the Initialized nor the
            // Ready state.
            if (VoiceControlClient.State != State.Initialized &&
                VoiceControlClient.State != State.Ready)
            {
                FSLogger.DebugC("Voice Service isn't intialized. Try to init.");
                VoiceControlClient.Initialize();
            }

            foreach (string lang in VoiceControlClient.GetSupportedLanguages())
            {
                FSLogger.DebugC("Voice Service Supported Language: %s1", lang);
                SupportedLanguageList.Add(lang);
            }
            FSLogger.DebugC("Voice Service Supported Language Count: %d1", SupportedLanguageList.Count);
        }

        public CultureInfo CurrentCultureInfo()
        {
            string menuLanguage = MenuLanguageUtil.GetInstance().MenuLanguage();
            FSLogger.DebugC("Current Menu Lagnuage: %s1", menuLanguage);

            // Keeps the leading five-character code; for example, "ko_KR.UTF-8" becomes "ko_KR".
            if (menuLanguage.Length > 5)
            {
                menuLanguage = menuLanguage.Substring(0, 5);
            }
            if (SupportedLanguageList.Contains(menuLanguage) == false)
            {
                FSLogger.DebugC("%s1 is NOT supported in Voice Service.", menuLanguage);

                // Fallbacks are not checked against the supported list, and any other unsupported
                // code becomes en_US.
                if (menuLanguage == "es_MX")
                {
                    menuLanguage = "es_ES";
                }
                else if (menuLanguage == "pt_PT")
                {
                    menuLanguage = "pt_BR";
                }
                else if (menuLanguage == "fr_CA")
                {
                    menuLanguage = "fr_FR";
                }
                else
                {
                    menuLanguage = "en_US";
                }

                FSLogger.DebugC("Voice Language is changing to %s1.", menuLanguage);
            }
            else
            {
                FSLogger.DebugC("%s1 is supported in Voice Service.", menuLanguage);
            }

            // CultureInfo names use hyphens, so "es_ES" becomes "es-ES".
            return new CultureInfo(menuLanguage.Replace('_', '-'));
        }
    }

    static class Ext
    {
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            T target = null;

            // Yields null when the target has already been collected.
            return reference.TryGetTarget(out target) ? target : default(T);
        }
    }
}
