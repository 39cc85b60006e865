/*
 * Lets a caller register one parameterless callback that the native library invokes when the
 * received program changes, and remove it again. The callback and its native delegate are static,
 * so at most one subscription exists per process across all instances. The constructor only runs
 * the platform privilege check.
 */
using System;

namespace Tizen.TV.Broadcast.ItvsHybridInfo
{
/**
 * @brief Handles ReceivedProgram changed.
 * @since_tizen 4.0
 */
public class HCProgramSubscriber
{
    private static HCProgramCallbackMethod Callback;
    /// <summary>
    /// Held in a static field so the delegate handed to native code is not garbage collected while
    /// still subscribed.
    /// </summary>
    private static ItvsHybridInfoConnection.CallbackFunction nativeCallback;

    ItvsHybridInfoConnection connection = new ItvsHybridInfoConnection();

    /**
     * @brief Constructor
     * Privilege(http://tizen.org/privilege/internal/default/platform)
     * @since_tizen 4.0
     */
    public HCProgramSubscriber()
    {
        Privilege privilege = new Privilege();
        privilege.Check();
    }

    public delegate void HCProgramCallbackMethod();

    /**
     * @brief Subscribe
     * Privilege(http://tizen.org/privilege/internal/default/platform)
     * @since_tizen 4.0
     */
    public bool Subscribe(HCProgramCallbackMethod cb)
    {
        // A second Subscribe, from any instance, is refused until Unsubscribe clears the shared
        // callback.
        if (Callback != null)
        {
            Interop.Logger.Error("Subscriber callback exist!");
            return false;
        }

        Callback = cb;
        nativeCallback = new ItvsHybridInfoConnection.CallbackFunction(CSCallbackFunction);
        connection.Subscribe(nativeCallback);

        return true;
    }

    /**
     * @brief Unsubscribe
     * Privilege(http://tizen.org/privilege/internal/default/platform)
     * @since_tizen 4.0
     */
    public bool Unsubscribe()
    {
        if (Callback == null)
        {
            Interop.Logger.Error("Subscriber callback not exist!");
            return false;
        }

        // Native unsubscription comes before the fields are cleared, so the delegate stays
        // reachable until native code is told to stop using it.
        connection.Unsubscribe();

        Callback = null;
        nativeCallback = null;

        return true;
    }
    private static void CSCallbackFunction()
    {
        Callback();
    }
}
}
