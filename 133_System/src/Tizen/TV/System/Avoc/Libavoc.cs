/*
 * Event-argument classes for Avoc notifications. Eight of the nine classes carry the same three
 * values: a native element pointer, an integer option and a native user-data pointer. Their
 * setters are internal, so only this assembly fills them and subscribers can only read them.
 * AvocPictureSettingPeriodEventArgs is the exception and holds a single public integer instead.
 */
using System;

namespace Tizen.TV.System.Avoc
{
    public class AvocPictureModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The pointer is handed over as a raw IntPtr, and nothing in this class copies or frees
        /// what it points to.
        /// </summary>
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocFmmSignalStatusEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocSoundModeChangedEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocHdrModeChangedEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocPictureSettingPeriodEventArgs : EventArgs
    {
        /// <summary>
        /// This is a plain public field rather than a property, so any code can write it, unlike
        /// the internal setters on the other classes.
        /// </summary>
        public int period;
    }

    public class AvocGameItemChangedEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocDigitalAudioFormatChangedEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocAiAudioSceneBasedEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }

    public class AvocAiTechIlluminationStatusEventArgs : EventArgs
    {
        public IntPtr Element { get; internal set; }
        public int Option { get; internal set; }
        public IntPtr UserData { get; internal set; }
    }
}
