/*
 * Wraps the native home data control service in a lazily created singleton that reads and writes
 * disclaimer-item agreements and reports service availability. Creating the instance first
 * requires the platform privilege and then calls the native get-instance entry. Every later method
 * forwards straight to a native call. Destroy calls the native destroy but leaves the cached
 * instance in place.
 */
using System;
using Tizen.TV.HomeDataControl.API;




namespace Tizen.TV.Device.Terms
{
    public class Terms
    {
        private static Terms instanceTerms = null;
        private static object lookerTerms = new object();

        [Obsolete("This property is obsolete. Use method GetInstance() instead.")]
        public static Terms instance = null;

        [Obsolete("This property is obsolete. this attribute no need to access by outside.")]
        public static object looker = new object();

        private Terms()
        {
            // Throwing here leaves instanceTerms null, so a later GetInstance call tries
            // construction again.
            if (!PrivilegeChecker.IsAllowed("http://tizen.org/privilege/internal/default/platform"))
            {
                throw new UnauthorizedAccessException("Permission denied: http://tizen.org/privilege/internal/default/platform");
            }

            HomeDataControlCTypeAPI.CSharpGetInstance();
        }

        public static Terms GetInstance()
        {
            // The outer test skips the lock once the instance exists. The inner test stops two
            // threads that both passed the outer test from each constructing an instance.
            if (instanceTerms == null)
            {
                lock (lookerTerms)
                {
                    if (instanceTerms == null)
                    {
                        instanceTerms = new Terms();
                    }
                }
            }

            return instanceTerms;
        }

        public void Destroy()
        {
            HomeDataControlCTypeAPI.CSharpDestroy();
        }

        public int GetDisclaimerItemAgreement(string strItemId, ref int isagreed)
        {
            return HomeDataControlCTypeAPI.CSharpGetDisclaimerItemAgreement(strItemId, ref isagreed);
        }

        public int SetDisclaimerItemAgreement(string strItemId, int isagreed, string modelName)
        {
            return HomeDataControlCTypeAPI.CSharpSetDisclaimerItemAgreement(strItemId, isagreed, modelName);
        }

        public bool IsServiceAvailable()
        {
            return HomeDataControlCTypeAPI.CSharpIsServiceAvailable();
        }
    }
}
