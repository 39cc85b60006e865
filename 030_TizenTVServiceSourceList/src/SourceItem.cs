using System.Text.Json.Serialization;
using System.Text.Json;

using Tizen;

namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// This is SourceItem class.
    /// </summary>
    public class SourceItem
    {
        /// <summary>
        /// Initializes a new instance of the SourceItem class.
        /// </summary>
        /// <param name="sourceType">The source type.</param>
        /// <param name="editName">The edit name.</param>
        /// <param name="detectedName">The detected name.</param>
        /// <param name="iconPath">The icon file path.</param>
        /// <param name="uniqueKey">The unique key of the source item.</param>
        /// <param name="connectionState">The current connection state of the source item.</param>
        /// <param name="powerState">The current power state of the source item.</param>
        /// <param name="mbrActivityIndex">The index of the mbr device activity.</param>
        public SourceItem(int sourceType, string editName, string detectedName, string iconPath, string uniqueKey,
                          bool connectionState, int powerState, int mbrActivityIndex)
        {
            // All fields are copied as given; null strings are kept as null.
            this.sourceType = sourceType;
            this.editName = editName;
            this.detectedName = detectedName;
            this.iconPath = iconPath;
            this.uniqueKey = uniqueKey;
            this.connectionState = connectionState;
            this.powerState = powerState;
            this.mbrActivityIndex = mbrActivityIndex;
        }

        /// <summary>
        /// Initializes a new instance of the SourceItem class.
        /// </summary>
        /// <param name="sourceType">The source type.</param>
        /// <param name="editName">The edit name.</param>
        /// <param name="detectedName">The detected name.</param>
        /// <param name="iconPath">The icon file path.</param>
        /// <param name="uniqueKey">The unique key of the source item.</param>
        /// <param name="connectionState">The current connection state of the source item.</param>
        /// <param name="powerState">The current power state of the source item.</param>
        /// <param name="mbrActivityIndex">The index of the mbr device activity.</param>
        /// <param name="launcherFocusedIconPath">The launcher focused icon file path.</param>
        /// <param name="launcherUnfocusedIconPath">The launcher unfocused icon file.</param>
        internal SourceItem(int sourceType, string editName, string detectedName, string iconPath, string uniqueKey,
                          bool connectionState, int powerState, int mbrActivityIndex, string launcherFocusedIconPath, string launcherUnfocusedIconPath)
        {
            // Leaves settingMethod at 0, the same default the JSON converter uses when the field
            // is absent.
            this.sourceType = sourceType;
            this.editName = editName;
            this.detectedName = detectedName;
            this.iconPath = iconPath;
            this.uniqueKey = uniqueKey;
            this.connectionState = connectionState;
            this.powerState = powerState;
            this.mbrActivityIndex = mbrActivityIndex;
            this.launcherFocusedIconPath = launcherFocusedIconPath;
            this.launcherUnfocusedIconPath = launcherUnfocusedIconPath;
        }

        /// <summary>
        /// Initializes a new instance of the SourceItem class.
        /// </summary>
        /// <param name="sourceType">The source type.</param>
        /// <param name="editName">The edit name.</param>
        /// <param name="detectedName">The detected name.</param>
        /// <param name="iconPath">The icon file path.</param>
        /// <param name="uniqueKey">The unique key of the source item.</param>
        /// <param name="connectionState">The current connection state of the source item.</param>
        /// <param name="powerState">The current power state of the source item.</param>
        /// <param name="mbrActivityIndex">The index of the mbr device activity.</param>
        /// <param name="settingMethod">The setting method of the source item. (hard coded or not.)</param>
        /// <param name="launcherFocusedIconPath">The launcher focused icon file path.</param>
        /// <param name="launcherUnfocusedIconPath">The launcher unfocused icon file.</param>
        internal SourceItem(int sourceType, string editName, string detectedName, string iconPath, string uniqueKey,
                          bool connectionState, int powerState, int mbrActivityIndex, int settingMethod, string launcherFocusedIconPath, string launcherUnfocusedIconPath)
        {
            // Used by the converter so that every field present in the plugin JSON reaches the
            // item.
            this.sourceType = sourceType;
            this.editName = editName;
            this.detectedName = detectedName;
            this.iconPath = iconPath;
            this.uniqueKey = uniqueKey;
            this.connectionState = connectionState;
            this.powerState = powerState;
            this.mbrActivityIndex = mbrActivityIndex;
            this.launcherFocusedIconPath = launcherFocusedIconPath;
            this.launcherUnfocusedIconPath = launcherUnfocusedIconPath;
            this.settingMethod = settingMethod;
        }
        /// <summary>
        /// Gets the source type.
        /// </summary>
        /// <seealso cref="SourceList.ChangeSource(int)"/>
        public int sourceType { get; }

        /// <summary>
        /// Gets and sets the edit name of the source item.
        /// </summary>
        /// <seealso cref="SourceList.SetSourceEditName(int, string, int)"/>
        public string editName { get; set; }

        /// <summary>
        /// Gets and sets the detected name of the source item.
        /// </summary>
        /// <seealso cref="SourceList.SetSourceEditName(int, string, int)"/>
        public string detectedName { get; set; }

        /// <summary>
        /// Gets the icon file path of the source item.
        /// </summary>
        public string iconPath { get; }

        /// <summary>
        /// Gets the unique key of the source item.
        /// </summary>
        /// <seealso cref="SourceList.ChangeSourceWithUniqueKey(int, string)"/>
        public string uniqueKey { get; }

        /// <summary>
        /// Gets the connection state of the source item.
        /// </summary>
        public bool connectionState { get; }

        /// <summary>
        /// Gets the power state of the source item.
        /// </summary>
        public int powerState { get; }

        /// <summary>
        /// Gets the index of the mbr device activity.
        /// </summary>
        public int mbrActivityIndex { get; }

        /// <summary>
        /// Gets the launcher focused icon file path.
        /// </summary>
        public string launcherFocusedIconPath { get; }

        /// <summary>
        /// Gets the launcher unfocused icon file path.
        /// </summary>
        public string launcherUnfocusedIconPath { get; }

        /// <summary>
        /// Gets the setting method of the source item. (hard coded or not.)
        /// </summary>
        public int settingMethod { get; }

    }
}
