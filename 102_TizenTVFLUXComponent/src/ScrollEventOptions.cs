using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// What a scroll view reports while it scrolls: whether it raises the visibility of its rows
    /// (EnableVisibilityChangedEvent), how far beyond its viewport a row counts as visible
    /// (DetectingAreaUnitOffset), and how the reports are spaced out (DebounceInterval,
    /// ThrottleInterval, ms). A change raises PropertyChanged with the property's name.
    /// </summary>
    public class ScrollEventOptions : INotifyPropertyChanged
    {
        private bool enableVisibilityChangedEvent;
        private uint debounceInterval;
        private uint throttleInterval;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool EnableVisibilityChangedEvent
        {
            get => enableVisibilityChangedEvent;
            set => Set(ref enableVisibilityChangedEvent, value);
        }

        public uint DebounceInterval
        {
            get => debounceInterval;
            set => Set(ref debounceInterval, value);
        }

        public uint ThrottleInterval
        {
            get => throttleInterval;
            set => Set(ref throttleInterval, value);
        }

        public UnitOffset DetectingAreaUnitOffset { get; } = new UnitOffset();

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
