/*
 * Writes library messages to the Tizen debug log under the FIBER tag.
 */
namespace Tizen.TV.Application.Fiber.FiberUtil
{
    internal class FiberLogger
    {
        public static void Log(string msg)
        {
            global::Tizen.Log.Debug(FiberConfigure.LOG_TAG, msg);
        }
    }
}
