/*
 * Wraps one received Tizen notification event and derives from it what the banner and notification
 * center need: texts, progress values, buttons, banner layout, timeouts, and optional pin,
 * addition, image-only and video data read from extra-data bundles. The constructor keeps the
 * event args and reads the pin, addition and image-only bundles at once. Every other value is read
 * from the args on demand. The costlier values are computed on first read and cached in private
 * fields, where -99 or Undefined marks a value not yet computed. Instances sort newest first by
 * creation time.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.NotificationEventListener;

namespace Com.Quavilor.TV.NotificationApp.Models
{
    public sealed class NotificationInfo : IComparable<NotificationInfo>
    {
        //============private memebers BEGIN============
        private NotificationEventArgs notificationEventArgs = null;

        #region private fields
        /// <summary>
        /// Notification type taken from the noti_type extra data. GetDefaultHideTime fills it on
        /// first need and reuses it; null means not yet looked up.
        /// </summary>
        private string _notificaionType = null;
        /// <summary>
        /// Undefined marks these two as not yet computed. ItemType and ItemValueType replace it on
        /// first read, and after that the progress args are not checked again.
        /// </summary>
        private ItemTypeEnum _itemType = ItemTypeEnum.Undefined;
        private ItemValueTypeEnum _itemValueType = ItemValueTypeEnum.Undefined;
        /// <summary>
        /// Layout cached by BannerType; it stays Undefined until that property is first read.
        /// </summary>
        private BannerViewType bannerType = BannerViewType.Undefined;

        private NotificationEventArgs.ActiveStyleArgs activeStyleArgs = null;
        private NotificationEventArgs.IndicatorStyleArgs indicatorStyleArgs = null;
        /// <summary>
        /// These flags record that GetStyle was already tried. A style that is absent or failed to
        /// load therefore stays null without being requested again on every read.
        /// </summary>
        private bool isActiveStyleArgsLoaded = false;
        private bool isIndicatorStyleArgsLoaded = false;

        /// <summary>
        /// Built lazily by Buttons; null here means not built yet, not that there are no buttons.
        /// </summary>
        private List<ButtonInfo> buttons = null;

        /// <summary>
        /// -99 means not yet computed. BannerHideTimeOut and DataRemoveTimeOut fill these on first
        /// read and return the cached value afterwards.
        /// </summary>
        private int hideTime = -99;
        private int removeTime = -99;
        
        /// <summary>
        /// Set only in the constructor, from the pin_info and addition_info extra data. They stay
        /// null when the notification carries no such bundle, which HasPinInfo and HasAdditionInfo
        /// report.
        /// </summary>
        private readonly Bundle pinInfo = null;
        private readonly Bundle additionInfo = null;
        /// <summary>
        /// Filled in the constructor by ParseImageOnlyInfo when an imageonly_info bundle exists;
        /// its presence makes BannerType choose ImageOnly.
        /// </summary>
        private ImageOnlyInfo imageOnlyInfo = null;
        #endregion

        //public
        public VdDetails Details { get; set; } = null;
        //public memebers
        public bool HasDefaultButton { get; private set; } = false;

        //============private memebers END============

        //============constructors BEGIN============
        public NotificationInfo(NotificationEventArgs e)
        {
            // A null argument is rejected at once with NullReferenceException, so every later
            // member can use notificationEventArgs without a null check.
            this.notificationEventArgs = e == null ? throw new NullReferenceException("param is null") : e;
            e.TryGetExtraData("pin_info", out this.pinInfo);
            e.TryGetExtraData("addition_info", out this.additionInfo);
            // Parsing runs here rather than lazily, so HasImageOnlyInfo is correct from
            // construction. An is_frame_image value that ParserIsFrameImageText does not accept
            // makes the constructor throw.
            this.ParseImageOnlyInfo();
        }

        /// <summary>
        /// Drops the references held by the instance when the garbage collector finalizes it.
        /// </summary>
        ~NotificationInfo()
        { 
            notificationEventArgs = null;
            Buttons.Clear();
            buttons = null;
            activeStyleArgs = null;
            indicatorStyleArgs = null;
            Details = null;
            imageOnlyInfo = null;
            videoInfo = null;
            progressTime = null;
        }
        //============constructors END============

        #region field access properties BEGIN
        public NotificationEventArgs.ActiveStyleArgs ActiveStyleArgs
        {
            get
            {
                // GetStyle is tried once. An exception is logged and treated like a notification
                // without active style, which makes IsButtonless true and the timeouts fall back
                // to defaults.
                if (!isActiveStyleArgsLoaded)
                {
                    try
                    {
                        activeStyleArgs = notificationEventArgs.GetStyle<NotificationEventArgs.ActiveStyleArgs>();
                    }
                    catch (Exception ex)
                    {
                        NotiLogger.Error("Exception in ActiveStyleArgs.GetStyle: " + ex.ToString());
                        activeStyleArgs = null;
                    }
                    isActiveStyleArgsLoaded = true;
                }
                return activeStyleArgs;
            }
        }

        public NotificationEventArgs.ProgressArgs ProgressArgs
        {
            // Null when the notification carries no progress; ItemType, ItemValueType and the
            // progress value properties all branch on that.
            get { return notificationEventArgs.Progress; }
        }

        public NotificationEventArgs.IndicatorStyleArgs IndicatorStyleArgs
        {
            get
            {
                if (!isIndicatorStyleArgsLoaded)
                {
                    try
                    {
                        indicatorStyleArgs = notificationEventArgs.GetStyle<NotificationEventArgs.IndicatorStyleArgs>();
                    }
                    catch (Exception ex)
                    {
                        NotiLogger.Error("Exception in IndicatorStyleArgs.GetStyle: " + ex.ToString());
                        indicatorStyleArgs = null;
                    }
                    isIndicatorStyleArgsLoaded = true;
                }
                return indicatorStyleArgs;
            }
        }
        #endregion field access properties END

        public int UniqueId
        {
            get { return notificationEventArgs.UniqueNumber; }
        }

        public string AppID
        {
            get { return notificationEventArgs.AppID; }
        }

        public string IconPath
        {
            get { return notificationEventArgs.Icon; }
        }

        public string ThumbnailPath
        {
            get { return notificationEventArgs.SubIcon; }
        }

        public string TitleText
        {
            // A missing title or content comes back as an empty string, so views can bind these
            // without null checks.
            get { return notificationEventArgs.Title ?? string.Empty; }
        }

        public string DescriptionText
        {
            get { return notificationEventArgs.Content ?? string.Empty; }
        }

        /// <summary>
        /// Visible mode is true in system level
        /// </summary>
        public bool VisibleMode
        {
            get { return notificationEventArgs.IsVisible; }
        }

        /// <summary>
        /// return create time of notification
        /// </summary>
        public long CreateTime
        {
            // Timestamp in DateTime ticks (100-nanosecond units); CompareTo orders notifications
            // by this value.
            get { return notificationEventArgs.TimeStamp.Ticks; }
        }

        /// <summary>
        /// Video noti has no need to show on noti-center
        /// </summary>
        public bool IsDisabledShowInCenter
        {
            // True only for a video notification whose system visibility flag is off, as
            // TestVideoNotification posts it.
            get { return IsVideoNotification && !VisibleMode; }
        }

        /// <summary>
        /// Mark type of the notification:
        /// OngoingProgress when progress is set, otherwise None
        /// </summary>
        public ItemTypeEnum ItemType
        {
            get
            {
                // Only the presence of progress matters: any progress gives OngoingProgress,
                // otherwise None. This getter never produces the other enum values.
                if (_itemType == ItemTypeEnum.Undefined)
                {
                    if (this.ProgressArgs != null)
                    {
                        _itemType = ItemTypeEnum.OngoingProgress;
                    } else
                    {
                        _itemType = ItemTypeEnum.None;
                    }
                }
                
                return _itemType;
            }
        }

        /// <summary>
        /// Mark value type of the notification
        /// Comes from progress category
        /// (
        ///     0: percentage; 
        ///     1: time; 
        ///     2: pending_bar; 
        ///     3: none
        /// )
        /// </summary>
        public ItemValueTypeEnum ItemValueType
        {
            get
            {
                if (_itemValueType == ItemValueTypeEnum.Undefined)
                {
                    if (this.ProgressArgs != null)
                    {
                        // The cast keeps the category's numeric value, so ItemValueTypeEnum's
                        // numbers must stay in step with the progress category numbering.
                        _itemValueType = (ItemValueTypeEnum)this.ProgressArgs.Category;
                    } else
                    {
                        _itemValueType = ItemValueTypeEnum.None;
                    }
                }
                return _itemValueType;
            }
        }

        /// <summary>
        /// Built on first access. A notification with no active-style buttons gets a single OK
        /// button with no action, and HasDefaultButton is set. Otherwise each active-style button
        /// is copied in order with its text and AppControl.
        /// </summary>
        private List<ButtonInfo> Buttons
        {
            get
            {
                if (this.buttons == null)
                {
                    this.buttons = new List<ButtonInfo>();
                    if (IsButtonless)
                    {
                        // The list was already assigned above, so going through the Buttons
                        // property here returns it without building it again.
                        this.Buttons.Add(ButtonInfo.CreateDefaultButtonInfo());
                        this.HasDefaultButton = true;
                    }
                    else
                    {
                        foreach (var buttonAction in this.ActiveStyleArgs.Button)
                        {
                            this.buttons.Add(new ButtonInfo(buttonAction.Text, buttonAction.Action));
                        }
                    }
                }
                return this.buttons;
            }
        }

        bool IsButtonless
        {
            // Treats three cases alike: no active style, a null button list, and an empty one.
            get { return ActiveStyleArgs == null || ActiveStyleArgs.Button == null || ActiveStyleArgs.Button.Count == 0; }
        } 

        /// <summary>
        /// Mark type of presented noti.
        /// (Basic, Progress, ImageOnly, Rich)
        /// </summary>
        public BannerViewType BannerType
        {
            get
            {
                // The flip check runs on every read and overwrites the cache with Basic. Once the
                // value is no longer Undefined, the choice below is not evaluated again on later
                // reads.
                if (SystemConfig.IsFlip)
                {
                    bannerType = BannerViewType.Basic;
                } else if (bannerType == BannerViewType.Undefined)
                {
                    // Order settles overlaps: progress wins over image-only, and image-only wins
                    // over thumbnail or video; anything else is Basic. For example, a progress
                    // notification with a thumbnail is Progress, not Rich.
                    if (this.ItemType == ItemTypeEnum.OngoingProgress)
                    {
                        bannerType = BannerViewType.Progress;
                    }
                    else if (this.HasImageOnlyInfo)
                    {
                        bannerType = BannerViewType.ImageOnly;
                    }
                    else if (this.HasThumbnail || this.IsVideoNotification)
                    {
                        bannerType = BannerViewType.Rich;
                    }
                    else
                    {
                        bannerType = BannerViewType.Basic;
                    }
                }
                return bannerType;
            }
        }

        /// <summary>
        /// notification auto remove flag
        /// </summary>
        public bool IsAutoRemove
        {
            get
            {
                // Without active style, the notification is not auto-removed.
                if (this.ActiveStyleArgs == null)
                {
                    return false;
                }
                return this.ActiveStyleArgs.IsAutoRemove;
            }
        }

        /// <summary>
        /// Banner timeout for non-progress noti
        /// The caller's hide timeout, at least 10;
        /// without active style the default comes from noti_type
        /// (app, system: 10; user_requested: 60)
        /// </summary>
        public int BannerHideTimeOut
        {
            get
            {
                if (hideTime == -99)
                {
                    // Computed once by AssignHideTime and cached in hideTime.
                    AssignHideTime();
                }
                return hideTime;
            }
        }

        /// <summary>
        /// Serves both as the remove timeout default and as the user_requested hide default, so
        /// both are 60.
        /// </summary>
        private const int NOTIFICATION_REMOVE_TIME_DEFAULT = 60;

        //host timer of noti removal
        public int DataRemoveTimeOut
        {
            get
            {
                if (removeTime == -99)
                {
                    // Computed once by AssginRemoveTime and cached in removeTime.
                    AssginRemoveTime();
                }
                return removeTime;
            }
        }
        /// <summary>
        /// Lower bounds: the caller's remove timeout is raised to at least 3, and the caller's hide
        /// timeout to at least 10.
        /// </summary>
        private const int NOTIFICATION_REMOVE_TYPE_MIN = 3;
        private const int NOTIFICATION_HIDE_TYPE_MIN = 10;

        public int ButtonNum
        {
            // Reading this builds the button list if needed, which is also the point where
            // HasDefaultButton gets set.
            get { return Buttons.Count; }
        }

        public int CurrentProgressValue
        {
            get
            {
                // Both the current and the maximum value are 0 when the notification has no
                // progress.
                if (ProgressArgs == null)
                {
                    return 0;
                }
                return (int)ProgressArgs.Current;
            }
        }

        public int MaxProgressValue
        {
            get
            {
                if (ProgressArgs == null)
                {
                    return 0;
                }
                return (int)ProgressArgs.Max;
            }
        }

        public string SubText
        {
            get
            {
                // Returns null, not an empty string, when the indicator style is missing or failed
                // to load.
                if (IndicatorStyleArgs == null)
                {
                    return null;
                }
                return IndicatorStyleArgs.SubText;
            }
        }

        public bool HasEventFlag
        {
            get { return notificationEventArgs.HasEventFlag; }
        }

        private Video videoInfo;

        public Video VideoInfo
        {
            get
            {
                // A null cache makes BindVideoInfo run again on every read when the notification
                // has no usable video_info.
                if (this.videoInfo == null)
                {
                    this.BindVideoInfo();
                }
                return this.videoInfo;
            }
        }

        /// <summary>
        /// Parsed from a bundle passed in by the caller; each string field stays null when its key
        /// is absent.
        /// </summary>
        public class VdDetails
        {
            public string serviceid;
            public string ssoId;
            public string notiType;
            public bool updateWithOutShowing = false;

            public VdDetails(Bundle vdDetails)
            {
                vdDetails.TryGetItem("service_id", out serviceid);
                vdDetails.TryGetItem("sso_id", out ssoId);
                vdDetails.TryGetItem("noti_type", out notiType);
                // True whenever the bundle has a string item under update_without_showing,
                // whatever its text; the text itself is discarded.
                updateWithOutShowing = vdDetails.TryGetItem("update_without_showing", out string _);
            }
        }

        public class Video
        {
            public enum VideoType { IoT, MM }

            internal Video(VideoType type, string uri)
            {
                this.Type = type;
                this.Uri = uri;
            }

            public VideoType Type { get; private set; }

            public string Uri { get; private set; }
        }

        private string progressTime;

        public string ProgressTime
        {
            get
            {
                // Reads the mm:ss text that SendProgressNotification stores under time_info/value.
                // A missing time_info returns an empty string without caching, so the next read
                // looks again. A bundle without a value leaves the cache null, with the same
                // effect.
                if (progressTime == null)
                {
                    Bundle bundle = null;
                    notificationEventArgs?.TryGetExtraData("time_info", out bundle);
                    if (bundle == null)
                    {
                        return "";
                    }
                    bundle.TryGetItem("value", out string value);
                    progressTime = value;
                }
                return progressTime;
            }
        }

        /// <summary>
        /// Notification with video_info as extra data
        /// You can judge this notification as video notification
        /// But can not guarantee that its video is runnable
        /// </summary>
        ///
        public bool IsVideoNotification
        {
            get { return this.VideoInfo != null; }
        }

        private void BindVideoInfo()
        {
            notificationEventArgs.TryGetExtraData("video_info", out Bundle bundle);
            if (bundle == null)
            {
                return;
            }
            bundle.TryGetItem("uri", out string uri);
            if (uri == null)
            {
                return;
            }
            // A URI starting with rtsp counts as IoT video, and anything else as MM; the rtsp
            // address posted by TestVideoNotification gives IoT.
            videoInfo = new Video(uri.StartsWith("rtsp") ?
                Video.VideoType.IoT : Video.VideoType.MM, uri);
        }

        public bool HasThumbnail
        {
            // True whenever ThumbnailPath is neither null nor empty, so a whitespace-only path
            // also counts as a thumbnail.
            get { return !string.IsNullOrEmpty(ThumbnailPath) || !string.IsNullOrWhiteSpace(ThumbnailPath); }
        }
        //====================For Pin noti Begin
        public bool HasPinInfo { get { return this.pinInfo != null; } }

        public string PinText
        {
            get
            {
                // Call only when HasPinInfo is true, because pinInfo is used directly. A bundle
                // without pin_code gives an empty string.
                if (this.pinInfo.TryGetItem("pin_code", out string result))
                {
                    return result;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        //====================For Pin noti End

        //====================For Addition Info Noti Begin
        public bool HasAdditionInfo { get { return this.additionInfo != null; } }
        //====================For Addition Info Noti End

        //====================For ImageOnly Noti Begin
        public bool HasImageOnlyInfo { get { return this.imageOnlyInfo != null; } }

        public ImageOnlyInfo GetImageOnlyInfo { get { return this.imageOnlyInfo; } }

        public class ImageOnlyInfo
        {
            public bool IsFrameImage { get; set; }
            public string JsonUrl { get; set; }
            public string ArrayFolder { get; set; }
            public string[] ArrayFiles { get; set; }
            public string Url { get; set; }
            public ImageOnlyInfo() { }
        }

        /// <summary>
        /// Accepts exactly three spellings each of true and false. Anything else, such as yes, 1 or
        /// null, throws ArgumentOutOfRangeException.
        /// </summary>
        bool ParserIsFrameImageText(string isFrameImage)
        {
            if (isFrameImage == "true" || isFrameImage == "True" || isFrameImage == "TRUE")
            {
                return true;
            } else if (isFrameImage == "false" || isFrameImage == "False" || isFrameImage == "FALSE")
            {
                return false;
            }
            else
            {
                throw new ArgumentOutOfRangeException(isFrameImage);
            }
        }
        
        private void ParseImageOnlyInfo()
        {
            notificationEventArgs.TryGetExtraData("imageonly_info", out Bundle bundle);
            if (bundle != null)
            {
                NotiLogger.Debug("ImageOnly banner!");
                imageOnlyInfo = new ImageOnlyInfo();
                // Keys are matched exactly and unknown keys are ignored. An absent key leaves its
                // property at the default, so a missing is_frame_image means false.
                foreach (var key in bundle.Keys)
                {
                    switch (key)
                    {
                        case "is_frame_image":
                            var isFrameImageText = bundle.GetItem<string>(key);
                            NotiLogger.Info(key + "=" + isFrameImageText);
                            imageOnlyInfo.IsFrameImage = ParserIsFrameImageText(isFrameImageText);
                            break;
                        case "normal_image_url":
                            var url = bundle.GetItem<string>(key);
                            NotiLogger.Info(key + "=" + url);
                            imageOnlyInfo.Url = url;
                            break;
                        case "json_image_url":
                            var jsonImage = bundle.GetItem<string>(key);
                            NotiLogger.Info(key + "=" + jsonImage);
                            imageOnlyInfo.JsonUrl = jsonImage;
                            break;
                        case "array_image_folder":
                            var arrayFolder = bundle.GetItem<string>(key);
                            NotiLogger.Info(key + "=" + arrayFolder);
                            imageOnlyInfo.ArrayFolder = arrayFolder;
                            break;
                        case "array_image_files":
                            var arrayFiles = bundle.GetItem<string[]>(key);
                            foreach (var arrayFile in arrayFiles)
                            {
                                NotiLogger.Info(arrayFile);
                            }
                            imageOnlyInfo.ArrayFiles = arrayFiles;
                            break;
                    }
                }
            }
        }
        //====================For ImageOnly Noti End

        public string AdditionIconUrl
        {
            get
            {
                // Requires HasAdditionInfo to be true; a missing icon_url here, or message below,
                // yields an empty string.
                if (this.additionInfo.TryGetItem("icon_url", out string result))
                {
                    return result;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string AdditionMessage
        {
            get
            {
                if (this.additionInfo.TryGetItem("message", out string result))
                {
                    return result;
                } else
                {
                    return string.Empty;
                }
            }
        }
        //============private member functions BEGIN============
        public void Update()
        {
            // Replaces the default button with a new one, so its OK text is read again from the
            // text resources; notifications with their own buttons are left as they are.
            // HasDefaultButton is set only once Buttons has been built, so before any button
            // access this does nothing.
            if (this.HasDefaultButton)
            {
                this.Buttons.Clear();
                this.Buttons.Add(new ButtonInfo(NotificationAppTextResources.Resources.COM_SID_OK, null));
            }
        }

        private string GetNotificationType()
        {
            // A value outside app, system and user_requested, a missing noti_type bundle or item,
            // and an exception while reading all end as app.
            string result = null; //unknown type will be app type
            try
            {
                if (this.notificationEventArgs?.GetExtraData("noti_type")?.TryGetItem("noti_type", out result) == true)
                {
                    switch (result)
                    {
                        case "app":
                        case "system":
                        case "user_requested":
                            break;
                        default:
                            result = "app";
                            break;
                    }
                }
                else
                {
                    NotiLogger.Error("Exception : Failed to get a notification's type. type will be 'app' by default");
                    result = "app";
                }
            }
            catch (Exception e)
            {
                NotiLogger.Error("Exception : " + e.ToString() + " - Failed to get a notification's type. type will be 'app' by default");
                result = "app";
            }
            return result;
        }

        private int GetDefaultHideTime()
        {
            // The type is looked up once and cached in _notificaionType.
            if (_notificaionType == null)
            {
                _notificaionType = this.GetNotificationType();
            }
            // app and system give 10 seconds, and user_requested gives 60. The default branch is
            // reached only if the cache held another value, which GetNotificationType does not
            // return.
            switch (_notificaionType)
            {
                case "app":
                case "system":
                    return NOTIFICATION_HIDE_TYPE_MIN;
                case "user_requested":
                    return NOTIFICATION_REMOVE_TIME_DEFAULT;
                default:
                    return NOTIFICATION_HIDE_TYPE_MIN;
            }
        }

        private void AssignHideTime()
        {
            // Examples: no active style with type user_requested gives 60; a caller HideTimeout of
            // 5 is raised to 10; a HideTimeout of 30 is kept.
            if (this.ActiveStyleArgs == null)
            {
                NotiLogger.Debug("Set HideTimer by default");//return default hidetime by notiType
                hideTime = this.GetDefaultHideTime();
            } else if (this.ActiveStyleArgs.HideTimeout < NOTIFICATION_HIDE_TYPE_MIN) { 
                NotiLogger.Debug("Set HideTimer by default");
                hideTime = NOTIFICATION_HIDE_TYPE_MIN;
            } else
            {
                NotiLogger.Debug("Set HideTimer by caller");
                hideTime = this.ActiveStyleArgs.HideTimeout;
            }
        }

        private void AssginRemoveTime()
        {
            // Examples: no active style gives 60; a DeleteTimeout of 1 is raised to 3; 120 is
            // kept.
            if (this.ActiveStyleArgs == null)
            {
                removeTime = NOTIFICATION_REMOVE_TIME_DEFAULT;
            } else if (this.ActiveStyleArgs.DeleteTimeout < NOTIFICATION_REMOVE_TYPE_MIN)
            {
                removeTime = NOTIFICATION_REMOVE_TYPE_MIN;
            } else
            {
                removeTime = this.ActiveStyleArgs.DeleteTimeout;
            }
        }

        public string GetButtonText(int idx)
        {
            // idx must lie in 0..ButtonNum-1; any other index makes the list indexer throw
            // ArgumentOutOfRangeException.
            return Buttons[idx]?.text;
        }

        public Tizen.Applications.AppControl GetBtnAction(int idx)
        {
            // The default OK button has no action, so null is returned for it without indexing.
            if (this.HasDefaultButton)
            {
                return null;
            }
            return Buttons[idx]?.action;
        }

        private class ButtonInfo
        {
            public string text;
            public Tizen.Applications.AppControl action;

            public ButtonInfo(string text, Tizen.Applications.AppControl action)
            {
                // Null or empty button text becomes a single space.
                this.text = string.IsNullOrEmpty(text) ? " " : text;
                this.action = action;
            }

            public static ButtonInfo CreateDefaultButtonInfo()
            {
                return new ButtonInfo(NotificationAppTextResources.Resources.COM_SID_OK, null);
            }
        }

        public int CompareTo(NotificationInfo other)
        {
            // The comparison is reversed so that newer notifications sort first. With this at 100
            // ticks and other at 200, 200.CompareTo(100) is 1, which places this after other.
            return other.CreateTime.CompareTo(CreateTime);
        }
        //============private member functions END============

        public enum ItemTypeEnum
        {
            /// <summary>
            /// Undefined = -99 matches the sentinel used by the timeout caches; ItemType assigns
            /// only None and OngoingProgress.
            /// </summary>
            Undefined = -99,
            None = 0,
            SingleEvent = 1,
            Thumbnail = 3,
            OngoingEvent = 4,
            OngoingProgress = 5,
        }
        
        public enum ItemValueTypeEnum
        {
            Undefined = -99,
            Percent = 0,
            Time = 1,
            PendingBar = 2,
            None = 3,
        }
    }
}
