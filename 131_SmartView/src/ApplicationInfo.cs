/*
 * Builds a record of an application's id, running flag, name and version from a dictionary of
 * properties, and renders it as text. Create reads four keys, turns the state value into a bool,
 * then calls the private constructor, which runs a privilege check before storing the fields; a
 * MethodAccessException from that check is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using Tizen;

namespace SmartView
{
    public class ApplicationInfo
    {
        private static PrivilegeUtil privTest = new PrivilegeUtil();
        private const string LogTag = "smartviewsdk-api";
        private string id;
        private bool running;
        private string name;
        private string version;

        private const string PROPERTY_ID = "id";
        private const string PROPERTY_STATE = "running";
        private const string PROPERTY_NAme = "name";
        private const string PROPERTY_VERSION = "version";
        private ApplicationInfo(string id, bool running, string name, string version)
        {
            try
            {
                privTest.PrivilegeChecker();
                this.id = id;
                this.running = running;
                this.name = name;
                this.version = version;
            }
            catch (MethodAccessException e)
            {
                Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }
        }

        public static ApplicationInfo Create(Dictionary<string, object> info)
        {
            // Every key must be present, or the indexer throws KeyNotFoundException before any
            // object is built; a null value fails at ToString.
            string id = info[PROPERTY_ID].ToString();
            Log.Info(LogTag, "Property_state  " + info[PROPERTY_STATE].ToString());
            bool running = false;
            // Only the exact strings "True" or "true" mark the app as running; any other value,
            // such as "TRUE" or "1", leaves running false.
            if (info[PROPERTY_STATE].ToString() == "True" || info[PROPERTY_STATE].ToString() == "true")
            {
                Log.Info(LogTag, "Property_state  " + info[PROPERTY_STATE].ToString());
                running = true;
            }
            string name = info[PROPERTY_NAme].ToString();
            string version = info[PROPERTY_VERSION].ToString();
            ApplicationInfo appinfo = new ApplicationInfo(id, running, name, version);
            return appinfo;
        }

        /// <summary>
        /// The toString function returns all the data of the info class in a combined string
        /// </summary>
        public override string ToString()
        {
            // The running flag prints as True or False through bool concatenation.
            return "id: " + this.id + "\nis running: " + this.running
                + "\nname: " + this.name
                + "\nversion: " + this.version;
        }
    }
}
