using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class HybridSBT
    {
        public enum Tag
        {
            SBTType,
            PID,
            CompositionPageID,
            AncillaryPageID,
            MagazineNumber,
            PageNumber,
            ComponentTag,
            SBTMode,
            Language
        };

        public HybridSBT()
        {
            // A new object is marked as invalid: pid 65535 is the largest UInt16, and sbtMode is
            // set to SBTType.MAX.
            sbtType = EHybridSBTType.Invalid;
            pid = 65535;
            compPageId = 0;
            ancPageId = 0;
            magazine = 0;
            page = 0;
            componentTag = 0;
            sbtMode = SBTType.MAX;
            language = LanguageCode.Unknown;
        }

        [TagAttribute(Tag.SBTType)]
        private EHybridSBTType _sbtType;
        [TagAttribute(Tag.PID)]
        private UInt16 _pid;
        [TagAttribute(Tag.CompositionPageID)]
        private UInt16 _compPageId;
        [TagAttribute(Tag.AncillaryPageID)]
        private UInt16 _ancPageId;
        [TagAttribute(Tag.MagazineNumber)]
        private byte _magazine;
        [TagAttribute(Tag.PageNumber)]
        private byte _page;
        [TagAttribute(Tag.ComponentTag)]
        private byte _componentTag;
        [TagAttribute(Tag.SBTMode)]
        private SBTType _sbtMode;
        [TagAttribute(Tag.Language)]
        private LanguageCode _language;

        public EHybridSBTType sbtType
        {
            get { return _sbtType; }
            set { _sbtType = value; }
        }

        //!< Value of the PID field
        public UInt16 pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        //!< Value of the Composition page number
        public UInt16 compPageId
        {
            get { return _compPageId; }
            set { _compPageId = value; }
        }

        //!< Value of the Ancillary page number
        public UInt16 ancPageId
        {
            get { return _ancPageId; }
            set { _ancPageId = value; }
        }

        //!< Value of the Magazine number
        public byte magazine
        {
            get { return _magazine; }
            set { _magazine = value; }
        }

        //!< Value of the Page number
        public byte page
        {
            get { return _page; }
            set { _page = value; }
        }

        //!< Value of the Component tag
        public byte componentTag
        {
            get { return _componentTag; }
            set { _componentTag = value; }
        }

        //!< Value of the Subtitling type
        public SBTType sbtMode
        {
            get { return _sbtMode; }
            set { _sbtMode = value; }
        }

        public LanguageCode language
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Compares field by field, but magazine is not part of the comparison, so two objects that
        /// differ only there are equal. A null operand is equal only to another null.
        /// </summary>
        public static bool operator ==(HybridSBT lhs, HybridSBT rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
                return true;
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
                return false;
            if ((lhs.sbtType == rhs.sbtType) && (lhs.pid == rhs.pid) && (lhs.compPageId == rhs.compPageId) &&
                    (lhs.ancPageId == rhs.ancPageId) && (lhs.page == rhs.page) && (lhs.componentTag == rhs.componentTag) &&
                    (lhs.sbtMode == rhs.sbtMode) && (lhs.language == rhs.language))
                return true;

            return false;
        }

        public static bool operator !=(HybridSBT lhs, HybridSBT rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            // Calls the operator, so Equals follows the same field rules, including ignoring
            // magazine.
            if (obj is HybridSBT)
                return (this == (HybridSBT)obj);
            else
                return false;
        }

        public override int GetHashCode()
        {
            // The hash comes from the fields compared by ==, so two objects that are equal by ==
            // get the same hash.
            return HashCode.Combine(sbtType, pid, compPageId, ancPageId, page, componentTag, sbtMode, language);
        }
    }
}
