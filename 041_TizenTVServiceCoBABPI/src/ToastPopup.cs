/*
 * Describes a short toast message and hands it to the shared BPI instance for display. It holds a
 * type, a screen position, a time-out, and optional foreground and background image URLs. Each
 * constructor fills in more of these, and anything not given keeps its default.
 */
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

using Tizen.TV.Service.CoBA.Common;

using System;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class ToastPopup
    {
        /// <summary>
        /// Bottom is fixed at 4, the next value after Setting, and BOTTOM is an alias for the same
        /// value.
        /// </summary>
        public enum Position
        {
            Center,
            Banner,
            TopLeft,
            Setting,
            // Names the Setting package (006) uses.
            Bottom = 4,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            BOTTOM = Bottom,
        }

        /// <summary>
        /// Toast and IMAGE_TOP_TEXT_BOTTOM are new values, 2 and 3, not aliases of Always or Debug.
        /// </summary>
        public enum Type
        {
            Always,
            Debug,
            // Names the Setting package (006) uses.
            Toast = 2,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            IMAGE_TOP_TEXT_BOTTOM = 3,
        }

        private string message;
        private string imageUrl = null;
        private string bgImageUrl = null;
        /// <summary>
        /// The defaults are the Always type, the Center position and a time-out of 0. Both image
        /// URLs start null and are set only through their setters.
        /// </summary>
        private Type type = Type.Always;
        private Position position = Position.Center;
        /// <summary>
        /// Unsigned, so a negative time-out cannot be given.
        /// </summary>
        private uint timeout = 0;

        public ToastPopup(string message)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.message = message;
        }

        public ToastPopup(string message, Type type)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.message = message;
            this.type = type;
        }

        public ToastPopup(string message, Type type, Position position)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.message = message;
            this.type = type;
            this.position = position;
        }

        public ToastPopup(string message, Type type, Position position, uint timeout)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            this.message = message;
            this.type = type;
            this.position = position;
            this.timeout = timeout;
        }

        public string Message()
        {
            return message;
        }

        public Type ToastType()
        {
            return type;
        }

        public Position ToastPosition()
        {
            return position;
        }

        public uint Timeout()
        {
            return timeout;
        }

        public string ImageUrl()
        {
            return imageUrl;
        }

        public void SetImageUrl(string imageUrl)
        {
            this.imageUrl = imageUrl;
        }

        public string BGImageUrl()
        {
            return bgImageUrl;
        }

        public void SetBGImageUrl(string bgImageUrl)
        {
            this.bgImageUrl = bgImageUrl;
        }

        public void Show()
        {
            // Always routes through ShowToastPopup, whatever the type; nothing here calls
            // ShowToastDebugPopup on BPIBase.
            BPIFactory.GetInstance().ShowToastPopup(this);
        }
    }
}
