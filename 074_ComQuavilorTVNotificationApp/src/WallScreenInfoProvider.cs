/*
 * Reads the wall-screen state, a JSON string stored under a vconf key, and turns it into
 * WallScreenState objects made of begin and end Conditions and a default virtual screen rectangle.
 * The singleton provider registers a vconf change callback on first access and raises
 * OnScreenStateChanged with each parsed state, while CurrentState reads and parses the key again
 * on every access. Condition maps JSON strings to enum values through static lookup tables, which
 * Init must fill before any Condition is built; the provider's constructor does this.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.System;

namespace Com.Quavilor.TV.NotificationApp
{
    public class WallScreenInfoProvider
    {
        private const string keyWallScreenState = "db/wallscreen/state";
        /// <summary>
        /// Held in a static field so the delegate passed to native vconf stays referenced for as
        /// long as the callback may be invoked.
        /// </summary>
        private static Vconf.VconfCallBack wallScreenStateChangeCallback;

        private static WallScreenInfoProvider instance;
        public static WallScreenInfoProvider Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WallScreenInfoProvider();
                }
                return instance;
            }
        }
        public event EventHandler<WallScreenState> OnScreenStateChanged;

        private WallScreenInfoProvider()
        {
            RegisterWallScreenStateChangeEvent();
            // Init fills the lookup tables that every Condition constructor reads, and skips any
            // table that is already built.
            WallScreenState.Condition.Init();
        }

        /// <summary>
        /// Each read queries vconf and parses the value anew; malformed JSON surfaces as
        /// InvalidOperationException.
        /// </summary>
        public WallScreenState CurrentState { get => new WallScreenState(GetWallStateJsonString()); }

        private void OnWallScreenStateChanged(IntPtr node, IntPtr userData)
        {
            VconfKeyNode keynode = Marshal.PtrToStructure<VconfKeyNode>(node);
            // The key's string value is read from the native node as an ANSI string.
            string wallScreenJsonString = Marshal.PtrToStringAnsi(keynode.strValue);
            WallScreenState state;
            try
            {
                state = new WallScreenState(wallScreenJsonString);
            }
            catch (InvalidOperationException e)
            {
                NotiLogger.Info(e.ToString());
                return;
            }
            OnScreenStateChanged?.Invoke(null, state);
        }

        private void RegisterWallScreenStateChangeEvent()
        {
            wallScreenStateChangeCallback = OnWallScreenStateChanged;
            Vconf.NotifyKeyChanged(keyWallScreenState, wallScreenStateChangeCallback, IntPtr.Zero);
        }
        private static string GetWallStateJsonString()
        {
            return Vconf.GetString(keyWallScreenState);
        }
    }
    public class WallScreenState
    {
        public readonly Condition begin;
        public readonly Condition end;
        public readonly VirtualScreenRect rect;

        public WallScreenState(string jsonString)
        {
            try
            {
                NotiLogger.Info(jsonString);

                // If JsonMapper yields null, all three fields stay null. Any exception inside,
                // such as an unknown enum name or a non-numeric coordinate, is rethrown wrapped in
                // InvalidOperationException.
                JsonData jsonData = JsonMapper.ToObject(jsonString);
                if(jsonData != null)
                {
                    begin = new Condition((JsonData)jsonData.GetValue("begin"));
                    end = new Condition((JsonData)jsonData.GetValue("end"));
                    rect = new VirtualScreenRect((JsonData)jsonData.GetValue("defaultvs_rect"));
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("failed to create instance", e);
            }
        }
        public WallScreenState(Condition begin, Condition end, VirtualScreenRect rect)
        {
            this.begin = begin;
            this.end = end;
            this.rect = rect;
        }
        public void Dump()
        {
            NotiLogger.Info(begin.ToString());
            NotiLogger.Info(end.ToString());
            NotiLogger.Info(rect.ToString());
        }

        public class Condition
        {
            private static Dictionary<string, State> stateTable;
            private static Dictionary<string, Style> styleTable;
            private static Dictionary<string, Mode> modeTable;
            public readonly State state;
            public readonly Style style;
            public readonly Mode mode;

            public enum State
            {
                Default,
                Normal,
                Eden,
            }
            public enum Style
            {
                Default,
                Full,
                Middle,
                PIG,
            }
            public enum Mode
            {
                Default,
                Art,
                Tv,
            }

            public static void Init()
            {
                // Each table maps an enum member's name to the member, for example "PIG" to
                // Style.PIG, so lookups are exact and case-sensitive.
                if (stateTable == null)
                {
                    stateTable = new Dictionary<string, State>();
                    foreach (State item in Enum.GetValues(typeof(State)))
                    {
                        stateTable.Add(item.ToString(), item);
                    }
                }
                if (styleTable == null)
                {
                    styleTable = new Dictionary<string, Style>();
                    foreach (Style item in Enum.GetValues(typeof(Style)))
                    {
                        styleTable.Add(item.ToString(), item);
                    }
                }
                if (modeTable == null)
                {
                    modeTable = new Dictionary<string, Mode>();
                    foreach (Mode item in Enum.GetValues(typeof(Mode)))
                    {
                        modeTable.Add(item.ToString(), item);
                    }
                }
            }
            public Condition(String state, String style, String mode)
            {
                // The indexer throws KeyNotFoundException for a name missing from its table, for
                // example "normal" in lower case.
                this.state = stateTable[state];
                this.style = styleTable[style];
                this.mode = modeTable[mode];
            }

            /// <summary>
            /// Example: {"state":"Normal","style":"Full","mode":"Tv"} gives State.Normal,
            /// Style.Full and Mode.Tv.
            /// </summary>
            public Condition(JsonData jsonData) : this(((object)(jsonData.GetValue("state"))).ToString(),
                                                        ((object)(jsonData.GetValue("style"))).ToString(),
                                                        ((object)(jsonData.GetValue("mode"))).ToString())
            {
            }

            public override string ToString()
            {
                return string.Format("state:{0} style:{1} mode:{2}", state, style, mode);
            }
        }

        public class VirtualScreenRect
        {
            public readonly int x;
            public readonly int y;
            public readonly int w;
            public readonly int h;

            public VirtualScreenRect(int x, int y, int w, int h)
            {
                this.x = x;
                this.y = y;
                this.w = w;
                this.h = h;
            }

            /// <summary>
            /// Each value is turned into text and then parsed, so a value of 1920 gives 1920, while
            /// text that is not a whole number throws FormatException.
            /// </summary>
            public VirtualScreenRect(JsonData jsonData) : this(Convert.ToInt32((((object)jsonData.GetValue("x")).ToString())),
                                                                Convert.ToInt32(((object)jsonData.GetValue("y")).ToString()),
                                                                Convert.ToInt32(((object)jsonData.GetValue("w")).ToString()),
                                                                Convert.ToInt32(((object)jsonData.GetValue("h")).ToString()))
            {
            }

            public override string ToString()
            {
                return string.Format("x:{0} y:{1} w:{2} h:{3}", x, y, w, h);
            }
        }
    }
}
