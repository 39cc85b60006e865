/*
 * Returns the SSO login UID; a lookup that throws yields an empty string instead of an exception.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Sso;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    public sealed class SsoInfo : Singleton<SsoInfo>
    {
        public string SsoLoginUidInfo()
        {
            string loginUid = "";
            try{
                loginUid = Sso.Sso.GetLoginUid();
            }catch(InvalidOperationException e){
                FSLogger.DebugC("MESSAGE :%s1", e.Message);
                loginUid = "";
            }catch(Exception e){
                FSLogger.Exception(e);
                loginUid = "";
            }

            FSLogger.DebugC("loginUid : %s1", loginUid);

            return loginUid;
        }
    }
}
