/*
 * Names the calling thread through the TV ThreadUtil after the privilege check, logging the error
 * instead of throwing if naming fails.
 */
using System;

namespace Tizen.TV.Service.CoBA.Common
{
    public class FSThread
    {
        public static void SetName(string name)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            try
            {
                Tizen.TV.Application.ThreadUtil.SetName(name);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("failed to SetName %s1 : %s2", name, e.Message);
            }
        }
    }
}
