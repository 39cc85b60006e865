/*
 * Reads one field of a search-term Bundle as a string, after a privilege check and a null check.
 * The field is mapped to its Bundle key by SearchTermDictionary, and whatever TryGetItem puts in
 * its out parameter is returned.
 */
using Tizen.Applications;
using Log = Tizen.Log;
using System;
using Tizen.TV.Security;

namespace Tizen.TV.Service.VoiceInteraction
{
    [Tizen.TV.Core.Since5]
    public class VoiceInteractionSearchTerm
    {
        [Tizen.TV.Core.Since5]
        public static string GetStringDataFromSearchTerm(Bundle st, VoiceSearchTermField field)
        {
            PrivilegeChecker.CheckVoiceInteractionPrivilege();
            string data = string.Empty;
            if (st == null)
            {
                throw new ArgumentNullException("Bundle is null or invalid");
            }

            st.TryGetItem(SearchTermDictionary.GetFieldString(field), out data);
            return data;
        }
    }
}
