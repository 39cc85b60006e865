using System;
using System.Collections.Generic;

namespace SmartView
{
    /// <summary>
    /// This defines SmartView service errors.
    /// </summary>
    public class Error
    {
        private const string LogTag = "smartviewsdk-api";
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Initializes a new instance of the Error class.
        /// </summary>
        /// <param name="code"> The code of the error</param>
        /// <param name="name"> The name of the error</param>
        /// <param name="message"> The message of the error</param>
        private Error(long code, string name, string message)
        {
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                this.Code = code;
                this.Name = name;
                this.Message = message;
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }
        }

        /// <summary>
        /// Creates an Error instance of the SmartView service.
        /// </summary>
        /// <param name="message"> The message of the error</param>
        /// <returns> An Error instance of the SmartView service. </returns>
        public static Error Create(string message)
        {
            // Routes through the null-checked overload, so a null message throws
            // NullReferenceException here.
            return Create(-1, "error", message);
        }

        /// <summary>
        /// Creates an Error instance of the SmartView service.
        /// </summary>
        /// <param name="e"> The Exception </param>
        /// <returns> An Error instance of the SmartView service. </returns>
        public static Error Create(Exception e)
        {
            if (e == null)
            {
                throw new NullReferenceException();
            }
            // The Exception overload always uses code -1 and the name "error".
            return new Error(-1, "error", e.Message);
        }

        /// <summary>
        /// Creates an Error instance of the SmartView service.
        /// </summary>
        /// <param name="code"> The code of the error</param>
        /// <param name="data"> The error value</param>
        /// <returns> An Error instance of the SmartView service. </returns>
        public static Error Create(long code, Dictionary<string, object> data)
        {
            if (data == null)
            {
                throw new NullReferenceException();
            }
            Object name = null;
            // A missing or null "name" falls back to "error", but "message" is required and its
            // absence throws KeyNotFoundException.
            data.TryGetValue("name", out name);
            if (name == null)
            {
                name = "error";
            }
            string m = data["message"].ToString();
            return new Error(code, name.ToString(), m);
        }

        /// <summary>
        /// Creates an Error instance of the SmartView service.
        /// </summary>
        /// <param name="code"> The code of the error</param>
        /// <param name="name"> The name of the error</param>
        /// <param name="message"> The message of the error</param>
        /// <returns> An Error instance of the SmartView service. </returns>
        public static Error Create(long code, string name, string message)
        {
            // Null name or message is rejected here; the private constructor itself does not
            // check.
            if (name == null || message == null)
            {
                throw new NullReferenceException();
            }
            return new Error(code, name, message);
        }

        /// <summary>
        /// Gets the code of the error.
        /// </summary>
        public long Code;

        /// <summary>
        /// Gets the name of the error.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the message of the error.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the string representation for the Error.
        /// </summary>
        /// <returns> A string that represents the current Error object. </returns>      
        public override string ToString()
        {
            return "code: " + Code.ToString() + "\nname: " + Name + "\nmessage: " + Message + "\n";
        }
    }
}
