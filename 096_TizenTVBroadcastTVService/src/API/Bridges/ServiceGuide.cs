using System;

using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    ///<summary>
    /// Provides the ability to use ServiceGuide service.
    ///</summary>
    internal class ServiceGuide : TVSDisposable, IServiceGuide
    {
        /// <summary>
        /// An enum value for remote call to ProgramData service module.
        /// @hideinitializer
        /// </summary>
        internal enum FunctionCode
        {
            /// <summary>
            /// Each member's numeric value is sent to the service as the function code, so members
            /// must not be reordered, removed or inserted anywhere but at the end.
            /// </summary>
            GetSplitProgramList,                        // 0
            GetProgramList,                             // 1
            GetProgramList2,                            // 2
            GetProgram,                                 // 3
            GetProgram4,                                // 4
            GetProgram5,                                // 5
            GetPresentProgram,                          // 6
            GetGenreList,                               // 7
            SwapPrograms,                               // 8
            CheckProgramExists,                         // 9
            GetBarkerChannel,                           // 10
            GetSimulcastInfo,                           // 11
            GetProgramListByGenre,                      // 12
            CheckServiceInGroup,                        // 13
            SetEPGDynamicUpdateEventFocusRange,         // 14
            GetProgramList4,                            // 15
            SaveProgramData,                            // 16
            AddProgramData,                             // 17
            GetgenreForCurrentService,                  // 18
            GetServicesInGroups,                        // 19
        };

        private TVServiceAPIConnection tvsConnection = null;

        private string interfaceName = "com.quavilor.IServiceGuide";

        /// <summary>
        /// Constructor of ServiceGuide
        /// </summary>
        /// <param name="pTVSConnection">The connection of TVServiceAPIBridge</param>
        internal ServiceGuide(TVServiceAPIConnection pTVSConnection)
        {
            tvsConnection = pTVSConnection;

            // Blocks until the service interface exists, so every call made through this instance
            // finds it ready.
            tvsConnection.WaitForCreateInterface(interfaceName);

            Logger.Debug("ServiceGuide -> interface ready");
        }

        /// <summary>
        /// Gets a ProgramData of present ProgramData object.
        /// </summary>
        /// <param name="serviceId">A service identifier for program to get.</param>
        /// <param name="program">A program data to be fetched.</param>
        /// <returns>
        ///  - Zero or Positive: Success: The number of found programs.\n
        ///  - Negative: A Failure.\n
        /// </returns>
        unsafe public int GetPresentProgram(ulong serviceId, ProgramData program)
        {
            // Starts at -1 so a call that fails before the service writes a result still reports
            // failure.
            int rtn = -1;

            MarshalHelperProxy mhpInstance = new MarshalHelperProxy();

            // The push order (result out, service id in, program out) forms the call layout and
            // must stay in this order. The pointer refers to a local, so Run must finish before
            // this method returns.
            mhpInstance.PushOut(new ValueWrapper((void*)&rtn, rtn.GetType()));
            mhpInstance.PushIn(serviceId);
            mhpInstance.PushOut(program);

            // The function is identified both by its enum name and by its numeric code, so the two
            // must name the same member.
            bool success = mhpInstance.Run(tvsConnection, interfaceName, 
                        FunctionCode.GetPresentProgram.ToString(), (int)FunctionCode.GetPresentProgram, false);

            if (false == success )
            {
                Logger.Error(String.Format("Fail: Run(serviceId={0}) rtn={1}",serviceId, rtn));
                // Any value written before the failure is discarded, so callers always see a
                // negative result here.
                rtn = -1;
            }

            // Released only after Run has finished with the pushed values and before the result is
            // returned.
            mhpInstance.Destroy();

            Logger.Info(String.Format("Run(serviceId={0}) returned: rtn={1}",serviceId, rtn));

            return rtn;
        }
    }
}
