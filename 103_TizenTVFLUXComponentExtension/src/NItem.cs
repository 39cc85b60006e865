/*
 * Holds shared constants and two plain message classes with public fields and no logic. MainEvent
 * carries a type (bind, unbind, landing finished, page size changed), a renderUID, and either a
 * component uid with position, scale and flags, or a group and item index pair. RenderEvent
 * carries a requestType plus one payload struct per kind of change: insert, remove, update, move,
 * bridge, edit mode and direction.
 */
namespace Tizen.TV.FLUX.Component.Extension
{
    using System;
    using Component = Tizen.TV.FLUX.Component.Component;

    /// <summary>
    /// EPSILON and TOLERANCE are float comparison margins; the two heights are pixel sizes.
    /// </summary>
    internal static class Globals
    {
        public const float EPSILON = 0.000001f;
        public const float TOLERANCE = 0.001f;
        
        public static readonly int PERF_ITEM_HEIGHT = 36;     // 36px
        public static readonly int NORMAL_ITEM_HEIGHT = 26;     // 26px
    }



    
    internal class MainEvent
    {
        public enum EType
        {
            BIND_COMPONENT=0,
            UNBIND_COMPONENT,
            BIND_GROUPNAME,
            UNBIND_GROUPNAME,
            LANDING_FINISH,
            PAGE_SIZE_CHANGED,
            UNDEFINED,
        }

        /// <summary>
        /// Only the constructor that takes every field sets scale; the others leave it at 0. The
        /// parameterless constructor sets it to 1.0.
        /// </summary>
        public int           inc;
        public EType      type;
        public int           renderUID ;
        
        public int           uid; // for Component
        
        /// <summary>
        /// -1 in groupIndex or itemIndex means the index was not given. Only the group/item
        /// constructor sets both.
        /// </summary>
        public int groupIndex = -1; // for Component

        public int itemIndex = -1; // for Component

        public int           x; // for Component
        public int           y; // for Component
        public float        scale; // for Component
        public bool         divider = false; // for GroupName
        
        public bool asyncBind = false;
        
        public bool isRemove = false;
        
        public struct Rect
        {
            public int right;
            public int left;
        }

        public Rect rect;

        public MainEvent()
        {
            type = EType.UNDEFINED;
            uid = 0;
            x = 0;
            y = 0;
            scale = 1.0f;
            divider = false;
            asyncBind = false;
        }

        /// <summary>
        /// Sets only renderUID and type, so uid, x and y stay 0 and both indices stay -1.
        /// </summary>
        public MainEvent(int _renderUID, EType _type)
        {
            this.renderUID = _renderUID;
            this.type = _type;
        }

        public MainEvent(int _renderUID, EType _type, int _uid)
        {
            this.renderUID = _renderUID;
            this.type = _type;
            this.uid = _uid;
        }

        /// <summary>
        /// isRemove is set only here; every other constructor leaves it false.
        /// </summary>
        public MainEvent(int _renderUID, EType _type, int _uid, bool _isRemove)
        {
            this.renderUID = _renderUID;
            this.type = _type;
            this.uid = _uid;
            this.isRemove = _isRemove;
        }
        
        public MainEvent(int _renderUID, EType _type, int _uid, int _x, int _y, float _scale, bool _divider, bool _asyncBind = false)
        {
            this.renderUID = _renderUID;
            this.type = _type;
            this.uid = _uid;
            this.x = _x;
            this.y = _y;
            this.scale = _scale;
            this.divider = _divider;
            this.asyncBind = _asyncBind;
        }
        

        public MainEvent(int _renderUID, EType _type, int _groupIndex, int _itemIndex)
        {
            this.renderUID = _renderUID;
            this.type = _type;
            this.groupIndex = _groupIndex;
            this.itemIndex = _itemIndex;
        }


    }





    
    /// <summary>
    /// requestType decides which payload field a reader should use. The other payload structs keep
    /// their default values.
    /// </summary>
    internal class RenderEvent
    {
        public enum EType
        {
            INSERT = 0,
            REMOVE,
            UPDATE,
            MOVE,
            COMPLETE_BIND_COMPONENT,
            COMPLETE_BIND_GROUP_NAME,
            COMPLETE_BIND_GROUPDIVIDER,
            BIND_BRIDGE,
            UNBIND_BRIDGE,
            UPDATE_GROUPNAME,
            RESET_ITEMS,
            EDIT_MODE_PREPARE,
            EDIT_MODE_START,
            EDIT_MODE_END,
            UI_DIRECTION_CHANGED,
            RESET_FOCUS
        }

        public EType requestType;

        public int indexGroup;
        public int indexItem;
        public int linearIndex;
        
        public struct Bridge
        {
            public int renderUID;
        }

        public Bridge bridge;

        
        public struct ConnectComponent
        {
            public uint componentId;
            public int width;
            public int height;
        }

        public ConnectComponent connectComponent;
        
        public ConnectComponent divider;

        
        public struct DisconnectComponent
        {
            public System.Object item;
            public Component component;
        }

        public DisconnectComponent disconnectComponent;


        
        /// <summary>
        /// uid, width and height are parallel arrays, and count tells how many entries are meant.
        /// </summary>
        public struct Insert
        {
            public int count;
            public int[] uid;
            public int[] width;
            public int[] height;
        }

        public Insert insert;

        
        public struct Move
        {
            public int from;
            public int to;
        }

        public Move move;



        
        public struct Remove
        {
            public int groupIndex;
            public bool removeGroup;
        }

        public Remove remove;

        
        public struct Update
        {
            
            public uint compId;
            public int width;
            public int height;
            public bool morphingOn;
        }

        public Update update;

        public bool enableMotion = false;
        
        public int editModeGap = 0;

        /// <summary>
        /// -1 in either edit-mode index means no range was set.
        /// </summary>
        public int editModeStartIndex = -1;
        public int editModeEndIndex = -1;

        /// <summary>
        /// Starts fully opaque at 1.0.
        /// </summary>
        public float editModeOpacity = 1.0f;
        public int uid;

        public UIDirection uiDirection;
    }


}
