/*
 * Chooses a culture for voice features from the TV menu language. The private constructor makes
 * sure the voice control client is initialized, then caches its supported languages once.
 * CurrentCultureInfo truncates the menu language and keeps it if the list contains it. Otherwise
 * it maps the language to a fallback before building a CultureInfo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.Uix.VoiceControl;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public sealed class VoiceLocale : Tizen.TV.Service.CoBA.Common.Singleton<VoiceLocale>
    {
        /// <summary>
        /// Filled once in the constructor and only read afterwards.
        /// </summary>
        private List<string> SupportedLanguageList = new List<string>();

        private VoiceLocale()
        {
            // Initialize is called only when the client is neither Initialized nor Ready, so a
            // client that is already started is left alone.
            if (VoiceControlClient.State != State.Initialized && VoiceControlClient.State != State.Ready)
            {
                Logger.Debug("Voice Service isn't intialized. Try to init.");

                // GetSupportedLanguage
                // When this api is called before dependent service is loaded,
                // it can generate problem.
                // So initialize dependent service first.
                VoiceControlClient.Initialize();
            }

            foreach (string elem in VoiceControlClient.GetSupportedLanguages())
            {
                Logger.Debug("Voice Service Supported Language: " + elem);
                SupportedLanguageList.Add(elem);
            }
            Logger.Debug(string.Format("Voice Service Supported Language Count: {0}", SupportedLanguageList.Count));
        }

        public CultureInfo CurrentCultureInfo()
        {
            string menuLanguage = "";

            Wrapper.Config.ConfigAdapter.GetInstance().GetConfigStr(Wrapper.Config.ConfigAdapter.EStrKey.MenuLanguage, out menuLanguage);
            Logger.Debug("Current Menu Lagnuage: " + menuLanguage);

            // Only the first five characters are kept, so a value such as en_US.UTF-8 becomes
            // en_US before the lookup.
            if (menuLanguage.Length > 5)
                menuLanguage = menuLanguage.Substring(0, 5);

            // List.Contains uses exact, case-sensitive string comparison against the client's
            // reported names.
            if (SupportedLanguageList.Contains(menuLanguage))
            {
                Logger.Debug(string.Format("{0} is supported in Voice Service.", menuLanguage));
            }
            else
            {
                Logger.Debug(menuLanguage + " is NOT supported in Voice Service.");

                // if not supported language, change language
                if (menuLanguage == "es_MX")
                {
                    // es_MX --> es_ES
                    menuLanguage = "es_ES";
                }
                else if (menuLanguage == "pt_PT")
                {
                    // pt_PT --> pt_BR
                    menuLanguage = "pt_BR";
                }
                else if (menuLanguage == "fr_CA")
                {
                    // fr_CA --> fr_FR
                    menuLanguage = "fr_FR";
                }
                else
                {
                    // (empty)
                    // or en_IN
                    // or other unsupported language
                    // ? --> en_US
                    menuLanguage = "en_US";
                }

                Logger.Debug("Voice Language is changing to " + menuLanguage + ".");
            }

            // Underscores become hyphens for the CultureInfo name, so en_US yields en-US; fallback
            // languages are used without checking the supported list again.
            return new CultureInfo(menuLanguage.Replace('_', '-'));
        }
    }
}
