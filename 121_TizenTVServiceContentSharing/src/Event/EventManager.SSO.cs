/*
 * Watches the SSO login-status config value and, on each change, forwards the new value with the
 * login ID and user icon path to providers registered for the SSO event.
 */
using System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Event 
{
 internal partial class
EventManager : Singleton<EventManager>
{
   private const string
VCONF_SSO_LOGIN_STATUS="db/sso/login_status";

   private const string
EVENT_SSO_LOGIN_STATE_CHANGED="sso_login_state_changed";

   private
void 
InitializeSSO()
   {
     var cfg = FSConfigAdapter.GetInstance();

     // Registers this manager as the listener, so changes to the key arrive through OnChange.
     cfg.RegisterConfigIntChanged
     (
        VCONF_SSO_LOGIN_STATUS, this
     );
   }

   public
void 
OnChange(string key, int changedValue)
   {
      switch(key)
      {
         case VCONF_SSO_LOGIN_STATUS:
            string loginID = string.Empty;
            string userIconPath = string.Empty;

            // Login details are fetched only when the status is 1 and GetLoginInfo returns 0;
            // otherwise, or if the lookup throws, both strings stay empty but the event is still
            // sent.
            if (changedValue == 1)
            {
               try
               {
                  Sso.Sso.LoginInfo loginInfo;
                  if (Sso.Sso.GetLoginInfo(out loginInfo) == 0)
                  {
                     loginID = loginInfo.LoginId;
                     userIconPath = loginInfo.UserIcon;
                  }
               }
               catch (Exception ex)
               {
                  FSLogger.Error("[CoSS] Exception: " + ex.Message);
               }
            }
            FSLogger.Error(string.Format(
              "[CoSS] SSO Login State Chagned - [{0}|{1}|{2}]",
              changedValue, loginID, userIconPath));
            EventManager
              .GetInstance()
              .Notify(
                 EVENT_SSO_LOGIN_STATE_CHANGED
                 ,changedValue
                 ,loginID
                 ,userIconPath
              );
            break;
         default :
           break;
      }
   }
}
}
