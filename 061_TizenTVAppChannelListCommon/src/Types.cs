/*
 * Enums exchanged with the native channel provider as their underlying ints, so member order fixes
 * each value.
 */
namespace Tizen.TV.App.ChannelList.Common
{
    public enum RecordingMode { Unknown, NotRecording, Recording, Timeshifting };
    public enum SortMode { Unknown, ByNumber, ByName }
    public enum LockMode { Child, Time }
    public enum Feature {
        ChangeNumber, Lock, Delete, Search, RenameChannel, CopyChannel,
        RestoreTVPlusChannel, InsecureChannel }
}
