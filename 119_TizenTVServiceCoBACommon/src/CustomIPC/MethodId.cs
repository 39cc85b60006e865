namespace Tizen.TV.Service.CoBA.Common.CustomIPC
{
    /// <summary>
    /// An enumeration of methodIds
    /// </summary>
    internal enum MethodId 
    {
        /// <summary>
        /// Each parcel starts with one of these ints, so proxy and stub must agree on every value.
        /// </summary>
        Result = 0,                                     //Used internally
        /// <summary>
        /// Callback parcels arrive on the callback port, while Result parcels answer SendSync.
        /// </summary>
        Callback = 1,                                   //Used internally
        RegisterListener = 2,                           //Reserved method which is for listener
        UnregisterListener = 3,                         //Reserved method which is for listener
        SendSync = 4,                                   //Method which is for calling function synchronously
        SendAsync = 5,                                  //Method which is for calling function asynchronously
        SendAsyncByThread = 6,                          //Method which is for calling function asynchronously using thread
    }
}
