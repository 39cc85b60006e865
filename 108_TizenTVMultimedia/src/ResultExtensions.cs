/*
 * Gates an operation on a privilege using an earlier outcome, so the Cynara query runs only while
 * no decision exists yet.
 */
using System;

namespace Tizen.TV.Multimedia
{
    internal static class ResultExtensions
    {
        internal static void DoAction(this ResultOfPrivilegeCheck lastResult, ref ResultOfPrivilegeCheck newResult, string privilege)
        {
            switch (lastResult)
            {
                case ResultOfPrivilegeCheck.NotDecidedYet:
                    // newResult is written only on this path. If the check itself fails it stays
                    // NotDecidedYet, nothing is thrown, and the next call checks again.
                    newResult = PrivilegeChecker.IsAllowdPrivilege(privilege);
                    if (newResult == ResultOfPrivilegeCheck.Denied)
                    {
                        throw new MethodAccessException(privilege);
                    }
                    break;
                case ResultOfPrivilegeCheck.Allowed:
                    break;
                // A stored denial throws without querying again, with the privilege string as the
                // exception message.
                case ResultOfPrivilegeCheck.Denied:
                    throw new MethodAccessException(privilege);
            }
        }
    }
}
