using System;

namespace Tizen.TV.Broadcast.ItvsHybridInfo
{
/**
 * @brief Presents program information.
 * Privilege(http://tizen.org/privilege/internal/default/platform)
 * @since_tizen 4.0
 */
public class HCProgramAPI
{
    /// <summary>
    /// Shared by every call on this object; it holds no state of its own, so one instance per
    /// object is enough.
    /// </summary>
    ItvsHybridInfoConnection connection = new ItvsHybridInfoConnection();

    private class HCProgram : IHCProgram
    {
        /// <summary>
        /// Separate from the outer connection so the finalizer can release the handle even when the
        /// API object is gone.
        /// </summary>
        ItvsHybridInfoConnection connection = new ItvsHybridInfoConnection();
        IntPtr m_hcProgram = IntPtr.Zero;

        internal HCProgram(IntPtr ptr)
        {
            Interop.Logger.Debug("HCProgram");
            m_hcProgram = ptr;
        }

        /// <summary>
        /// Releases the native program handle once the wrapper is collected; the handle is passed
        /// through even when it is zero.
        /// </summary>
        ~HCProgram()
        {
            connection.ProgramDispose(m_hcProgram);
        }

        /**
         * @brief  Method to get title
         * @since_tizen 4.0
         */
        public string Title()
        {
            return connection.ProgramTitle(m_hcProgram);
        }

        /**
         * @brief  Method to get thumbnail URL
         * @since_tizen 4.0
         */
        public string ThumbnailUrl(int imageType)
        {
            return connection.ProgramThumbnailUrl(m_hcProgram, imageType);
        }

        /**
         * @brief  Method to get StartTime
         * @since_tizen 4.0
         */
        public ulong StartTime()
        {
            return connection.ProgramStartTime(m_hcProgram);
        }

        /**
         * @brief  Method to get Duration
         * @since_tizen 4.0
         */
        public long Duration()
        {
            return connection.ProgramDuration(m_hcProgram);
        }
    }

    /**
     * @brief  Constructor
     * Privilege(http://tizen.org/privilege/internal/default/platform)
     * @since_tizen 4.0
     */
    public HCProgramAPI()
    {
        Privilege privilege = new Privilege();
        // Throws before the object is usable when the platform privilege is refused, so no
        // instance exists without a passed check.
        privilege.Check();
    }

    /**
     * @brief Presents program information.
     * Privilege(http://tizen.org/privilege/internal/default/platform)
     * @since_tizen 4.0
     */
    public (bool result, IHCProgram program) GetPresentProgram(UInt64 serviceID)
    {
        // Item1 is true only when the native call returned 1; Item2 is the native handle, which
        // may still be zero.
        var returnValue = connection.GetPresentProgram(serviceID);
        // A wrapper is built even on failure, so callers must test result before reading the
        // program.
        HCProgram program = new HCProgram(returnValue.Item2);

        return (returnValue.Item1, (program as IHCProgram));
    }
}
}
