/*
 * Holds one broadcast program event: its ids, local and UTC times, flags, CRIDs, raw descriptor
 * data and texts, with each field marked by the Tag it is marshalled under. The texts live in
 * containTexts, one slot per TextType value. Every text accessor goes through GetText,
 * GetTextWithoutIgnoredSymbols or TextLength, which index that list and fall back to false or 0
 * when the slot is missing or null. The ISpecialMarshal entry points must run first: they store
 * the serializer or deserializer in a field, which SerializeRunnerTypes and DeserializePremitive
 * then use, and hand the whole object to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class ProgramData : ISpecialMarshal
    {
        /// <summary>
        /// Invalid is -1, so Video starts at 0 and Max equals the count of real kinds, 4.
        /// </summary>
        public enum ComponentType
        {
            Invalid = -1,
            Video,
            Audio,
            Caption,
            SuperImpose,
            Max
        }


        /// <summary>
        /// Members are numbered consecutively from 0, so inserting or reordering one changes the
        /// number of every later tag.
        /// </summary>
        public enum Tag
        {
            ServiceId = 0,
            EventId ,
            StartTime ,
            Duration ,
            UTCStartTime,
            UTCDuration ,
            Text ,
            EITTableId ,
            EITNumber ,
            FreeCAMode ,
            Language ,
            RunningState ,
            ProgramCRId ,
            SeriesCRId ,
            RecommendationCRId ,
            DescriporRAWDataLength,
            DescriporRAWDataBuffer,
            DescriporRAWDataTableId,
            TransportStreamId ,
            OriginalNetworkId ,
            ProgramCompareData,
            GuidanceType,
            ContentInfo,
            UserInfo,
            PDSD ,
            ServiceProfile ,
            ExtendedEventItemVertor,
            EPGRAWState ,
            ShortEventTextLen,
            ExtendedTextIgnoredSymbolsLen
        }

        /// <summary>
        /// Characters that GetTextWithoutIgnoredSymbols drops from a text; it calls Contains on
        /// this list once for each character.
        /// </summary>
        private List<Char> UNICODE_REPLACE = new List<Char>
        {
            '\u00AD',//soft hyphen
	        '\u007F'//delete
        };

        /// <summary>
        /// Both stay null until Serialize or Deserialize stores the one passed in. Neither is
        /// cleared afterwards, and Clone copies both references into the copy.
        /// </summary>
        private Serializer serializer;
        private Deserializer deserializer;

        /// <summary>
        /// Each field below carries the Tag value that names it in the marshalled stream.
        /// </summary>
        [Tag(Tag.ServiceId)]
        private ulong serviceId;
        [Tag(Tag.EventId)]
        private ushort eventId;
        [Tag(Tag.StartTime)]
        private uint starttime;
        [Tag(Tag.Duration)]
        private uint duration;
        [Tag(Tag.UTCStartTime)]
        private uint utcStarttime;
        [Tag(Tag.UTCDuration)]
        private uint utcDuration;
        [Tag(Tag.EITTableId)]
        private Int32 eitTableId;
        [Tag(Tag.EITNumber)]
        private byte eitNumber;
        [Tag(Tag.FreeCAMode)]
        private byte free_ca_mode;
        [Tag(Tag.Language)]
        private uint language;
        [Tag(Tag.RunningState)]
        private RunningStatus running_state;
        [Tag(Tag.DescriporRAWDataLength)]
        private ushort DescriptorRawDataLength;//The length of DescriptorRawDataBuffer
        [Tag(Tag.DescriporRAWDataTableId)]
        private Int32 DescriptorRawDataTableId;//The Table Id for the descriptor raw data.
        [Tag(Tag.TransportStreamId)]
        private ushort TransportStreamId;
        [Tag(Tag.OriginalNetworkId)]
        private ushort OriginalNetworkId;
        [Tag(Tag.GuidanceType)]
        private uint guidanceType;
        [Tag(Tag.PDSD)]
        private uint PDSD;
        [Tag(Tag.ServiceProfile)]
        private ServiceProfile ServiceProfile;
        [Tag(Tag.ShortEventTextLen)]
        private uint ShortTextLen;
        [Tag(Tag.ExtendedTextIgnoredSymbolsLen)]
        private uint extendedTextIgnoredSymbolsLen;

        /// <summary>
        /// Indexed by (int)TextType. The list may be shorter than the TextType range and any slot
        /// may be null; the text accessors treat both cases as no text.
        /// </summary>
        [Tag(Tag.Text)]
        private List<string> containTexts = new List<string>();

        [Tag(Tag.ProgramCRId)]
        private string programCRID;
        [Tag(Tag.SeriesCRId)]
        private List<string> seriesCRID = new List<string>();
        [Tag(Tag.RecommendationCRId)]
        private List<string> recdCRID = new List<string>();
        [Tag(Tag.DescriporRAWDataBuffer)]
        private string DescriptorRawDataBuffer;
        [Tag(Tag.ProgramCompareData)]
        private ProgramComponentData ProgComp;
        [Tag(Tag.ContentInfo)]
        private List<ushort> Contents = new List<ushort>();
        [Tag(Tag.UserInfo)]
        private List<ushort> Users = new List<ushort>();
        [Tag(Tag.ExtendedEventItemVertor)]
        private List<EventItem> extended_event_item_vector;
        [Tag(Tag.EPGRAWState)]
        private EPGRawState EpgRawState;

        public ulong ServiceId { get => serviceId; }
        public ushort EventId { get => eventId; }
        public uint StartTime { get => starttime; }
        /// <summary>
        /// Plain uint addition, so a start of 3600 with a duration of 1800 gives 5400. In an
        /// unchecked context, a sum past uint.MaxValue wraps around.
        /// </summary>
        public uint EndTime { get => starttime + duration; }
        public uint Duration { get => duration; }
        public uint UtcStartTime { get => utcStarttime; }
        public uint UtcEndTime { get => utcStarttime + utcDuration; }
        public uint UtcDuration { get => utcDuration; }

        /// <summary>
        /// size is both input and output: the caller passes how many characters it accepts, and on
        /// full success it receives the title's length. See GetText for the truncated case.
        /// </summary>
        public bool Title(ref string title, ref int size)
        {
            return GetText(ref title, ref size, TextType.Title);
        }

        public uint TitleLength()
        {
            return TextLength(TextType.Title);
        }

        public bool ExtendedText(ref string text, ref int size)
        {
            bool ret;
            // A nonzero ignored-symbols length switches to the filtered path, which strips soft
            // hyphens and delete characters before the size check.
            if (extendedTextIgnoredSymbolsLen != 0)
            {
                ret = GetTextWithoutIgnoredSymbols(ref text, ref size, TextType.ExtendedText);
            }
            else
            {
                ret = GetText(ref text, ref size, TextType.ExtendedText);
            }
            return ret;
        }

        public uint ExtendedTextLength()
        {
            // Subtracts half the ignored-symbols count, using integer division, from the raw
            // character count: 40 - 6 / 2 = 37, and 7 / 2 also subtracts 3. The uint result wraps
            // if that half exceeds the raw length.
            return TextLength(TextType.ExtendedText) -
                extendedTextIgnoredSymbolsLen / 2;
        }

        public bool ExtendedTextWithIgnoredSymbols(ref string text, ref int size)
        {
            // Returns the extended text unfiltered, whatever extendedTextIgnoredSymbolsLen holds.
            return GetText(ref text, ref size, TextType.ExtendedText);
        }

        public uint ExtendedTextWithIgnoredSymbolsLength()
        {
            return TextLength(TextType.ExtendedText);
        }

        public bool ShortText(ref string text, ref int size)
        {
            // A zero ShortTextLen yields an empty text and false without touching size; otherwise
            // it follows the same two paths as ExtendedText.
            if (ShortTextLen == 0)
            {
                text = string.Empty;
                return false;
            }
            bool ret;
            if (extendedTextIgnoredSymbolsLen != 0)
            {
                ret = GetTextWithoutIgnoredSymbols(ref text, ref size, TextType.ExtendedText);
            }
            else
            {
                ret = GetText(ref text, ref size, TextType.ExtendedText);
            }
            return ret;
        }

        public uint ShortTextLength()
        {
            // Halves the stored value with integer division, so both 24 and 25 give 12.
            return ShortTextLen / 2;
        }

        public bool GetGuidance(ref string Guidance, ref int size)
        {
            return GetText(ref Guidance, ref size, TextType.GuidanceDesc);
        }

        public uint GuidanceLength()
        {
            return TextLength(TextType.GuidanceDesc);
        }

        private uint GetGuidanceType()
        { return guidanceType; }

        private bool FreeCAMode()
        {
            // Only the value 1 counts as true; 0, 2 or any other byte gives false.
            return free_ca_mode == 1 ? true : false;
        }

        private uint Language()
        {
            return language;
        }

        private RunningStatus GetRunningStatus()
        {
            return running_state;
        }

        private bool GetProgramCRID(ref string out_crid)
        {
            out_crid = programCRID;
            // True only when the stored CRID is non-empty.
            return out_crid.Length != 0;
        }

        private bool GetCRIDs(List<string> out_crids, CRIDType in_type)
        {
            // Each known type clears out_crids before filling it, while an unknown type returns
            // false and leaves the list untouched. ProgramCRID adds exactly one entry, even when
            // that CRID is null or empty.
            switch (in_type)
            {
                case CRIDType.ProgramCRID:
                    out_crids.Clear();
                    out_crids.Add(programCRID);
                    break;
                case CRIDType.SeriesCRID:
                    out_crids.Clear();
                    out_crids.AddRange(seriesCRID);
                    break;
                case CRIDType.RecommendationCRID:
                    out_crids.Clear();
                    out_crids.AddRange(recdCRID);
                    break;
                default:
                    return false;
            }
            return true;
        }

        private bool SetDescriptorRawDataBuffer(string strBuffer, ushort buffer_length, Int32 table_id_for_parsing)
        {
            // Resetting first means rejected input, a null buffer or zero length, leaves a cleared
            // state with table id -1 instead of the previous buffer.
            DescriptorRawDataBuffer = null;
            DescriptorRawDataLength = 0;
            DescriptorRawDataTableId = -1;
            if ((strBuffer != null) && (buffer_length > 0))
            {
                DescriptorRawDataBuffer = strBuffer;
                DescriptorRawDataLength = buffer_length;
                DescriptorRawDataTableId = table_id_for_parsing;
            }
            return false;
        }
        private uint TextLength(TextType type)
        {
            // There is no lower-bound check, so a negative index fails in the indexer below and
            // reaches the catch, which returns 0.
            int index = (int)type;
            if (index >= containTexts.Count)
            {
                Logger.Error($"containTexts doesn't contain the content, type={type}, texttype={index}, size={containTexts.Count}");
                return 0;
            }

            try
            {
                if (containTexts[index] == null)
                {
                    return 0;
                }
                // The length is in UTF-16 code units, as string.Length counts them, with no
                // ignored-symbol adjustment.
                return (uint)containTexts[index].Length;
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: {e}, type={type}, texttype={index}, size={containTexts.Count}");
                return 0;
            }
        }

        private bool GetText(ref string text, ref int Length, TextType type)
        {
            // Types outside the range from Title up to, but not including, All are rejected before
            // Length is touched.
            if (type < TextType.Title || type >= TextType.All)
            {
                return false;
            }

            int index = (int)type;
            if (index >= containTexts.Count)
            {
                Logger.Error($"containTexts doesn't contain the content, type={type}, texttype={index}, size={containTexts.Count}");
                Length = 0;
                return false;
            }
            try
            {
                if (containTexts[index] == null)
                {
                    Length = 0;
                    return false;
                }
                // A capacity smaller than the text returns its first Length characters and false,
                // leaving Length as given. For "Evening News" (12 chars) with Length 7, the caller
                // gets "Evening"; with 12 or more it gets the whole text, Length 12 and true. A
                // negative Length makes Substring throw, which the catch turns into Length 0 and
                // false.
                if (Length < containTexts[index].Length)
                {
                    text = containTexts[index].Substring(0, Length);
                    return false;
                }
                text = containTexts[index];
                Length = containTexts[index].Length;
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: {e}, type={type}, texttype={index}, size={containTexts.Count}");
                Length = 0;
                return false;
            }
        }

        /// <summary>
        /// Like GetText, an index beyond containTexts is logged and returns false with length 0.
        /// </summary>
        private bool GetTextWithoutIgnoredSymbols(ref string text, ref int length, TextType type)
        {
            int index = (int)type;
            if (index >= containTexts.Count)
            {
                Logger.Error($"containTexts doesn't contain the content, type={type}, texttype={index}, size={containTexts.Count}");
                length = 0;
                return false;
            }

            var containString = containTexts[index];
            try
            {
                if (containString == null)
                {
                    length = 0;
                    return false;
                }
                // Copies every character not in UNICODE_REPLACE, so a 10-character text holding
                // one soft hyphen becomes 9 characters, and the size check below applies to the
                // filtered length.
                StringBuilder strBuffer = new StringBuilder(containString.Length);
                for (int i = 0; i < containString.Length; i++)
                {
                    if (!UNICODE_REPLACE.Contains(containString[i]))
                    {
                        strBuffer.Append(containString[i]);
                    }
                }

                containString = strBuffer.ToString();


                if (length < containString.Length)
                {
                    text = containString.Substring(0, length);
                    return false;
                }

                text = containString;
                length = containString.Length;

                // Unlike GetText, an empty result gives false, so a text made only of ignored
                // characters returns an empty string, length 0 and false.
                return length != 0;
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: {e}, type={type}, texttype={index}, size={containTexts.Count}");
                length = 0;
                return false;
            }
        }

        /// <summary>
        /// Value fields and strings are copied directly. The text, CRID, content and user lists
        /// become new lists holding the same elements, and ProgComp and each event item are copied
        /// through their own Clone; a null ProgComp or null item vector stays null in the copy.
        /// EpgRawState, ServiceProfile, the serializer and the deserializer are assigned directly,
        /// so the copy shares them wherever they are reference types.
        /// </summary>
        public object Clone()
        {
            var that = new ProgramData();

            that.serviceId = serviceId;
            that.eventId = eventId;

            that.starttime = starttime;
            that.duration = duration;

            that.utcStarttime = utcStarttime;
            that.utcDuration = utcDuration;

            that.eitTableId = eitTableId;
            that.eitNumber = eitNumber;
            that.free_ca_mode = free_ca_mode;
            that.language = language;
            that.running_state = running_state;
            that.DescriptorRawDataLength = DescriptorRawDataLength;
            that.DescriptorRawDataTableId = DescriptorRawDataTableId;
            that.TransportStreamId = TransportStreamId;
            that.OriginalNetworkId = OriginalNetworkId;
            that.guidanceType = guidanceType;
            that.PDSD = PDSD;
            that.ServiceProfile = this.ServiceProfile;
            that.ShortTextLen = ShortTextLen;

            that.containTexts = new List<string>(containTexts);
            that.programCRID = programCRID;
            that.seriesCRID = new List<string>(seriesCRID);
            that.recdCRID = new List<string>(recdCRID);
            that.DescriptorRawDataBuffer = DescriptorRawDataBuffer;
            that.extendedTextIgnoredSymbolsLen = extendedTextIgnoredSymbolsLen;
            if (ProgComp != null)
            {
                that.ProgComp = ProgComp.Clone() as ProgramComponentData;
            }
            that.Contents = new List<ushort>(Contents);
            that.Users = new List<ushort>(Users);

            if (extended_event_item_vector != null)
            {
                that.extended_event_item_vector = extended_event_item_vector.Select(item => (EventItem)item.Clone()).ToList();
            }

            that.EpgRawState = EpgRawState;

            that.serializer = serializer;
            that.deserializer = deserializer;

            return that;
        }

        internal void SerializeRunnerTypes(TagAttribute objTagData, object obj)
        {
            Type type = obj.GetType();
            if (type.Equals(typeof(string)))
            {

                long pos_prehead = serializer.GetStreamPosition();
                serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                // A string leaf is written as a header, a length placeholder and the UTF-16 text.
                // The placeholder is then overwritten with stream length minus its position minus
                // 4: if it sits at position 100 and the stream ends at 110, the value 6 is
                // written.
                pos_prehead = serializer.GetStreamPosition();
                serializer.WriteDummyLength();
                serializer.WriteStringUTF16(obj as String);
                serializer.Writelenth(pos_prehead, (int)(serializer.GetStreamLength() - pos_prehead) - 4);
            }
            else
            {
                // Non-string values, including this whole object when Serialize passes it, are
                // left to the serializer's own SerializeRunnerTypes.
                serializer.SerializeRunnerTypes(objTagData, obj);
            }
        }

        void ISpecialMarshal.Serialize(Serializer serializer , TagAttribute attr)
        {
            // The field is kept after the call, unlike ServiceData, which clears it, so the
            // serializer stays reachable through this object and any clone.
            this.serializer = serializer;
            SerializeRunnerTypes(attr, this);
            ///c# don't need auto write interrupt header
        }

        internal object DeserializePremitive(Type type)
        {
            // Strings are read as a header, a length, then UTF-16 text of that length, mirroring
            // the string branch of SerializeRunnerTypes; other types go to the deserializer.
            if (type.Equals(typeof(string)))
            {
                Logger.Debug("");
                deserializer.DeserializeHeader();
                int length = deserializer.DeserializeLen();
                return deserializer.DeserializeStringUTF16(length);
            }
            else return deserializer.DeserializePremitive(type);
        }

        void ISpecialMarshal.Deserialize(Deserializer deserializer)
        {
            // Stored before the run so that DeserializePremitive reads from the same deserializer;
            // the field is not cleared afterwards.
            this.deserializer = deserializer;
            this.deserializer.DeserializeRunnerTypes(this);
        }
    }
}
