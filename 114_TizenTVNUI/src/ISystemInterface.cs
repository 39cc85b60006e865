using System;

namespace Tizen.TV.NUI
{
#region [Enum]
    /**
     * @brief Log levels.
     *
     * The log level determines the verbosity of logging process.
     *
     * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
     * @since_tizen 10
     * @privlevel PFIN1-TV-3-STABLE
     * @privilege_status STABLE
     */
    enum LogLevel
    {
        /**
         * VERBOSE is the lowest level of logging. It is used to display
         *         more detailed information during the debugging process.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Verbose = 0,
        /**
         * DEBUG is used to display the different types of irregular behavior.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Debug = 1,
        /**
         * INFORMATION is used to display meaningful information - display
         *             all information about normal system operation.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Information = 2,
        /**
         * WARNING used to call out fringe case behavior, coding errors,
         *          and illegal values. These are usually in areas such as the framework's
         *          DALI exception code, and VXCore and property handlers.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Warning = 3,
        /**
         * ERROR used to log serious errors and exceptions related to the
         *        framework and serious errors coming from the underlying services or
         *        operating system.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Error = 4,
        /**
         * PERFORMANCE used to display Dali performance statistics.
         *
         * @since_tizen 10
         * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
         * @privlevel PFIN1-TV-3-STABLE
         * @remarks @execution This enum is PFIN1 API(from Product Partner) and can only be used to Official.
         * @privilege_status STABLE
         */
        Performance =5
    }
#endregion

#region [implement Interface]
    /** @addtogroup CAPI_TV_TYNM_NUI_ISystemInterface_MODULE
    * @ingroup CAPI_TV_TYNM_NUI_INTERFACE_MODULE
    * @brief Log interface for printing logs. NUI log level is Performance, Error, Warning, Information, Debug, Verbose.
    * @note Severity Classification depends on NUI design guideline and NUI usage guideline.
    * @since_tizen 10
    * @privlevel PFIN1-TV-3-STABLE
    * @privilege_status STABLE
    */
    internal interface ITNLog
    {
        /// <summary>
        /// level is the numeric severity and logLevelString is its display text, passed separately.
        /// The remaining arguments carry the caller's member, file, line, thread and timestamp.
        /// </summary>
        void Print(LogLevel level, string logLevelString, string s, string memberName, string filePath, int lineNumber, int threadId, long time);
    }
}
#endregion
