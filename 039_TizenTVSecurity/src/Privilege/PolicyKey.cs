/*
 * Bundles a Smack label, a user id and a privilege string into one internal struct.
 */
using System.Runtime.CompilerServices;

namespace Tizen.TV.Security.Privilege
{
    #region Structs
    internal struct PolicyKey
    {
        internal string policy_key_smacklabel;
        internal string policy_key_uid;
        internal string policy_key_privilege;
    }
    #endregion
}
