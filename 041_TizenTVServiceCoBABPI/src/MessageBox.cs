/*
 * Describes a modal message box and hands it to the shared BPI instance for display. The box holds
 * a title, contents, buttons, the focused button, a dim, a time-out, and an optional image, icon
 * and extra lines. Its type is either set explicitly or derived once from which optional parts are
 * present, and Show fixes the type before passing the box on.
 */
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

using Tizen.TV.Service.CoBA.Common;

using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class MessageBox
    {
        public enum MsgType
        {
            Undefined = 0,
            Basic = 1,
            CustomImage = 2,
            CustomRoutine = 3,
            CustomNudge = 4,
            SmartTV = 5,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            DEFAULT = Basic,
            CUSTOM_IMAGE = CustomImage,
            NUDGE_POPUP = CustomNudge,
            ACCOUNT_NUDGE = CustomNudge,
        };

        /// <summary>
        /// Stays at -1 until a caller sets it, since nothing in this class assigns it.
        /// </summary>
        public int ID { get; set; } = -1;

        public class Button
        {
            public delegate void ButtonSelectHandler();

            private string text;
            private ButtonSelectHandler handler = null;

            public Button(string text, ButtonSelectHandler handler = null)
            {
                FSPrivilegeUtil.PrivilegeChecker();
                this.text = text;

                // A null handler leaves the delegate null, so Handler() then returns null and
                // callers must check for null before invoking it.
                if (handler != null)
                    this.handler += handler;
            }

            public string Text()
            {
                return text;
            }

            public ButtonSelectHandler Handler()
            {
                return handler;
            }
        }

        private string title;
        private string contents;
        private DimType dim;
        private List<string> extraContents = null;
        private string imagePath = null;
        private string iconPath = null;
        private List<Button> listButtons = new List<Button>();
        private int focusButtonIndex = 0;

        private MsgType type = MsgType.Undefined;

        public MessageBox(string title, string contents, List<Button> listButtons, int focusButtonIndex = 0, DimType dim = DimType.Gray)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.title = title;
            this.contents = contents;
            // Stores the caller's list itself rather than a copy, so later changes to that list
            // show up in ListButtons.
            this.listButtons = listButtons;
            this.focusButtonIndex = focusButtonIndex;
            this.dim = dim;
        }

        /// <summary>
        /// The form the CoBA engine (120) calls: a dim and a time-out (0 = none).
        /// </summary>
        public MessageBox(string title, string contents, List<Button> listButtons, DimType dimType, int timeOut = 0, int focusButtonIndex = 0)
            : this(title, contents, listButtons, focusButtonIndex, dimType)
        {
            // The chained constructor runs first, and then the time-out is set here, where 0 means
            // no time-out.
            this.timeOut = timeOut;
        }

        private int timeOut = 0;

        public int TimeOut()
        {
            return timeOut;
        }

        public string Title()
        {
            return title;
        }

        public string Contents()
        {
            return contents;
        }

        public List<Button> ListButtons()
        {
            return listButtons;
        }

        public int FocusButtonIndex()
        {
            return focusButtonIndex;
        }

        public string Image()
        {
            return imagePath;
        }

        public string Icon()
        {
            return iconPath;
        }

        /// <summary>
        /// Derives the type only while it is Undefined, then caches it. An icon wins over
        /// everything; an image gives CustomImage, or CustomNudge when extra contents were set;
        /// anything else gives Basic. For example, an image plus SetExtraContents gives
        /// CustomNudge, and adding an icon before the first call gives CustomRoutine instead. After
        /// the first call, later setter changes no longer alter the type unless SetType(Undefined)
        /// resets it.
        /// </summary>
        public MsgType Type()
        {
            if (type == MsgType.Undefined)
            {
                // Paths that are empty or only whitespace count as absent.
                if (!string.IsNullOrWhiteSpace(iconPath))
                {
                    type = MsgType.CustomRoutine;
                }
                else if (!string.IsNullOrWhiteSpace(imagePath))
                {
                    type = MsgType.CustomImage;
                    if (extraContents != null)
                    {
                        type = MsgType.CustomNudge;
                    }
                }
                else
                {
                    type = MsgType.Basic;
                }
            }
            return type;
        }

        public List<string> ExtraContents()
        {
            return extraContents;
        }

        public DimType GetDimType()
        {
            return dim;
        }

        public void SetImage(string imagePath)
        {
            this.imagePath = imagePath;
        }

        public void SetIconImage(string iconPath)
        {
            this.iconPath = iconPath;
        }

        public void SetType(MsgType type)
        {
            this.type = type;
        }

        public void SetExtraContents(List<string> listContents)
        {
            // Copies the list, so the caller can keep reusing its own. A null argument makes the
            // List constructor throw.
            this.extraContents = new List<string>(listContents);
        }

        public void Show()
        {
            // Called for its side effect of fixing the derived type before the BPI reads the box.
            // GetInstance must already hold an instance, set by AllocInstance or SetInstance.
            Type();
            BPIFactory.GetInstance().ShowMessageBox(this);
        }
    }
}
