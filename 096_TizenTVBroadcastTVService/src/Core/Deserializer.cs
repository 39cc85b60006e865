/*
 * Reads the tagged tree format written by Serializer back into existing objects, filling them in
 * place rather than building new graphs. Every node is a 2-byte header (node type in the top 6
 * bits, tag in the low 10), then a 4-byte length in native byte order, then the payload.
 * Deserialize enters DeserializeRunner, which hands ISpecialMarshal objects the reader and sends
 * everything else to DeserializeRunnerTypes. That method recurses through arrays, lists, sorted
 * dictionaries and tagged class fields, creating child objects with Activator where needed. All
 * readers share one stream position, so each call must consume exactly the bytes of its own node
 * or the next read lands mid-node.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Tizen.TV.Broadcast.TVService.Library;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal class Deserializer : IDisposable
    {
        Stream stream;
        private bool disposed = false;
        /// <summary>
        /// Cleared only by the copy constructor, so a reader made from another one shares its
        /// stream without disposing it, and the original keeps ownership.
        /// </summary>
        private bool ownsStream = true;

        internal Deserializer(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Creates a reader on the same stream and position as that; a null argument leaves the
        /// stream null, so any later read throws NullReferenceException.
        /// </summary>
        internal Deserializer(Deserializer that)
        {
            if (that != null)
            {
                this.stream = that.stream;
                this.ownsStream = false;
            }
        }

        /// <summary>
        /// Releases the stream on both the explicit and finalizer paths, but only when this
        /// instance owns it; the disposed flag turns repeat calls into no-ops.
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
                if (ownsStream)
                {
                    stream.Dispose();
                }
                stream = null;
            }

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Deserializer()
        {
            Dispose(false);
        }

        internal long GetPosition()
        {
            return stream.Position;
        }

        internal long GetStreamLength()
        {
            return stream.Length;
        }

        /// <summary>
        /// Accepts 0 through Length inclusive, so the position may sit exactly at end of stream;
        /// SetStreamPosition below applies no such check.
        /// </summary>
        internal void SetPosition(long position)
        {
            if (position > stream.Length || position < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            stream.Position = position;
        }

        /// <summary>
        /// Reads Marshal.SizeOf(type) bytes and rebuilds the value by copying them into unmanaged
        /// memory and marshalling back, so the bytes are taken in native layout and byte order.
        /// Enums are read as int to match Serializer, which widens enums with Convert.ToInt32
        /// before writing, so an enum always takes 4 bytes here.
        /// </summary>
        internal object DeserializeValue(Type type)
        {
            if (type.GetTypeInfo().IsEnum)
            {
                type = typeof(int);
            }
            int size = Marshal.SizeOf(type);
            byte[] bytes = new byte[size];
            stream.Read(bytes, 0, size);

            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, ptr, size);
            object obj = Marshal.PtrToStructure(ptr, type);
            Marshal.FreeHGlobal(ptr);
            return obj;
        }

        /// <summary>
        /// Copies size raw bytes from the stream to the unmanaged address held by value.Value; the
        /// caller must have at least size bytes available at that address.
        /// </summary>
        internal unsafe void DeserializeValueWrapper(ValueWrapper value, int size)
        {
            byte[] bytes = new byte[size];
            stream.Read(bytes, 0, size);

            IntPtr ptr = new IntPtr(value.Value);
            Marshal.Copy(bytes, 0, ptr, size);
        }

        /// <summary>
        /// Serializer writes the low header byte first, so on a little-endian host the bytes 05 08
        /// read back as 0x0805, giving node type 0x0805 &gt;&gt; 10 = 2 (BranchList) and tag 0x0805
        /// &amp; 0x3FF = 5.
        /// </summary>
        internal Formatter.TreeNodeType GetNodeTypeFromHeader(Int16 header)
        {
            Int16 nodeType;
            nodeType = (Int16)(header >> 10);
            return (Formatter.TreeNodeType)nodeType;
        }

        /// <summary>
        /// Keeps the low 10 bits, the same width Serializer masks tags to, so only tags 0 through
        /// 0x3FF round-trip.
        /// </summary>
        internal Int16 GetTagFromHeader(Int16 header)
        {
            Int16 tag;
            tag = (Int16)(header & 0x03FF);
            return tag;
        }

        internal Int16 DeserializeHeader()
        {
            return (Int16)DeserializeValue(typeof(Int16));
        }

        internal int DeserializeLen()
        {
            return (int)DeserializeValue(typeof(int));
        }

        internal long GetStreamPosition()
        {
            return stream.Position;
        }

        internal void SetStreamPosition(long pos)
        {
            stream.Position = pos;
        }

        /// <summary>
        /// Decodes exactly len bytes; the count comes from the node's length field, not from a
        /// terminator.
        /// </summary>
        internal string DeserializeStringUTF8(int len)
        {
            byte[] bytes = new byte[len];
            stream.Read(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// UTF-16 payloads are big-endian, matching Serializer.WriteStringUTF16, and len counts
        /// bytes, so a 3-character string has len 6.
        /// </summary>
        internal string DeserializeStringUTF16(int len)
        {
            byte[] bytes = new byte[len];
            stream.Read(bytes, 0, bytes.Length);
            return Encoding.BigEndianUnicode.GetString(bytes);
        }

        /// <summary>
        /// Consumes a whole leaf node: header, length, then payload. Enums and other value types
        /// take their marshalled size and ignore len, strings take exactly len bytes, and any other
        /// type returns null after reading only the header and length, leaving its payload in the
        /// stream.
        /// </summary>
        internal object DeserializePremitive(Type type)
        {
            Int16 header = DeserializeHeader();
            int len = DeserializeLen();
            if (type.GetTypeInfo().IsEnum)
            {
                return DeserializeValue(typeof(int));
            }
            else if (type.GetTypeInfo().IsValueType)
            {
                return DeserializeValue(type);
            }
            else if (type.Equals(typeof(string)))
            {
                return DeserializeStringUTF8(len);
            }
            return null;
        }

        /// <summary>
        /// Objects implementing ISpecialMarshal read their own node from the current position of
        /// this shared reader.
        /// </summary>
        internal void DeserializeRunner(object obj)
        {
            if (obj is ISpecialMarshal)
            {
                ((ISpecialMarshal)obj).Deserialize(this);
            }
            else
            {
                DeserializeRunnerTypes(obj);
            }
        }

        internal void DeserializeRunnerTypes(object obj)
        {
            Type type = obj.GetType();

            // The node's own header and length come first; a zero length, as written for an empty
            // list or string, returns with obj left untouched.
            Int16 header = DeserializeHeader();
            int len = DeserializeLen();
            if (len == 0)
            {
                return;
            }

            // Type names are compared as plain strings, so any type with one of these names takes
            // the branch whatever its namespace.
            if (type.Name == "ValueWrapper")
            {
                DeserializeValueWrapper((ValueWrapper)obj, len);
            }
            else if (type.Name == "StringUTF8Wrapper")
            {
                StringUTF8Wrapper wrapper = (StringUTF8Wrapper)obj;
                wrapper.Str = DeserializeStringUTF8(len).ToString();
            }
            else if (type.Name == "StringUTF16Wrapper")
            {
                StringUTF16Wrapper wrapper = (StringUTF16Wrapper)obj;
                wrapper.Str = DeserializeStringUTF16(len).ToString();
            }
            else if (type.IsArray)
            {
                // Elements are read until the node's length is used up and stored from index 0, so
                // the array must already hold at least len divided by the element size slots, as
                // the class-field branch below ensures.
                long limit = stream.Position + len;
                Type elementType = type.GetElementType();
                int index = 0;

                if (elementType == null || !(elementType.GetTypeInfo().IsValueType))
                {
                    throw new ArgumentException("Only ValueType is supported");
                }

                while (stream.Position < limit)
                {
                    object temp = DeserializeValue(elementType);
                    ((Array)obj).SetValue(temp, index);
                    index++;
                }
            }
            else if (type.Name == "List`1")
            {
                long limit = stream.Position + len;
                IList list = (IList)obj;
                Type elementType = type.GetTypeInfo().GetGenericArguments()[0];

                // A List<object> is filled from the objects already in it: each prepared element
                // is deserialized in place, in list order, so callers must push objects in the
                // reply's order; an empty list is rejected. The number of prepared elements, not
                // the length field, decides how much is read.
                if (elementType.Equals(typeof(object)))
                {
                    if (list.Count == 0)
                    {
                        throw new ArgumentNullException();
                    }

                    IEnumerable eachObj = (IEnumerable)obj;
                    foreach (object each in eachObj)
                    {
                        if (each is ISpecialMarshal)
                        {
                            ((ISpecialMarshal)each).Deserialize(this);
                        }
                        else
                        {
                            DeserializeRunner(each);
                        }
                    }
                }
                else
                {
                    // Serializer wraps value-type list elements in an inner untagged leaf node, so
                    // its header and length are read here and that inner length bounds the loop;
                    // elements are appended after any already present.
                    if (elementType.GetTypeInfo().IsValueType)
                    {
                        header = DeserializeHeader();
                        int newlen = DeserializeLen();
                        long limit2 = stream.Position + newlen;

                        while (stream.Position < limit2)
                        {
                            Object temp = DeserializeValue(elementType);
                            list.Add(temp);
                        }
                    }
                    else
                    {
                        // Each string or class element is a complete node of its own, read one
                        // after another until the list's length is consumed.
                        while (stream.Position < limit)
                        {
                            object temp;

                            if (elementType.Equals(typeof(string)))
                            {

                                temp = DeserializePremitive(elementType);
                            }
                            else
                            {
                                temp = Activator.CreateInstance(elementType);
                                DeserializeRunner(temp);
                            }

                            if (temp != null)
                            {
                                list.Add(temp);
                            }
                        }
                    }
                }
            }
            else if (type.Name == "SortedDictionary`2")
            {
                long limit = stream.Position + len;
                IDictionary dict = (IDictionary)obj;
                Type keyType = type.GetTypeInfo().GetGenericArguments()[0];
                Type valueType = type.GetTypeInfo().GetGenericArguments()[1];

                // Keys and values alternate as separate nodes until the length is used up; because
                // of dict[key] assignment, a repeated key keeps its last value.
                while (stream.Position < limit)
                {
                    object key, value;
                    if (keyType.Equals(typeof(string)) || keyType.GetTypeInfo().IsValueType)
                    {
                        key = DeserializePremitive(keyType);
                    }
                    else
                    {
                        key = Activator.CreateInstance(keyType);
                        DeserializeRunner(key);
                    }

                    if (valueType.Equals(typeof(string)) || valueType.GetTypeInfo().IsValueType)
                    {
                        value = DeserializePremitive(valueType);
                    }
                    else
                    {
                        value = Activator.CreateInstance(valueType);
                        DeserializeRunner(value);
                    }

                    dict[key] = value;
                }
            }
            else
            {
                FieldInfo[] fieldInfo = type.GetTypeInfo().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                bool found = true;
                long headerPos = 0;
                Int16 objheader = 0;
                Int16 objtag = 0;

                foreach (FieldInfo getField in fieldInfo)
                {
                    // If this attribute is from a tagged field, the tag is obtained and checked matching
                    // with a tag in the buffer.
                    if (found)
                    {
                        // The position is saved so a header that no field claims can be handed
                        // back to the caller.
                        headerPos = stream.Position;
                        objheader = DeserializeHeader();
                        objtag = GetTagFromHeader(objheader);
                    }
                    TagAttribute tagAttribute = getField.GetCustomAttribute(typeof(TagAttribute), false) as TagAttribute;
                    if (tagAttribute != null && objtag == tagAttribute.Tag)
                    {
                        found = true;
                        Type fieldType = getField.FieldType;
                        // Rewinds over the just-read 2-byte header so the leaf or nested reader
                        // below can read the whole node itself.
                        stream.Position = stream.Position - 2;

                        if (fieldType.GetTypeInfo().IsValueType || fieldType.Equals(typeof(string)))
                        {
                            getField.SetValue(obj, DeserializePremitive(fieldType));
                        }
                        else if (fieldType.IsArray)
                        {
                            // Peeks the header and length to size the array, then rewinds 6 bytes
                            // (2 header + 4 length) for DeserializeRunner; for example an int[]
                            // node of length 12 yields a 3-element array.
                            objheader = DeserializeHeader();
                            len = DeserializeLen();
                            stream.Position = stream.Position - 6;

                            Type elementType = fieldType.GetElementType();
                            if (elementType == null || !(elementType.GetTypeInfo().IsValueType))
                            {
                                throw new ArgumentException("Only ValueType is supported");
                            }
                            Array objArray = Array.CreateInstance(elementType, len / Marshal.SizeOf(elementType));
                            getField.SetValue(obj, objArray);
                            DeserializeRunner(objArray);
                        }
                        else
                        {
                            object temp = Activator.CreateInstance(fieldType);
                            getField.SetValue(obj, temp);
                            DeserializeRunner(temp);
                        }
                    }
                    else
                    {
                        // A non-matching field keeps the header already read, so the next field is
                        // compared against the same tag; fields missing from the stream are
                        // skipped, but nodes must appear in field order.
                        found = false;
                    }
                }

                if (!found)
                {
                    // Puts back the unclaimed header so the enclosing reader sees it again.
                    stream.Position = headerPos;
                }
            }
        }

        internal void Deserialize(object obj)
        {
           DeserializeRunner(obj);
        }
    } /* End of Deserializer*/
} /* End of namespace */
