using System;
using System.Collections.Generic;

/// <summary>
/// Defines HTTP utility.
/// </summary>
/// <since_tizen> 6 </since_tizen>
/// <feature>http://tizen.org/feature/network.websocket</feature>
public delegate void HttpCallbackEventHandler(Dictionary<string, object> response, Exception e);
