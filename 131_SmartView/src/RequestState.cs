using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SmartView;

/// <summary>
/// http class containing web request related data and functions
/// </summary>
public class RequestState
{
    /// <summary>
    /// One checker instance is shared by every RequestState; the constructor runs it before
    /// touching any field.
    /// </summary>
    private static PrivilegeUtil privTest = new PrivilegeUtil();
    // Size of receive buffer.  
    const int BufferSize = 1024;
    // Receive buffer.  
    public StringBuilder RequestData;
    public byte[] BufferRead;

    // Web request data  
    public WebRequest Request;

    // httpCallback data reception event
    public HttpCallbackEventHandler httpCallback;

    // Response Stream of the connection  
    public System.IO.Stream ResponseStream;

    // Create Decoder for appropriate enconding type.  
    public Decoder StreamDecode = Encoding.UTF8.GetDecoder();

    // udpclient 
    public UdpClient cl;

    /// <summary>
    /// Reads the request state and calls function pointer
    /// </summary>
    /// <param name="callback">request callback event</param>
    public RequestState(HttpCallbackEventHandler callback)
    {
        try
        {
            privTest.PrivilegeChecker();
            // Each read from the response stream fills at most 1024 bytes of this buffer.
            this.BufferRead = new byte[BufferSize];
            this.RequestData = new StringBuilder(String.Empty);
            this.Request = null;
            this.httpCallback = callback;
            this.ResponseStream = null;
        }
        catch (MethodAccessException e)
        {
            // A failed privilege check propagates, so no RequestState is created without
            // privilege.
            throw e;
        }
    }
}
