/*
 * Holds programme data in shapes with fixed sizes. An event item keeps two 512-byte buffers with
 * separate lengths, a component keeps its tag, type and text, and the component data keeps four
 * slots, each a list of components. The buffer and array setters copy into the storage they
 * already have instead of replacing it. Each Clone builds a new object so that the copy shares no
 * buffers or lists with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class EventItem
    {
        /// <summary>
        /// Size of both buffers. A setter given a longer array throws, because Array.CopyTo needs
        /// room in the destination.
        /// </summary>
        private const int MAX_EVENT_ITEM_LENGTH = 512;

        public enum Tag
        {
            Item,
            ItemLength,
            ItemDesc,
            ItemDescLength,
        };

        /// <summary>
        /// Both buffers start all zero and both lengths start at 0.
        /// </summary>
        public EventItem()
        {
            _item = new byte[MAX_EVENT_ITEM_LENGTH];
            _itemLength = 0;
            _itemDesc = new byte[MAX_EVENT_ITEM_LENGTH];
            _itemDescLength = 0;

            for (int i = 0; i < MAX_EVENT_ITEM_LENGTH; i++)
            {
                _item[i] = 0;
                _itemDesc[i] = 0;
            }
        }

        [TagAttribute(Tag.Item)]
        private byte[] _item = new byte[MAX_EVENT_ITEM_LENGTH];

        [TagAttribute(Tag.ItemLength)]
        private ushort _itemLength;

        [TagAttribute(Tag.ItemDesc)]
        private byte[] _itemDesc = new byte[MAX_EVENT_ITEM_LENGTH];

        [TagAttribute(Tag.ItemDescLength)]
        private ushort _itemDescLength;

        /// <summary>
        /// The getter returns the internal array, so a caller who writes into it changes this item.
        /// </summary>
        public byte[] item
        {
            get
            {
                return _item;
            }
            set
            {
                if (_item == null)
                {
                    _item = new byte[MAX_EVENT_ITEM_LENGTH];
                }
                // Copies the contents, so a shorter value leaves the tail as it was. For example,
                // a 3-byte value overwrites bytes 0–2 and keeps bytes 3–511. itemLength is not
                // updated and must be set separately. A null value throws.
                value.CopyTo(_item, 0);
            }
        }

        /// <summary>
        /// Not checked against the buffer size, so it can exceed 512.
        /// </summary>
        public ushort itemLength
        {
            get
            {
                return _itemLength;
            }
            set
            {
                _itemLength = value;
            }
        }

        public byte[] itemDesc
        {
            get
            {
                return _itemDesc;
            }
            set
            {
                if (_itemDesc == null)
                {
                    _itemDesc = new byte[MAX_EVENT_ITEM_LENGTH];
                }
                value.CopyTo(_itemDesc, 0);
            }
        }

        public ushort itemDescLength
        {
            get
            {
                return _itemDescLength;
            }
            set
            {
                _itemDescLength = value;
            }
        }

        /// <summary>
        /// Copies both buffers byte by byte into the new object's own arrays, so later writes to
        /// either item do not affect the other.
        /// </summary>
        public object Clone()     /* making deep copy */
        {
            EventItem newObj = new EventItem();
            this.item.CopyTo(newObj.item, 0);
            newObj.itemLength = this.itemLength;
            this.itemDesc.CopyTo(newObj.itemDesc, 0);
            newObj.itemDescLength = this.itemDescLength;
            return newObj;
        }
    }

    public class Component
    {
        public enum Tag
        {
            ComponentTag,
            ComponentType,
            MultiSound,
            Quality,
            ComponentText,
            ComponentTextLength,
        };

        public Component()
        {
            componentTag = 0;
            componentType = 0;
            multiSound = 0;
            quality = 0;
            componentText = string.Empty;
            componentTextLen = 0;
        }

        [TagAttribute(Tag.ComponentTag)]
        private byte _componentTag;
        [TagAttribute(Tag.ComponentType)]
        private byte _componentType;
        [TagAttribute(Tag.MultiSound)]
        private int _multiSound;
        [TagAttribute(Tag.Quality)]
        private int _quality;
        [TagAttribute(Tag.ComponentText)]
        private string _componentText;
        [TagAttribute(Tag.ComponentTextLength)]
        private uint _componentTextLen;

        public byte componentTag
        {
            get { return _componentTag; }
            set { _componentTag = value; }
        }

        public byte componentType
        {
            get { return _componentType; }
            set { _componentType = value; }
        }

        public int multiSound
        {
            get { return _multiSound; }
            set { _multiSound = value; }
        }

        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        //!< Pointer to the component text
        public string componentText
        {
            get { return _componentText; }
            set { _componentText = value; }
        }

        public uint componentTextLen
        {
            get { return _componentTextLen; }
            set { _componentTextLen = value; }
        }

        /// <summary>
        /// Every field is a value type or an immutable string, so copying them one by one gives an
        /// independent object.
        /// </summary>
        public object Clone()     /* making deep copy */
        {
            Component newObj = new Component();

            newObj.componentTag = this.componentTag;
            newObj.componentType = this.componentType;
            newObj.multiSound = this.multiSound;
            newObj.quality = this.quality;
            newObj.componentText = this.componentText;
            newObj.componentTextLen = this.componentTextLen;

            return newObj;
        }
    }

    public class ProgramComponentData
    {
        public enum Tag
        {
            STLItem,
            Component,
        };

        public ProgramComponentData()
        {
        }

        [TagAttribute(Tag.Component)]
        private List<Component>[] _comp = new List<Component>[4];

        public List<Component>[] comp
        {
            get { return _comp; }
            set {
                    if (_comp == null)
                    {
                        _comp = new List<Component>[4];
                    }
                    // Copies only the list references into this object's array, so the lists stay
                    // shared with the caller. A value with more than four elements throws, and a
                    // shorter one leaves the remaining slots unchanged.
                    value.CopyTo(_comp, 0);
                }
        }

        public object Clone()     /* making deep copy */
        {
            ProgramComponentData newObj = new ProgramComponentData();

            // Null slots stay null in the copy. Each non-null slot gets a new list of cloned
            // components, so nothing is shared with the source.
            for (int i = 0; i < 4; i++)
            {
                if (this.comp[i] != null)
                {
                    newObj.comp[i] = this.comp[i].Select(item => (Component)item.Clone()).ToList();
                }
            }

            return newObj;
        }
    }
}
