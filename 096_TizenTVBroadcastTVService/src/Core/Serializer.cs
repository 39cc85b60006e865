/*
 * Writes an object graph into a stream as a tree of nodes, the counterpart of Deserializer. Each
 * node is a 2-byte header holding the node type and a 10-bit tag, a 4-byte length, then its
 * payload. A length is only known once its payload is written, so the code writes four zero bytes,
 * writes the payload, then seeks back and patches the real length with Writelenth. SerializeRunner
 * dispatches to ISpecialMarshal objects or to SerializeRunnerTypes, which recurses through value
 * types, strings, arrays, lists, sorted dictionaries and class fields. Every write goes to the end
 * of the stream, and Writelenth restores that position after each patch.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal class Serializer : IDisposable
    {
        Stream stream;
        private bool disposed = false;

        internal Serializer(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Always disposes the stream, since this class keeps no ownership flag, on both the
        /// explicit and finalizer paths.
        /// </summary>
        internal virtual void Dispose(bool disposing)
        {
            if(disposed)
            {
               return;
            }

            if (disposing)
            {
            }

            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Serializer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Shares that instance's stream, so disposing either instance disposes the shared stream.
        /// </summary>
        internal Serializer(Serializer that)
        {
            if (that != null)
            {
                this.stream = that.stream;
            }
        }

        /// <summary>
        /// Position and length are cast to int, so only streams up to int.MaxValue bytes report
        /// correctly.
        /// </summary>
        internal int GetStreamPosition()
        {
            return (int)stream.Position;
        }

        internal int GetStreamLength()
        {
            return (int)stream.Length;
        }

        /// <summary>
        /// Copies a value's marshalled bytes in native layout. Enums are first widened to a 4-byte
        /// int so Deserializer, which reads every enum as int, stays in step; a failed conversion
        /// is logged with type details and rethrown unchanged.
        /// </summary>
        internal void WriteStructedObject(object obj)
        {
            Type type = obj.GetType();

            if (type.GetTypeInfo().IsEnum)
            {
                try
                {
                    obj = Convert.ToInt32(obj);
                }
                catch (InvalidCastException)
                {
                    TypeInfo info = type.GetTypeInfo();
                    Logger.Debug(string.Format("{0} inherits from {1}.", info, info.BaseType));
                    Logger.Debug("full name=" + info.FullName + ".");
                    if (type == typeof(Profile))
                    {
                        Logger.Debug(string.Format("profile={0}", (Profile)obj));
                    }
                    throw;
                }
            }

            int size = Marshal.SizeOf(obj);

            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);

            this.stream.Write(bytes, 0, size);
        }

        internal void WriteStringUTF8(String str)
        {
            byte[] destnationBytes = Encoding.UTF8.GetBytes(str);
            this.stream.Write(destnationBytes, 0, destnationBytes.Length);
        }

        internal void WriteStringUTF16(String str)
        {
            byte[] destnationBytes = Encoding.BigEndianUnicode.GetBytes(str);
            this.stream.Write(destnationBytes, 0, destnationBytes.Length);
        }

        /// <summary>
        /// Placeholder for the 4-byte length that Writelenth later overwrites.
        /// </summary>
        internal void WriteDummyLength()
        {
            stream.WriteByte(0);
            stream.WriteByte(0);
            stream.WriteByte(0);
            stream.WriteByte(0);
        }

        /// <summary>
        /// Example: a header at offsets 0-1, a placeholder at 2-5 and an int payload at 6-9 leave
        /// Length 10, so the caller passes len = 10 - 2 - 4 = 4 and it is written at offset 2 in
        /// native byte order. Position then returns to the end so the next write appends.
        /// </summary>
        internal void Writelenth(long position, int len)
        {
            Object lenObj = len;
            int size = Marshal.SizeOf(lenObj);
            byte[] byteLen = new byte[size];
            IntPtr ptrLen = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(lenObj, ptrLen, false);
            Marshal.Copy(ptrLen, byteLen, 0, size);
            Marshal.FreeHGlobal(ptrLen);

            stream.Position = position;
            stream.Write(byteLen, 0, size);
            stream.Position = stream.Length;
        }

        /// <summary>
        /// The low tag byte is written first and the type-plus-high-tag byte second, which reads
        /// back as a little-endian Int16 of nodeType &lt;&lt; 10 | tag. Example: LeafVariable with
        /// tag 0x123 gives first[0] = 1 &lt;&lt; 2 | 1 = 5 and first[1] = 0x23, written as 23 05; a
        /// null tag writes tag 0.
        /// </summary>
        internal void WriteHeader(Formatter.TreeNodeType nodeType, TagAttribute tagAttr)
        {
            byte[] first = { 0, 0 };
            if (tagAttr == null)
            {
                first[0] = (byte)(((Int16)nodeType & 0x003F) << 2);
                first[1] = 0;
            }
            else
            {
                first[0] = (byte)(((Int16)nodeType & 0x003F) << 2 | (tagAttr.Tag & 0x03FF) >> 8);
                first[1] = (byte)tagAttr.Tag;
            }
            this.stream.WriteByte(first[1]);
            this.stream.WriteByte(first[0]);
        }

        /// <summary>
        /// Hex dump for logging; the cast requires the stream to be a MemoryStream.
        /// </summary>
        internal void PrintMemoryStream()
        {
            string memorytream = "MemoryStream: ";
            for(int i = 0; i < stream.Length; i++)
            {
                memorytream += string.Format("{0:X2} ", ((MemoryStream)this.stream).ToArray()[i]);
            }
            Logger.Debug(memorytream);
        }

       internal void PrintMemoryStream(string msg)
        {
            Logger.Debug(msg);
            PrintMemoryStream();
        }

        internal void SerializeRunner(TagAttribute objTagData, object obj)
        {
            if (obj is ISpecialMarshal)
            {
                ((ISpecialMarshal)obj).Serialize(this, objTagData);
            }
            else
            {
                SerializeRunnerTypes(objTagData, obj);
            }
        }


        internal void SerializeRunnerTypes(TagAttribute objTagData, object obj)
        {
            // A null value writes nothing, not even a header, so that field is simply absent from
            // the stream.
            if (obj == null)
            {
                return;
            }
            Type type = obj.GetType();
            long position = stream.Position;
            if (type.GetTypeInfo().IsValueType)
            {
                // A value type becomes one leaf whose length is its marshalled size.
                WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                position = stream.Position;
                WriteDummyLength();
                WriteStructedObject(obj);
                Writelenth(position, (int)(stream.Length - position - 4));// -4(lenfgth's Byte size)
            }
            else if (type.Equals(typeof(string)))
            {
                WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                position = stream.Position;
                WriteDummyLength();
                WriteStringUTF8(obj as string);
                Writelenth(position, (int)(stream.Length - position - 4));
            }
            else if (type.Name == "StringUTF8Wrapper")
            {
                StringUTF8Wrapper wrapper = obj as StringUTF8Wrapper;
                if (wrapper != null)
                {
                    WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                    position = stream.Position;
                    WriteDummyLength();
                    WriteStringUTF8(wrapper.Str);
                    Writelenth(position, (int)(stream.Length - position - 4));
                }
            }
            else if (type.Name == "StringUTF16Wrapper")
            {
                StringUTF16Wrapper wrapper = obj as StringUTF16Wrapper;
                if (wrapper != null)
                {
                    WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                    position = stream.Position;
                    WriteDummyLength();
                    WriteStringUTF16(wrapper.Str);
                    Writelenth(position, (int)(stream.Length - position - 4));
                }
            }
            else if (type.IsArray)
            {
                WriteHeader(Formatter.TreeNodeType.LeafVariable, objTagData);
                position = stream.Position;
                WriteDummyLength();

                Type elementType = type.GetElementType();

                Array objArray = (Array)obj;
                // The header and placeholder are already written when this check throws, so the
                // stream is left mid-node on that path.
                if (elementType == null || !(elementType.GetTypeInfo().IsValueType))
                {
                    throw new System.ArgumentException("Only ValueType is supported");
                }
                foreach (Object each in objArray)
                {
                    WriteStructedObject(each);
                }
                Writelenth(position, (int)(stream.Length - position - 4));// -4(lenfgth's Byte size)
            }
            else if (type.Name == "List`1")
            {
                WriteHeader(Formatter.TreeNodeType.BranchList, objTagData);
                position = stream.Position;
                WriteDummyLength();

                Type elementType = type.GetTypeInfo().GetGenericArguments()[0];
                IList list = (IList)obj;
                IEnumerable eachobj = (IEnumerable)obj;
                // An empty list writes only its header and a zero length, on which Deserializer
                // returns at once.
                if (list.Count != 0)
                {
                    // Value-type elements are packed into one inner untagged leaf node inside the
                    // list, whose header and length Deserializer reads before the elements.
                    if (elementType.GetTypeInfo().IsValueType)
                    {
                        long original_position = stream.Position;
                        WriteHeader(Formatter.TreeNodeType.LeafVariable, null);
                        original_position = stream.Position;
                        WriteDummyLength();

                        foreach (Object each in eachobj)
                        {
                            WriteStructedObject(each);
                        }
                        Writelenth(original_position, (int)(stream.Length - original_position - 4));// -4(lenfgth's Byte size)
                    }
                    else
                    {
                        // Other elements each become an untagged node, so such lists round-trip by
                        // position rather than by tag.
                        foreach (Object each in eachobj)
                        {
                            SerializeRunner(null, each);
                        }
                    }
                }
                // The outer length is patched last, so it covers the inner nodes along with their
                // already-patched lengths.
                Writelenth(position, (int)(stream.Length - position - 4));// -4(length's Byte size)
            }
            else if(type.Name == "SortedDictionary`2")
            {
                // Dictionaries also use the BranchList node type, with each key node directly
                // followed by its value node.
                WriteHeader(Formatter.TreeNodeType.BranchList, objTagData);
                position = stream.Position;
                WriteDummyLength();

                IDictionary dict = (IDictionary)obj;
                foreach (DictionaryEntry entry in dict)
                {
                    SerializeRunner(null, entry.Key);
                    SerializeRunner(null, entry.Value);
                }
                Writelenth(position, (int)(stream.Length - position - 4));// -4(lenfgth's Byte size);
            }
            else
            {
                // type is a class except string type.

                FieldInfo[] fieldInfo = type.GetTypeInfo().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                WriteHeader(Formatter.TreeNodeType.BranchList, objTagData);
                position = stream.Position;
                WriteDummyLength();

                foreach (FieldInfo getField in fieldInfo)
                {
                    // Private fields are written too, and a field without TagAttribute gets tag 0.
                    TagAttribute attr = getField.GetCustomAttribute(typeof(TagAttribute), false) as TagAttribute;
                    object temp = getField.GetValue(obj);
                    SerializeRunner(attr, temp);
                }
                Writelenth(position, (int)(stream.Length - position - 4));// -4(lenfgth's Byte size);
            }
        }

        internal void Serialize(TagAttribute attr, object obj)
        {
            SerializeRunner(attr, obj);
        }
    } /* End of Serializer */
} /* End of namespace */
