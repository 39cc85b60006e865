/*
 * Start bumps count and posts a default-priority event that copies count into maincount. IsFinish
 * becomes true once the latest posted event has run.
 */
using System;
namespace Tizen.TV.Service.CoBA.Common
{
    public class FSEntryMain
    {
        int count = 0;
        int maincount = 0;

        public void Start(){
            FSPrivilegeUtil.PrivilegeChecker();
            ++count;
            FSEventManager.Send<FSEventManager.Object>((o) => {
                maincount = count;
            },
            null);
        }

        public bool IsFinish(){
            FSPrivilegeUtil.PrivilegeChecker();
            return count == maincount;
        }
    }
}
