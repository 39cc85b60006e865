using System;


namespace Tizen.TV.Service.ContentService
{
    /// <summary>
    /// Preview database operation type
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public enum ContentDBOperationType : uint
    {
        /// <summary>
        /// Undefined operation type
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// All previews are deleted
        /// </summary>
        DeleteAll = 1,
        /// <summary>
        /// Tile preview is inserted
        /// </summary>
        InsertTile = 2,
        /// <summary>
        /// All tiles of the section are inserted
        /// </summary>
        InsertSection = 3,
        /// <summary>
        /// All section and tiles are inserted
        /// </summary>
        InsertAll = 4,

        /// <summary>
        /// Preview metadata are modified
        /// </summary>
        Modify = 5
    }

    /// <summary>
    /// The preview operation type
    /// </summary>
    public class ContentDBEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor of the Preview Event Argument
        /// </summary>
        /// <param name="appPackageName">The content's package name is to be changed the preview dabase by the update event.</param>
        /// <param name="operationName">The change operation type of preview database.</param>
        /// <param name="number">The section ID or preivew tile ID(integer).</param>
        public ContentDBEventArgs(string appPackageName, ContentDBOperationType operationName, string number)
        {
            // Values are stored as given, with no check for null or ID format.
            PackageName = appPackageName;
            Operation = operationName;
            // ID stays the raw section_id text from the message. It is empty for DeleteAll.
            ID = number;
        }
        /// <summary>
        /// Gets the name of the package name of the content whose data is changed in database.
        /// </summary>
        public string PackageName
        {
            get;
            // Private setters keep the arguments read-only, so one handler cannot change what the
            // next handler sees.
            private set;
        }
        /// <summary>
        /// Gets the action type (DB operation type) of the database.
        /// </summary>
        public ContentDBOperationType Operation
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the event ID. This parameter valid when the action type is "section" or "preview" only. \n
        /// </summary>
        public string ID
        {
            get;
            private set;
        }
    }
}
