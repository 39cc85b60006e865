using System;
using System.Runtime.InteropServices;
using System.Text;
using Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// In the serialize or deserialize operation, length member of the stream is added as a prefix.
    /// </summary>
    public class MarshalableStringUTF8
    {
        ///<summary>
        /// Class enum for tag values.
        ///</summary>
        public enum StringTag
        {
            /// <summary>
            /// Tag values are written to the stream; Length must stay before String to keep the
            /// prefix order.
            /// </summary>
            Length,
            String
        }

        /// <summary>
        /// Contains the length information.
        /// </summary>
        [Tag(StringTag.Length)]
        private int length;

        /// <summary>
        ///  Represents an length value.
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Contains the <see cref="Str"/> value.
        /// </summary>
        [Tag(StringTag.String)]
        private string str;

        /// <summary>
        /// Represents a value of string type.
        /// </summary>
        public string Str
        {
            get
            {
                return str;
            }
            set
            {
                str = value;
                // Length here is the count of UTF-16 chars, not the UTF-8 byte count; a null value
                // throws here before length is set, leaving str already replaced.
                length = str.Length;
            }
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MarshalableStringUTF8"/> class.
        /// </summary>
        public MarshalableStringUTF8(string str)
        {
            Str = str;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MarshalableStringUTF8"/> class.
        /// </summary>
        public MarshalableStringUTF8()
        {
            // Nothing to do.
        }
    }

    /// <summary>
    /// In the serialize or deserialize operation, length member of the stream is added as a prefix.
    /// </summary>
    public class MarshalableStringUTF16
    {
        ///<summary>
        /// Class enum for tag values.
        ///</summary>
        public enum StringTag
        {
            Length,
            String
        }

        /// <summary>
        /// Contains the length information.
        /// </summary>
        [Tag(StringTag.Length)]
        private int length;

        /// <summary>
        ///  Represents an length value.
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Contains the <see cref="Str"/> value.
        /// </summary>
        [Tag(StringTag.String)]
        private StringUTF16Wrapper str = new StringUTF16Wrapper();

        /// <summary>
        /// Represents a value of string type.
        /// </summary>
        public string Str
        {
            get
            {
                return str.Str;
            }
            set
            {
                // The string is held in a wrapper so the serializer picks the UTF-16 handling for
                // it.
                str = new StringUTF16Wrapper(value);
                /// @note, There are 2 reason is as below
                ///   1. When allocates C# String (UTF16) object, it does not use variable length
                ///   2. When marshals C# String (UTF16) object directly to unmanaged string(UTF8) using new UTF8Encoding(false, true).getBytes(Str) for arg passing,
                ///        UTF8 string becomes different length than C# String length
                ///   Therefore, the original string and string length should be paassed together
                ///   E.g) UTF8 string\xf1 has 2 byte of UTF8 length. But in C#, it is uinicode and has 1 byte of length.
                ///        So, we cannot get proper size of character except using an additional length field
                length = value.Length * sizeof(char);
            }
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MarshalableStringUTF16"/> class.
        /// </summary>
        public MarshalableStringUTF16(string str)
        {
            Str = str;
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="MarshalableStringUTF16"/> class.
        /// </summary>
        public MarshalableStringUTF16()
        {
            // Nothing to do.
        }
    }

    // Wrappers for proper string serialization
    // UTF-8 string marshaler from .Net side
    // Some api need UTF-8 format string only and do not euse length value
    // The names of wrapper classes must have the same format as 'typename'+'Wrapper'
    /// <summary>
    ///  This class encapsulates for string data type.
    /// </summary>
    public class StringUTF8Wrapper
    {
        /// <summary>
        /// Represents a string value.
        /// </summary>
        private string str;
        /// <summary>
        /// Carries no length field, so only callers that need a plain UTF-8 string without a length
        /// prefix should use this wrapper.
        /// </summary>
        public string Str
        {
            get
            {
                return this.str;
            }
            set
            {
                this.str = value;
            }
        }

        public StringUTF8Wrapper(string str)
        {
            Str = str;
        }
        public StringUTF8Wrapper()
        {
            // Nothing to do.
        }
    }

    // UTF-16 string marshaler from .Net side
    public class StringUTF16Wrapper
    {
        /// <summary>
        /// Represents a string value.
        /// </summary>
        private string str;
        /// <summary>
        /// Used inside MarshalableStringUTF16 so the string field is serialized as UTF-16 rather
        /// than as a plain string.
        /// </summary>
        public string Str
        {
            get
            {
                return this.str;
            }
            set
            {
                this.str = value;
            }
        }

        public StringUTF16Wrapper(string str)
        {
            Str = str;
        }
        public StringUTF16Wrapper()
        {
            // Nothing to do.
        }
    }

}
