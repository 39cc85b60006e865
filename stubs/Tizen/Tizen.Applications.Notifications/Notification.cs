// Stand-in for the Tizen platform's notification (Tizen.Applications.Notifications.Notification):
// its texts, images, time, styles and extra data; NotificationManager keeps posted copies (as JSON in the shared store).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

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

        /// <summary>
        /// The posted notification as the shared store's file holds it.
        /// </summary>
        internal string ToJson()
        {
            ActiveStyle style = GetStyle<ActiveStyle>();
            return JsonSerializer.Serialize(new
            {
                UniqueNumber, AppID, Tag, Title, Content, Icon, SubIcon, IsOngoing, TimeStamp, IsVisible,
                Progress = Progress == null ? null : new { Category = (int)Progress.Category, Progress.ProgressCurrent, Progress.ProgressMax },
                ExtraData = _extraData.ToDictionary(e => e.Key, e => e.Value.Keys.Where(k => e.Value.TryGetItem(k, out string _)).ToDictionary(k => k, k => (string)e.Value.GetItem(k))),
                Style = style == null ? null : new
                {
                    style.IsAutoRemove, DefaultButton = (int)style.DefaultButton, style.HideTimeout, style.DeleteTimeout,
                    Buttons = style.Buttons.ConvertAll(b => new
                    {
                        Index = (int)b.Index, b.Text,
                        Action = b.Action == null ? null : new { b.Action.ApplicationId, b.Action.Operation, b.Action.Uri, ExtraData = b.Action.ExtraData.GetKeys().ToDictionary(k => k, k => b.Action.ExtraData.Get(k)) },
                    }),
                },
            });
        }

        /// <summary>
        /// The notification that ToJson wrote.
        /// </summary>
        internal static Notification FromJson(string text)
        {
            JsonNode json = JsonNode.Parse(text);
            var notification = new Notification
            {
                UniqueNumber = (int)json["UniqueNumber"], AppID = (string)json["AppID"], Tag = (string)json["Tag"], Title = (string)json["Title"],
                Content = (string)json["Content"], Icon = (string)json["Icon"], SubIcon = (string)json["SubIcon"], IsOngoing = (bool)json["IsOngoing"],
                TimeStamp = (DateTime)json["TimeStamp"], IsVisible = (bool)json["IsVisible"],
            };
            JsonNode progress = json["Progress"];
            if (progress != null)
            {
                notification.Progress = new ProgressType((ProgressCategory)(int)progress["Category"], (double)progress["ProgressCurrent"], (double)progress["ProgressMax"]);
            }
            foreach (var item in json["ExtraData"].AsObject())
            {
                var bundle = new Bundle();
                foreach (var entry in item.Value.AsObject())
                {
                    bundle.AddItem(entry.Key, (string)entry.Value);
                }
                notification._extraData[item.Key] = bundle;
            }
            JsonNode style = json["Style"];
            if (style != null)
            {
                var active = new ActiveStyle { IsAutoRemove = (bool)style["IsAutoRemove"], DefaultButton = (ButtonIndex)(int)style["DefaultButton"] };
                active.SetRemoveTime((int)style["HideTimeout"], (int)style["DeleteTimeout"]);
                foreach (JsonNode button in style["Buttons"].AsArray())
                {
                    JsonNode action = button["Action"];
                    var appControl = action == null ? null : new AppControl { ApplicationId = (string)action["ApplicationId"], Operation = (string)action["Operation"], Uri = (string)action["Uri"] };
                    foreach (var extra in action?["ExtraData"].AsObject() ?? new JsonObject())
                    {
                        if (extra.Value is JsonArray list)
                        {
                            appControl.ExtraData.Add(extra.Key, list.Select(v => (string)v));
                        }
                        else
                        {
                            appControl.ExtraData.Add(extra.Key, (string)extra.Value);
                        }
                    }
                    active.AddButtonAction(new ButtonAction { Index = (ButtonIndex)(int)button["Index"], Text = (string)button["Text"], Action = appControl });
                }
                notification.AddStyle(active);
            }
            return notification;
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Tizen, where it releases the notification's
        /// native handle.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
