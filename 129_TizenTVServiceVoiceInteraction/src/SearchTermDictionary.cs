/*
 * Gives the string name of each search term field from a table built once in a static instance;
 * for example, SEARCH_TERM_RELEASE_DATE_FROM maps to from.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class SearchTermDictionary
    {
        private static SearchTermDictionary instance = new SearchTermDictionary();
        private readonly Dictionary<VoiceSearchTermField, string> fieldDictionary;
        private SearchTermDictionary()
        {
            fieldDictionary = new Dictionary<VoiceSearchTermField, string>
            {
                { VoiceSearchTermField.SEARCH_TERM_UTTERANCE, "utterance" },
                { VoiceSearchTermField.SEARCH_TERM_TITLE, "title" },
                { VoiceSearchTermField.SEARCH_TERM_GENRE, "genre" },
                { VoiceSearchTermField.SEARCH_TERM_CAST, "cast" },
                { VoiceSearchTermField.SEARCH_TERM_CONTENT_TYPE, "content_type" },
                { VoiceSearchTermField.SEARCH_TERM_RELEASE_DATE_FROM, "from" },
                { VoiceSearchTermField.SEARCH_TERM_RELEASE_DATE_TO, "to" },
                { VoiceSearchTermField.SEARCH_TERM_RAW, "raw" },
            };
        }
        /// <summary>
        /// A field absent from the table leaves ss at null rather than the empty string set in the
        /// catch block, so callers can receive null.
        /// </summary>
        internal static string GetFieldString(VoiceSearchTermField field)
        {
            string ss;
            try
            {
                instance.fieldDictionary.TryGetValue(field, out ss);
            }
            catch (Exception)
            {
                ss = string.Empty;
            }

            return ss;
        }
    }
}
