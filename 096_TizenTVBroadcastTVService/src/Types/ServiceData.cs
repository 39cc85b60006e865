/*
 * Keeps one service's attributes as a map from ServiceDataTag number to a boxed value, behind
 * typed getters and setters, and marshals that map as a nested tree. Serialization writes a
 * BranchList holding a TreeSize leaf and a TreeData leaf, and TreeData wraps a BranchMap with one
 * leaf per entry. Length placeholders are written first and backpatched once the entries are out.
 * Deserialization walks the same wrapper headers, then reads entries until the map's length is
 * used up, choosing each value's type from its node type and tag. Both directions hold the
 * serializer or deserializer in a field only for the duration of the call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Security;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public class ServiceData : ISpecialMarshal, IDisposable
    {
        /// <summary>
        /// Column names (ServiceDataTag values) that criteria fetch, filter and sort by.
        /// </summary>
        public static class FetchType
        {
            public const int CHANNEL_TYPE = (int)ServiceDataTag.ChannelType;
            public const int SERVICE_ID = (int)ServiceDataTag.ServiceID;
            public const int MAJOR = (int)ServiceDataTag.Major;
            public const int MINOR = (int)ServiceDataTag.Minor;
            public const int PROGRAMME_ID = (int)ServiceDataTag.ProgramNumber;
            public const int GROUP_ID = (int)ServiceDataTag.GroupID;
            public const int RF_INFO = (int)ServiceDataTag.Frequency;
            public const int SERVICE_NAME = (int)ServiceDataTag.ServiceName;
        }

        /// <summary>
        /// Values equal ServiceDataTag numbers, so CHANNEL_TYPE and SERVICE_ID match the same-named
        /// FetchType constants.
        /// </summary>
        public static class WhereType
        {
            public const int CHANNEL_TYPE = (int)ServiceDataTag.ChannelType;
            public const int SERVICE_ID = (int)ServiceDataTag.ServiceID;
        }

        public static class OrderByType
        {
            /// <summary>
            /// Same number as FetchType.MAJOR, since both come from ServiceDataTag.Major.
            /// </summary>
            public const int MAJOR = (int)ServiceDataTag.Major;
        }

        /// <summary>
        /// TreeSize and TreeData tag the two wrapper leaves that SerializerRunner writes; their
        /// numbers, counted from 0, are part of the stream layout.
        /// </summary>
        public enum Tag
        {
            Tree = 0,
            TreeSize,
            TreeData,
            Favorites
        } //tag value in tree

        /// <summary>
        /// Sorted by tag, so SerializerRunner writes entries in ascending tag order. Values are
        /// whatever Set stores, plus the Int32, UInt64, string or null values that
        /// DeserializeRunner stores.
        /// </summary>
        private SortedDictionary<short, object> dir;
        private Serializer serializer;
        private Deserializer deserializer;
        /// <summary>
        /// Makes disposal idempotent: once set, later Dispose calls return at once.
        /// </summary>
        bool disposed = false;

        public ServiceData()
        {
            dir = new SortedDictionary<short, object>();
            serializer = null;
            deserializer = null;
        }

        /// <summary>
        /// The map is copied entry by entry, so later Set calls on either instance don't affect the
        /// other. With a null argument nothing is assigned, so dir stays null and Get or Set on the
        /// new instance throws NullReferenceException.
        /// </summary>
        public ServiceData(ServiceData that)
        {
            if (that != null)
            {
                dir = new SortedDictionary<short, object>(that.dir);
                serializer = new Serializer(that.serializer);
                deserializer = new Deserializer(that.deserializer);
            }
        }

        private void Dispose(bool disposing)
        {
            // The map is cleared only on the Dispose path. The serializer and deserializer are
            // disposed on both paths, but they are non-null only after the copy constructor or
            // during a marshal call.
            if (disposed)
                return;

            // Cleanup resources held directly by this instance
            if (disposing)
            {
                // Cleanup managed resources
                if (dir != null)
                {
                    dir.Clear();
                    dir = null;
                }
            }

            // Cleanup unmanaged resources
            if (serializer != null)
            {
                Logger.Debug("serializer");
                serializer.Dispose();
                serializer = null;
            }

            if (deserializer != null)
            {
                Logger.Debug("deserializer");
                deserializer.Dispose();
                deserializer = null;
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);    // Request for the finalizer not to run to clean unmanaged resources
        }

        ~ServiceData()
        {
            Dispose(false);    // Do yourself not to cleanup managed resources
        }

        public void Set(ServiceDataTag tag, Object data)
        {
            // data must not be null, since its type is read first. A bool is stored as Int32 1 or
            // 0 because WriteItem has no bool branch. A repeated tag overwrites the earlier value.
            Type type = data.GetType();
            if (type.Equals(typeof(bool)))
            {
                dir[(short)tag] = Convert.ToInt32(data);
                return;
            }
            dir[(short)tag] = data;
        }

        public Object Get(ServiceDataTag tag)
        {
            // Scans the keys for the tag. A tag never set or deserialized throws
            // ArgumentException, so every getter below throws for a missing field; ignored tags
            // read by DeserializeRunner are present with a null value.
            foreach (short enumKey in dir.Keys)
            {
                if (enumKey == (short)tag) return dir[enumKey];
            }
            throw new ArgumentException("Key " + (tag).ToString() + " is not present in map.");
        }

        //simple wrapper around other programming interface

        public ChannelType GetChannelType()
        {
            // Enum.ToObject accepts both the Int32 that DeserializeRunner reads for fixed leaves
            // and the enum value that SetChannelType stores.
            return (ChannelType)Enum.ToObject(typeof(ChannelType), Get(ServiceDataTag.ChannelType));
        }

        public void SetChannelType(ChannelType type)
        {
            Set(ServiceDataTag.ChannelType, type);
        }

        public Int32 GetChannelNumber()
        {
            return Convert.ToInt32(Get(ServiceDataTag.ChannelNumber));
        }

        public void SetChannelNumber(Int32 number)
        {
            Set(ServiceDataTag.ChannelNumber, number);
        }

        public ServiceProfile GetServiceProfile()
        {
            return (ServiceProfile)Enum.ToObject(typeof(ServiceProfile), Get(ServiceDataTag.ServiceProfile));
        }

        public void SetServiceProfile(ServiceProfile profile)
        {
            Set(ServiceDataTag.ServiceProfile, profile);
        }

        public Int32 GetFrequency()
        {
            return Convert.ToInt32(Get(ServiceDataTag.Frequency));
        }

        public void SetFrequency(Int32 frequency)
        {
            Set(ServiceDataTag.Frequency, frequency);
        }

        public Bandwidth GetBandwidth()
        {
            return (Bandwidth)Enum.ToObject(typeof(Bandwidth), Get(ServiceDataTag.Bandwidth));
        }

        public void SetBandwidth(Bandwidth Bandwidth)
        {
            Set(ServiceDataTag.Bandwidth, Bandwidth);
        }

        public Modulation GetModulation()
        {
            return (Modulation)Enum.ToObject(typeof(Modulation), Get(ServiceDataTag.Modulation));
        }

        public void SetModulation(Modulation Modulation)
        {
            Set(ServiceDataTag.Modulation, Modulation);
        }

        public bool GetDigital()
        {
            // Convert.ToBoolean maps the stored Int32 back, nonzero to true, which round-trips the
            // 1 or 0 that Set writes for a bool.
            return Convert.ToBoolean(Get(ServiceDataTag.Digital));
        }

        public void SetDigital(bool bDigital)
        {
            Set(ServiceDataTag.Digital, bDigital);
        }

        public ulong GetServiceId()
        {
            // Convert.ToUInt64 handles both the ulong that SetServiceId stores and the UInt64 that
            // DeserializeRunner reads for this tag.
            return Convert.ToUInt64(Get(ServiceDataTag.ServiceID));
        }

        public void SetServiceId(ulong serviceid)
        {
            Set(ServiceDataTag.ServiceID, serviceid);
        }

        public Int32 GetMajor()
        {
            return Convert.ToInt32(Get(ServiceDataTag.Major));
        }

        /// <summary>
        /// The ushort is widened to Int32 so that WriteItem writes it as a fixed Int32 leaf.
        /// </summary>
        public void SetMajor(ushort major)
        {
            Set(ServiceDataTag.Major, (Int32)major);
        }

        public Int32 GetMinor()
        {
            return Convert.ToInt32(Get(ServiceDataTag.Minor));
        }

        public void SetMinor(Int32 minor)
        {
            Set(ServiceDataTag.Minor, minor);
        }

        public Int32 GetProgramNumber()
        {
            return Convert.ToInt32(Get(ServiceDataTag.ProgramNumber));
        }

        public void SetProgramNumber(Int32 ProgramNumber)
        {
            Set(ServiceDataTag.ProgramNumber, ProgramNumber);
        }

        public string GetServiceName()
        {
            // The value is a string whether set here or read back as UTF-16, so ToString returns
            // it unchanged.
            return Get(ServiceDataTag.ServiceName).ToString(); //string
        }

        public void SetServiceName(string ServiceName)
        {
            Set(ServiceDataTag.ServiceName, ServiceName);
        }

        public Int32 GetServiceType()
        {
            return Convert.ToInt32(Get(ServiceDataTag.ServiceType));
        }

        public void SetServiceType(Int32 ServiceType)
        {
            Set(ServiceDataTag.ServiceType, ServiceType);
        }

        public LockedMode GetLockedMode()
        {
            return (LockedMode)Enum.ToObject(typeof(LockedMode), Get(ServiceDataTag.LockedMode));
        }

        public void SetLockedMode(LockedMode Lockmode)
        {
            Set(ServiceDataTag.LockedMode, Lockmode);
        }

        /// <summary>
        /// Only Int32, enums, Int64/UInt64, String, StringUTF8Wrapper and Byte are written. Any other
        /// stored type is logged and silently skipped.
        /// </summary>
        private void WriteItem(System.Collections.DictionaryEntry entry)
        {
            {
                Type type;
                type = entry.Value.GetType();
                // Int32 and enum values become LeafFixed nodes with no length field.
                // DeserializeRunner reads every fixed leaf back as Int32, so enums and Byte values
                // come back as Int32.
                if (type.Name == "Int32" || type.GetTypeInfo().IsEnum)
                {
                    serializer.WriteHeader(Formatter.TreeNodeType.LeafFixed, new TagAttribute((short)entry.Key));
                    serializer.WriteStructedObject(entry.Value);
                }
                else if (type.Name == "Int64" || type.Name == "UInt64")
                {
                    // 64-bit values become variable leaves with an explicit length of 8. The
                    // reader decodes them as UInt64 only for ServiceID and DefaultAuthorityID;
                    // under any other tag they are discarded and stored as null.
                    serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, new TagAttribute((short)entry.Key));
                    serializer.WriteStructedObject((Int32)sizeof(Int64));
                    serializer.WriteStructedObject(entry.Value);
                }
                else if (type.Equals(typeof(String)))
                {
                    serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, new TagAttribute((short)entry.Key));
                    // Same placeholder-then-backpatch scheme as ProgramData.SerializeRunnerTypes.
                    // The reader decodes UTF-16 only for the string tags listed in
                    // DeserializeRunner.
                    int pos_prehead = serializer.GetStreamPosition();
                    serializer.WriteDummyLength();
                    serializer.WriteStringUTF16(entry.Value as String);
                    serializer.Writelenth(pos_prehead, serializer.GetStreamLength() - pos_prehead - 4);
                }
                else if (type.Name == "StringUTF8Wrapper")
                {
                    // Matched by type name; its text is written as UTF-8, which the reader decodes
                    // only for DefaultAuthority.
                    serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, new TagAttribute((short)entry.Key));
                    int pos_prehead = serializer.GetStreamPosition();
                    serializer.WriteDummyLength();
                    serializer.WriteStringUTF8((entry.Value as StringUTF8Wrapper).Str);
                    serializer.Writelenth(pos_prehead, serializer.GetStreamLength() - pos_prehead - 4);
                }
                else if (type.Name == "Byte")
                {
                    serializer.WriteHeader(Formatter.TreeNodeType.LeafFixed, new TagAttribute((short)entry.Key));
                    // Widened to Int32 so it fits the fixed-size leaf format.
                    serializer.WriteStructedObject(Convert.ToInt32(entry.Value));
                }
                else
                {
                    Logger.Error("#######ERROR WriteItem Ignore type.Name = " + type.Name + "#########");
                }
            }
        }
        private void SerializerRunner(TagAttribute attr)
        {
            //c# don't need auto write interrupt header
            serializer.WriteHeader(Formatter.TreeNodeType.BranchList, attr);
            // Each placeholder position is kept so that its length can be patched once the entries
            // are written and the sizes are known.
            int pos_prehead0 = serializer.GetStreamPosition();
            serializer.WriteDummyLength();
            serializer.PrintMemoryStream();
            {
                serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, new TagAttribute(Tag.TreeSize));
                // The TreeSize leaf declares a 4-byte payload, and that payload is itself a
                // placeholder, later set to the TreeData length.
                serializer.WriteStructedObject(sizeof(UInt32));
                int pos_prehead1 = serializer.GetStreamPosition();
                serializer.WriteDummyLength();
                serializer.PrintMemoryStream();
                serializer.WriteHeader(Formatter.TreeNodeType.LeafVariable, new TagAttribute(Tag.TreeData));
                int pos_prehead2 = serializer.GetStreamPosition();
                serializer.WriteDummyLength();
                serializer.PrintMemoryStream();
                serializer.WriteHeader(Formatter.TreeNodeType.BranchMap, null);
                int pos_prehead3 = serializer.GetStreamPosition();
                serializer.WriteDummyLength();
                System.Collections.IDictionary kvps = dir as System.Collections.IDictionary;
                foreach (System.Collections.DictionaryEntry kvp in kvps)
                {
                    WriteItem(kvp);
                }
                // pos_prehead0 gets everything after the outer length field, pos_prehead1 and
                // pos_prehead2 both get the TreeData payload size, and pos_prehead3 gets the map's
                // entries. If pos_prehead2 is 40 and the stream ends at 140, both the TreeSize
                // value and the TreeData length become 96.
                serializer.Writelenth(pos_prehead0, serializer.GetStreamLength() - pos_prehead0 - sizeof(UInt32));
                serializer.Writelenth(pos_prehead1, serializer.GetStreamLength() - pos_prehead2 - sizeof(UInt32));
                serializer.Writelenth(pos_prehead2, serializer.GetStreamLength() - pos_prehead2 - sizeof(UInt32));
                serializer.Writelenth(pos_prehead3, serializer.GetStreamLength() - pos_prehead3 - sizeof(UInt32));
            }
        }

        void ISpecialMarshal.Serialize(Serializer serializer, TagAttribute attr)
        {
            this.serializer = serializer;
            SerializerRunner(attr);
            // Clearing the field keeps this instance from holding, and later disposing, the
            // caller's serializer.
            this.serializer = null;
            ///cs don't need auto write interrupt header
        }

        internal void DeserializeRunner()
        {
            {
                // Mirrors SerializerRunner: outer BranchList header and length, TreeSize header
                // with its length and Int32 value, TreeData header and length, then the BranchMap
                // header, whose length bounds the entry loop.
                deserializer.DeserializeHeader();
                deserializer.DeserializeLen();
                deserializer.DeserializeHeader();
                deserializer.DeserializeLen();
                deserializer.DeserializeValue(typeof(Int32));
                deserializer.DeserializeHeader();
                deserializer.DeserializeLen();
                deserializer.DeserializeHeader();
                Int32 treeSize = deserializer.DeserializeLen();
                // The loop runs while the position is before the end of the map, so an empty map
                // reads no entries; a repeated tag overwrites the earlier value.
                long endPos = deserializer.GetPosition() + treeSize;
                while (deserializer.GetPosition() < endPos)
                {

                    short header = deserializer.DeserializeHeader();
                    short tag = deserializer.GetTagFromHeader(header);
                    Formatter.TreeNodeType nodetype = deserializer.GetNodeTypeFromHeader(header);
                    object value;
                    if (nodetype == Formatter.TreeNodeType.LeafFixed)
                    {
                        // Fixed leaves carry no length and are read as Int32, whatever type was
                        // written.
                        value = deserializer.DeserializeValue(typeof(Int32));
                    }
                    else
                    {
                        // The length is read and, for unknown tags, the payload is consumed and
                        // discarded so the stream stays in step with the following nodes.
                        Int32 length = deserializer.DeserializeLen();
                        switch ((ServiceDataTag)tag)
                        {
                            case ServiceDataTag.ServiceID:
                            case ServiceDataTag.DefaultAuthorityID:
                                value = deserializer.DeserializeValue(typeof(UInt64));
                                break;
                            case ServiceDataTag.ServiceName:
                            case ServiceDataTag.Guidance:
                            case ServiceDataTag.MultilangServiceName:
                            case ServiceDataTag.ShortServiceName:
                            case ServiceDataTag.OnTVJsonMeta:
                                // Decoded as UTF-16 of the given length, the form WriteItem uses
                                // for plain strings.
                                value = deserializer.DeserializeStringUTF16(length);
                                break;
                            case ServiceDataTag.DefaultAuthority:
                                value = deserializer.DeserializeStringUTF8(length);
                                break;
                            case ServiceDataTag.ProviderName:
                                value = deserializer.DeserializeStringUTF16(length);
                                break;
                            default:
                                Logger.Error($"#######ERROR deserializer Ignore tag={tag}#########");
                                deserializer.DeserializeStringUTF8(length);
                                value = null;
                                break;
                        }
                    }
                    // Ignored tags are stored with a null value, so Get returns null for them
                    // rather than throwing.
                    dir[tag] = value;
                }
            }
        }

        void ISpecialMarshal.Deserialize(Deserializer deserializer)
        {
            this.deserializer = deserializer;
            DeserializeRunner();
            // Clearing the field keeps a later Dispose from disposing the caller's deserializer.
            this.deserializer = null;
        }
    }
}
