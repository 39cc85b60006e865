using System;

namespace SmartView
{
    /// <summary>
    /// A predefine type to handle error.
    /// </summary>
    /// <param name="er">The Error receved as argument</param>
	/// <since_tizen> 6 </since_tizen>
	/// <feature>http://tizen.org/feature/network.wifi</feature>
    public delegate void OnErrorHandler(Error er);

    /// <summary>
    /// Delegate OnResultHandler invoked in all API call to return result.
    /// </summary>
    /// <typeparam name="T">The type of object obtained from API result.</typeparam>
    /// <param name="result">The Object recieved from API result.</param>
    /// <param name="er">The Error receved as argument</param>
    /// <feature>http://tizen.org/feature/network.wifi</feature>
    /// /// <since_tizen> 6 </since_tizen>
	/// <feature>http://tizen.org/feature/network.wifi</feature>
    public delegate void OnResultHandler<in T>(T result, Error er);
}
