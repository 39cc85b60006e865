/*
 * Marks serializable fields with a short tag number and adds a holder that pairs a raw pointer
 * with a type. Each enum overload stores its enum's numeric value, so tags are unique only within
 * one type and different types reuse the same small numbers. Fields such as those in
 * RectangleInformation carry this attribute, and the attribute is passed to the serializer when a
 * header is written.
 */
using System;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class TagAttribute : Attribute
    {
        /// <summary>
        /// The tag follows enum declaration order, not field order. For example,
        /// RectangleInformation.Tag.Height stores 2 and Width stores 3.
        /// </summary>
        public short Tag { get; set; }

        // Default constructor of class TagAttribute
        public TagAttribute() { }
        /// <summary>
        /// Takes a tag number directly, without going through an enum.
        /// </summary>
        public TagAttribute(short tag)
        {
            Tag = tag;
        }

        public TagAttribute(CommonTag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(ProgramData.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(MarshalableStringUTF8.StringTag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(MarshalableStringUTF16.StringTag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(CriteriaHelper.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(ServiceData.Tag tag)
        {
            Tag = (short)tag;
        }
        public TagAttribute(TvMode.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(EventItem.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(Component.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(ProgramComponentData.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(RectangleInformation.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(AudioInformation.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(VideoInformation.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(ResolutionInformation.Tag tag)
        {
            Tag = (short)tag;
        }

        public TagAttribute(HybridSBT.Tag tag)
        {
            Tag = (short)tag;
        }
    }
    /// <summary>
    /// Pairs an unmanaged pointer with the Type stored there, so the pointee can be interpreted
    /// later. It never frees the memory it points to.
    /// </summary>
    internal class ValueWrapper
    {
        public unsafe ValueWrapper(void* val, Type type)
        {
            Value = val;
            ValueType = type;
        }

        public unsafe void* Value
        {
            get;
            set;
        }

        public Type ValueType
        {
            get;
            set;
        }
    }
}
