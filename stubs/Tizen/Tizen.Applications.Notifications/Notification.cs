// Stand-in for the Tizen platform's notification (Tizen.Applications.Notifications.Notification):
// its texts, images, time, styles and extra data; NotificationManager keeps posted copies.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.Notifications
{
    public partial class Notification : IDisposable
    {
        private List<StyleBase> _styles = new List<StyleBase>();
        private Dictionary<string, Bundle> _extraData = new Dictionary<string, Bundle>();

        public string Tag { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string Icon { get; set; }

        public string SubIcon { get; set; }

        public bool IsOngoing { get; set; }

        public DateTime TimeStamp { get; set; }

        public bool IsVisible { get; set; } = true;

        public ProgressType Progress { get; set; }

        /// <summary>
        /// The style of that kind, or null.
        /// </summary>
        internal T GetStyle<T>() where T : StyleBase => _styles.Find(s => s is T) as T;

        /// <summary>
        /// The platform's number of a posted notification (0 before it is posted).
        /// </summary>
        internal int UniqueNumber { get; set; }

        /// <summary>
        /// The application that posted it.
        /// </summary>
        internal string AppID { get; set; }

        /// <summary>
        /// Adds a style; a style of the same kind replaces the earlier one.
        /// </summary>
        public void AddStyle(StyleBase style)
        {
            if (style == null)
            {
                throw new ArgumentException("Invalid style", nameof(style));
            }
            _styles.RemoveAll(s => s.GetType() == style.GetType());
            _styles.Add(style);
        }

        public void SetExtraData(string key, Bundle value)
        {
            if (string.IsNullOrEmpty(key) || value == null)
            {
                throw new ArgumentException("Invalid extra data", nameof(key));
            }
            _extraData[key] = value;
        }

        /// <summary>
        /// The extra data under key; ArgumentException if there is none.
        /// </summary>
        public Bundle GetExtraData(string key)
        {
            if (key == null || !_extraData.TryGetValue(key, out Bundle value))
            {
                throw new ArgumentException("No extra data " + key, nameof(key));
            }
            return value;
        }

        /// <summary>
        /// A copy, as the platform keeps it (styles shared, extra data copied).
        /// </summary>
        internal Notification Copy()
        {
            var copy = (Notification)MemberwiseClone();
            copy._styles = new List<StyleBase>(_styles);
            copy._extraData = new Dictionary<string, Bundle>();
            foreach (var item in _extraData)
            {
                var bundle = new Bundle();
                foreach (string itemKey in item.Value.Keys)
                {
                    if (item.Value.TryGetItem(itemKey, out string text))
                    {
                        bundle.AddItem(itemKey, text);
                    }
                }
                copy._extraData[item.Key] = bundle;
            }
            return copy;
        }

        public void Dispose()
        {
        }
    }
}
