/*
 * Passes allocation and lookup to the base factory and narrows the instance it returns to
 * BPIBase2.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA2.BPI
{
    public class BPIFactory2 : BPIFactory
    {
        public static new BPIBase2 AllocInstance(string bpiBaseDllName = null, string packageName = null)
        {
            var baseObj = BPIFactory.AllocInstance(bpiBaseDllName, packageName);
            // The as cast gives null instead of throwing when the allocated instance is not a
            // BPIBase2.
            return baseObj as BPIBase2;
        }

        public static new BPIBase2 GetInstance()
        {
            var baseObj = BPIFactory.GetInstance();
            return baseObj as BPIBase2;
        }
    }
}
