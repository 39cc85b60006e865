/*
 * Declares the P/Invoke bindings the content service uses to call native code: the thumbnail,
 * flash-cache, content-agent, libturbojpeg and libc shared objects, each loaded by absolute path,
 * plus the sequential structs and a pointer wrapper those calls exchange. Many native getters hand
 * a string back as an address written through a ref nint parameter. A private extern receives that
 * address, and a public overload of the same name that takes ref string copies the text into a
 * managed string and then releases the buffer with libc free. Parameter objects follow a create,
 * set, use, destroy shape: a Create call writes an opaque handle through a ref argument, setters
 * and getters take that handle by value, and a Destroy call ends it. Agents, playlists, batch
 * jobs, device checks and folder-thumbnail requests hand out handles the same way, and later calls
 * take them back. Status values come back as the native ErrorCode, bool or int, with no managed
 * checks or translation.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Multimedia.ContentService
{
    using bool_t = System.Boolean;
    using char_t = System.Char;
    using short_t = System.Int16;
    using int_t = System.Int32;
    using long_t = System.Int64;
    using int64_t = System.Int64;
    using int32_t = System.Int32;
    using int16_t = System.Int16;
    using int8_t = System.SByte;
    using uint_t = System.UInt32;
    using ulong_t = System.UInt64;
    using ulonglong_t = System.UInt64;
    using uint64_t = System.UInt64;
    using uint32_t = System.UInt32;
    using uint16_t = System.UInt16;
    using uint8_t = System.Byte;
    using float_t = System.Single;
    using double_t = System.Double;
    using size_t = System.UInt32;
    using ssize_t = System.Int32;
    using unichar_t = System.UInt32;

    /// <summary>
    /// Groups the bindings in one internal static class, with nested classes split by native
    /// library and object kind. Nothing in it holds state, so callers use the members without
    /// creating an instance. Each library is named by an absolute path and bound lazily. A library
    /// that cannot be loaded therefore surfaces as a DllNotFoundException on the first call into
    /// that import, not when the assembly loads.
    /// </summary>
    internal static class Interop
    {
        /// <summary>
        /// Binds the asynchronous thumbnail service in libcsf-thumbnail.so. The request and cancel
        /// calls take a ThumbRequest by value, so the native function receives a copy of the
        /// struct's fields at the moment of the call. Changing the managed variable afterwards has
        /// no effect on a request already handed over. Every export here returns its native int
        /// status unchanged or returns nothing.
        /// </summary>
        internal static class MediaThumbnail
        {
            /// <summary>
            /// These limits are const, so the compiler copies their values into each place that
            /// uses them; a changed value only reaches code that is rebuilt. The video_frame_count
            /// field of ThumbRequest is a byte, and nothing in this class compares it with
            /// MaxFrame.
            /// </summary>
            public const int MaxFrame = 5;
            public const int MaxNameLength = 255;
            /// <summary>
            /// MaxPathLength and MaxPresetLength hold the same number but are separate names, so
            /// either can change without moving the other.
            /// </summary>
            public const int MaxPathLength = 4096;
            public const int MaxPresetLength = 4096;

            /// <summary>
            /// Starts the native thumbnail service. The int result is the library's own status
            /// code; nothing maps it onto ErrorCode, so callers compare it with the values that
            /// library defines.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_init", CallingConvention = CallingConvention.Cdecl)]
            public static extern int Init();

            /// <summary>
            /// Hands one request to the native queue and returns a status at once. Because the
            /// struct is copied, its func and user_data fields travel with that copy. Anything the
            /// native side later reports can only be tied to those field values, not to the managed
            /// variable that was passed.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_request_async", CallingConvention = CallingConvention.Cdecl)]
            public static extern int RequestAsync(ThumbRequest thumb_request);

            /// <summary>
            /// Uses the same ThumbRequest layout as RequestAsync but enters a separate native
            /// export, thumbnail_request_async_check_jpeg_progressive. What that export checks and
            /// how its result differs is decided on the native side.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_request_async_check_jpeg_progressive", CallingConvention = CallingConvention.Cdecl)]
            public static extern int RequestAsyncCheckJpeg(ThumbRequest thumb_request);

            /// <summary>
            /// Binds the same native export as RequestAsync, thumbnail_request_async. Both managed
            /// names therefore reach one function, and any difference in outcome comes only from
            /// the ThumbRequest fields the caller fills in.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_request_async", CallingConvention = CallingConvention.Cdecl)]
            public static extern int RequestHttpBufferAsync(ThumbRequest thumb_request);

            /// <summary>
            /// The request again goes by value. The native side can only tell which pending request
            /// is meant from the field values in this copy, never from the address of the caller's
            /// struct.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_request_cancel", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CancelRequest(ThumbRequest thumb_request);

            /// <summary>
            /// Takes no arguments, so it acts at library level rather than on one request; its int
            /// status is returned as is.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_request_cancel_all", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CancelAllRequest();

            /// <summary>
            /// A static method named Finalize on a static class is an ordinary method, not a
            /// finalizer, because a static class has no instances. The runtime never calls it on
            /// its own; code that wants the native teardown has to invoke it explicitly.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail.so", EntryPoint = "thumbnail_finalize", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Finalize();
        }

        /// <summary>
        /// DescriptionAttribute from System.ComponentModel only stores the given text, which names
        /// a library and a native function. It does not change layout or marshalling, so the
        /// struct's native size still comes from its field list alone.
        /// </summary>
        [Description("@So : libcsf-thumbnail.so@Function : get_size_of_thumb_request_s")]
        internal struct ThumbRequest
        {
            /// <summary>
            /// With no StructLayout attribute a C# struct gets sequential layout, so these fields
            /// marshal in exactly this order with natural alignment. Reordering, adding or resizing
            /// any field shifts every later offset the native reader expects. request_path is
            /// pointer-sized, 8 bytes in a 64-bit process and 4 in a 32-bit one, and holds an
            /// address rather than a managed string.
            /// </summary>
            public nint request_path;
            /// <summary>
            /// media_type, source_type and orientation are plain signed 32-bit codes. Nothing on
            /// the managed side limits them, so any int reaches the native side unchanged.
            /// </summary>
            public int media_type;
            public int source_type;
            public int orientation;
            /// <summary>
            /// thumb_width and thumb_height are signed 32-bit values. Zero or negative sizes are
            /// not rejected here; they reach the native side as they are.
            /// </summary>
            public int thumb_width;
            public int thumb_height;
            /// <summary>
            /// Declared int rather than bool, so it needs no bool conversion and keeps exactly four
            /// bytes in the layout.
            /// </summary>
            public int used_cache;
            /// <summary>
            /// A single byte holding 0 to 255. With sequential layout, padding may follow it before
            /// func, depending on the alignment of func's type.
            /// </summary>
            public byte video_frame_count;
            /// <summary>
            /// The size and alignment of ThumbFunc decide where user_data starts, so changing
            /// ThumbFunc's definition also changes this struct's native layout.
            /// </summary>
            public ThumbFunc func;
            /// <summary>
            /// An opaque pointer-sized value carried with the request; the managed side neither
            /// reads nor frees what it points to.
            /// </summary>
            public nint user_data;
        }

        /// <summary>
        /// Sequential layout: a pointer-sized Buffer followed by two 32-bit ints. In a 64-bit
        /// process that gives offsets 0, 8 and 12 and a size of 16 bytes; in a 32-bit process it
        /// gives offsets 0, 4 and 8 and a size of 12.
        /// </summary>
        internal struct ThumbAsfMtaInfo
        {
            public nint Buffer;
            /// <summary>
            /// nSize is a signed 32-bit count stored beside Buffer. The struct does no bounds work,
            /// so code that reads Buffer depends on the two fields being filled consistently.
            /// </summary>
            public int nSize;
            public int StartTime;
        }

        /// <summary>
        /// Has a single pointer-sized field, so it marshals exactly like a bare nint. mta_array is
        /// only an address; the struct carries no element count alongside it.
        /// </summary>
        internal struct ThumbAsfMtaResponse
        {
            public nint mta_array;
        }

        /// <summary>
        /// Pairs a pointer-sized address with a 32-bit state. In a 64-bit process the fields sit at
        /// offsets 0 and 8, and four trailing padding bytes bring the size to 16 so the struct
        /// stays pointer-aligned in arrays.
        /// </summary>
        internal struct ThumbRequestItem
        {
            public nint thumb_request;
            public int thumb_state;
        }

        /// <summary>
        /// Mixes two ints, a bool and a pointer. Default marshalling turns the bool into a
        /// four-byte value, so the native view is int, int, int, pointer. In a 64-bit process that
        /// puts the fields at offsets 0, 4, 8 and 16, after four padding bytes, for 24 bytes in
        /// all. The bool also makes the struct non-blittable, so the runtime copies it field by
        /// field whenever it crosses into native code.
        /// </summary>
        internal struct ThumbEmpUserData
        {
            public int nInputUserData;
            public int nExternUserData;
            /// <summary>
            /// Managed code sees true or false, while native code sees a four-byte slot. Writing
            /// true stores 1, and reading back any non-zero value yields true.
            /// </summary>
            public bool bUseCache;
            /// <summary>
            /// A raw address. The struct neither allocates nor releases it, so whoever fills the
            /// field decides how long the memory lives.
            /// </summary>
            public nint PathMem;
        }

        /// <summary>
        /// Two pointer-sized fields, 16 bytes in a 64-bit process and 8 in a 32-bit one. PathMem
        /// and UserData are raw addresses that the struct neither allocates nor frees.
        /// </summary>
        internal struct ThumbUserData
        {
            public nint PathMem;
            public nint UserData;
        }

        /// <summary>
        /// Exposes the C library's free, so the string wrappers in this file can release buffers
        /// the native libraries hand back once the text has been copied.
        /// </summary>
        internal static class Libc
        {
            /// <summary>
            /// Only pointers that came from the C heap may be passed here. The wrappers call it
            /// right after copying, so each returned buffer is released once and not touched again.
            /// The wrappers never pass zero, although free of a null pointer does nothing under the
            /// C standard.
            /// </summary>
            [DllImport("/usr/lib/libc.so.6", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
            internal static extern int Free(nint ptr);
        }

        /// <summary>
        /// Binds three libturbojpeg functions that share a handle. tjInitCompress creates the
        /// compressor handle, tjCompress2 uses it, and tjDestroy releases it, so the nint returned
        /// by the first is the value the other two take.
        /// </summary>
        internal static class LibJpeg
        {
            /// <summary>
            /// Encodes the raw pixels at srcBuf as JPEG. pitch is the byte length of one source
            /// row: a 320-pixel-wide image with three bytes per pixel has a pitch of 960, and 0
            /// asks the library to compute width times pixel size itself. jpegBuf and jpegSize are
            /// ref so the library can write back the address and length of the compressed output.
            /// jpegSubsamp, jpegQual and flags pass straight through; the int result is 0 on
            /// success and -1 on failure.
            /// </summary>
            [DllImport("/usr/lib/libturbojpeg.so.0", EntryPoint = "tjCompress2", CallingConvention = CallingConvention.Cdecl)]
            internal static extern int tjCompress2(nint handle, nint srcBuf, int width,
            int pitch, int height, int pixelFormat, ref nint jpegBuf, ref uint jpegSize,
            int jpegSubsamp, int jpegQual, int flags);

            /// <summary>
            /// Returns an opaque compressor handle, or zero when the library cannot create one.
            /// Check it before passing it to tjCompress2.
            /// </summary>
            [DllImport("/usr/lib/libturbojpeg.so.0", EntryPoint = "tjInitCompress", CallingConvention = CallingConvention.Cdecl)]
            internal static extern nint tjInitCompress();

            /// <summary>
            /// Releases a handle from tjInitCompress. After this call the same nint must not be
            /// passed to tjCompress2 again. The result is 0 or -1, as with the compressor.
            /// </summary>
            [DllImport("/usr/lib/libturbojpeg.so.0", EntryPoint = "tjDestroy", CallingConvention = CallingConvention.Cdecl)]
            internal static extern int tjDestroy(nint handle);
        }

        /// <summary>
        /// Gives flash-cache parameter handles their own type while marshalling exactly like a bare
        /// pointer, since the struct's only field is an nint. The two implicit operators convert
        /// between nint and this struct without casts. default(ThumbnailFlashCacheParamHandle)
        /// therefore wraps a zero pointer.
        /// </summary>
        internal struct ThumbnailFlashCacheParamHandle
        {
            /// <summary>
            /// The only field. When the struct is passed by ref, as in CreateParam, the native side
            /// writes the new parameter address straight into it.
            /// </summary>
            private nint _nPtr;
            /// <summary>
            /// Private, so code outside the struct gets one either through the implicit conversion
            /// from nint or through default, which leaves _nPtr at zero.
            /// </summary>
            private ThumbnailFlashCacheParamHandle(nint nPtr)
            {
                _nPtr = nPtr;
            }

            /// <summary>
            /// Lets an nint be assigned or passed wherever the handle is expected. For example,
            /// passing System.IntPtr.Zero yields a handle whose stored pointer is zero.
            /// </summary>
            public static implicit operator ThumbnailFlashCacheParamHandle(nint value)
            {
                return new ThumbnailFlashCacheParamHandle(value);
            }

            /// <summary>
            /// Turns the handle back into its raw pointer for comparisons such as a test against
            /// zero. The value is the stored address exactly, with no check that the native object
            /// still exists.
            /// </summary>
            public static implicit operator nint(ThumbnailFlashCacheParamHandle param)
            {
                return param._nPtr;
            }
        }

        /// <summary>
        /// Binds the flash-cache part of the thumbnail stack. Init takes a cache directory string
        /// and DeInit takes nothing. Parameter objects come from CreateParam, are filled and read
        /// through the setters and getters, and are ended with DestroyParam; SaveFile takes such a
        /// handle together with an image pointer and a preset buffer pointer. Each export here
        /// reports its result as a bool, which default marshalling reads from a four-byte value
        /// where non-zero means true.
        /// </summary>
        internal static class CSFThumbnailFlashcache
        {
            /// <summary>
            /// The handle goes by ref so the native function can write the new parameter's address
            /// into it. Nothing on the managed side resets the handle on a false return, so test
            /// the bool before using it.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_create_thumbnail_flash_cache_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool CreateParam(ref ThumbnailFlashCacheParamHandle pParam);

            /// <summary>
            /// Takes the handle by value, so the caller's copy still holds the old address after
            /// destruction. Overwrite or drop it so it is not passed to another call.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_destroy_thumbnail_flash_cache_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool DestroyParam(ThumbnailFlashCacheParamHandle pParam);

            /// <summary>
            /// The runtime converts the managed string to a temporary native copy, UTF-8 on Linux,
            /// and frees that copy when the call returns. The native side has to take its own copy
            /// if it keeps the name.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_set_thumbnail_flash_cache_filename", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool SetFileName(ThumbnailFlashCacheParamHandle pParam, string filename);

            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_set_thumbnail_flash_cache_url", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool SetURL(ThumbnailFlashCacheParamHandle pParam, string url);

            /// <summary>
            /// Signed 32-bit sizes pass through unchecked; zero or negative values reach the native
            /// setter as they are.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_set_thumbnail_flash_cache_xsize", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool SetXSize(ThumbnailFlashCacheParamHandle pParam, int xsize );

            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_set_thumbnail_flash_cache_ysize", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool SetYSize(ThumbnailFlashCacheParamHandle pParam, int ysize );

            /// <summary>
            /// Raw form: the native side writes the address of a C string through filename. Callers
            /// see the public overload of the same name further down. The compiler tells the two
            /// apart by the type of the ref argument, nint here and string there.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_get_thumbnail_flash_cache_filename", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool GetFileName(ThumbnailFlashCacheParamHandle pParam, ref nint filename);

            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_get_thumbnail_flash_cache_url", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool GetURL(ThumbnailFlashCacheParamHandle pParam, ref nint url);

            /// <summary>
            /// Writes the stored size into the ref int. Whether the int is touched on failure is up
            /// to the native function, so read it only after a true result.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_get_thumbnail_flash_cache_xsize", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool GetXSize(ThumbnailFlashCacheParamHandle pParam, ref int xsize );

            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_get_thumbnail_flash_cache_ysize", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool GetYSize(ThumbnailFlashCacheParamHandle pParam, ref int ysize );

            /// <summary>
            /// The cache path is converted to a native string for the duration of the call; the
            /// bool tells whether the native cache initialised.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_thumbnail_flash_cache_init", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Init(string strCachePath);

            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_thumbnail_flash_cache_deinit", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool DeInit();

            /// <summary>
            /// image and presetBuffer are raw addresses passed through untouched. The managed side
            /// neither pins nor frees what they point at, so that memory has to stay valid for the
            /// whole call.
            /// </summary>
            [DllImport("/usr/lib/libcsf-thumbnail-flash-cache.so", EntryPoint = "csf_thumbnail_flash_cache_save_file", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool SaveFile(ThumbnailFlashCacheParamHandle pParam, nint image, nint presetBuffer);

            /// <summary>
            /// Copies the native file name into a managed string, then frees the native buffer. For
            /// example, if the native call writes the address of a C string holding clip.jpg,
            /// filenameHandle becomes non-zero, filename becomes "clip.jpg", the buffer goes to
            /// libc free, and ret is returned. If the address stays zero, filename keeps whatever
            /// value the caller passed in.
            /// </summary>
            public static bool GetFileName(ThumbnailFlashCacheParamHandle pParam, ref string filename)
            {
                // Starting at zero is what lets the check below tell a pointer written by the
                // native call from no pointer at all.
                nint filenameHandle = System.IntPtr.Zero;
                bool ret = GetFileName(pParam, ref filenameHandle);
                // The buffer is freed whenever the pointer is non-zero, even when ret is false. A
                // string handed back by a failed call is therefore still released.
                if (filenameHandle != System.IntPtr.Zero)
                {
                    // PtrToStringAnsi reads up to the first zero byte. On Linux .NET treats ANSI
                    // text as UTF-8, so non-ASCII names decode as UTF-8.
                    filename = Marshal.PtrToStringAnsi(filenameHandle);
                    // Freeing has to come after the copy, because reading the text after free
                    // would touch released memory. The int that Free returns is ignored.
                    Interop.Libc.Free(filenameHandle);
                }
                // ret is the native status, unaffected by whether a string was produced.
                return ret;
            }

            /// <summary>
            /// Same copy-then-free sequence as GetFileName, applied to the URL. A zero pointer
            /// leaves url unchanged, and the native bool comes back as is.
            /// </summary>
            public static bool GetURL(ThumbnailFlashCacheParamHandle pParam, ref string url)
            {
                nint urlHandle = System.IntPtr.Zero;
                bool ret = GetURL(pParam, ref urlHandle);
                if (urlHandle != System.IntPtr.Zero)
                {
                    url = Marshal.PtrToStringAnsi(urlHandle);
                    Interop.Libc.Free(urlHandle);
                }
                return ret;
            }
        }

        /// <summary>
        /// Binds the content agent in libcsf-content-agent.so. RequestList builds an agent from a
        /// general parameter object and writes its handle through a ref argument. Navigation,
        /// paging, item-value, selection, group, play-data and Disconnect calls take that handle by
        /// value. Batch processing, device checks and folder-thumbnail requests hand out their own
        /// handles, each with a matching stop or cancel call. Item values are read and written by a
        /// field-name string, with one export per value type.
        /// </summary>
        internal static class CSFAgent
        {
            /// <summary>
            /// general is a GeneralParamHandle prepared through CSFGeneralType. cb and pUserData
            /// are handed to the native side together, and pUserData is passed as an opaque
            /// pointer-sized value. The new agent handle arrives through pAgent, and the ErrorCode
            /// is the native value with no managed translation.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_request_list_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode RequestList(GeneralParamHandle general, ListCompleteCB cb, nint pUserData, ref AgentHandle pAgent);

            /// <summary>
            /// Takes the Navigation value directly. GetNavigation below writes through its ref
            /// argument instead, so callers read the result there only after a success code.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_navigation_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetNavigation(AgentHandle agent, Navigation eNavigation);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_navigation_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetNavigation(AgentHandle agent, ref Navigation peNavigation);

            /// <summary>
            /// nPageIndex is a signed int passed unchecked. A negative or out-of-range index is
            /// left for the native side to reject through the ErrorCode.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_move_to_index_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode MoveToIndex(AgentHandle agent, int nPageIndex);

            /// <summary>
            /// Writes the agent's item count into pnCount. The variant below does the same but
            /// counts only items of one MediaType.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_count_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemCount(AgentHandle agent, ref int pnCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_count_by_type_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemCountByType(AgentHandle agent, MediaType eMediaType, ref int pnCount);

            /// <summary>
            /// The field name travels as a temporary native string. The time arrives as a signed
            /// 32-bit int, so values range from -2147483648 to 2147483647.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_time_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueTime(AgentHandle agent, string szField, ref int pValue);

            /// <summary>
            /// ulonglong_t is declared at the top of the namespace as an alias for System.UInt64.
            /// pValue is therefore an unsigned 8-byte slot on every platform, unlike nint, whose
            /// size follows the process.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_lint_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueLInt(AgentHandle agent, string szField, ref ulonglong_t pValue);

            /// <summary>
            /// Public raw form that returns the native string address through pValue. Code that
            /// calls it directly has to copy and free the buffer itself; GetItemValueString below
            /// does both.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_char_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueChar(AgentHandle agent, string szField,
            ref nint pValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_int_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueInt(AgentHandle agent, string szField, ref int pValue);

            /// <summary>
            /// A ref bool is marshalled as a four-byte value by default. The native side writes an
            /// int-sized result, and any non-zero value becomes true.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_bool_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueBool(AgentHandle agent, string szField, ref bool pValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_double_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueDouble(AgentHandle agent, string szField, ref double pValue);

            /// <summary>
            /// Setters send their value by value and read nothing back. SetItemValueChar further
            /// down converts its string to a temporary native copy that lasts only for the call.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_item_value_time_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetItemValueTime(AgentHandle agent, string szField, int pValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_item_value_int_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetItemValueInt(AgentHandle agent, string szField, int pValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_item_value_char_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetItemValueChar(AgentHandle agent, string szField, string pValue);

            /// <summary>
            /// Looks up an item by its media id string and writes the page index of that item into
            /// pnPageIndex.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_page_index_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageIndex(AgentHandle agent, string szMediaId, ref int pnPageIndex);

            /// <summary>
            /// Raw form of PreparePlayData. The public overload with a ref string parameter copies
            /// and frees the returned text.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_prepare_play_data_v2", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode PreparePlayData(AgentHandle agent,
            ref nint szPrepareData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_deselect_all_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DeselectAll(AgentHandle agent);

            /// <summary>
            /// Takes the agent handle by value, so the caller's variable still holds the address
            /// afterwards and should not be passed to further agent calls.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_disconnect_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Disconnect(AgentHandle agent);

            /// <summary>
            /// Reads the selection flag for one page index into a four-byte bool slot. The two
            /// calls below report the number of selected items and flip the selection at an index.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_selected_state_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetSelectedState(AgentHandle agent, int nPageIndex, ref bool pSelected);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_selection_count_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetSelectionCount(AgentHandle agent, ref int pnCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_toggle_select_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode ToggleSelect(AgentHandle agent, int nPageIndex);

            /// <summary>
            /// page is a PageParamHandle built with CSFType.CreatePageParam and filled through the
            /// CSFType page-style setters.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_page_style_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyle(AgentHandle agent, PageParamHandle page);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_group_count_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGroupCount(AgentHandle agent, ref int pnCount);

            /// <summary>
            /// Starts a batch operation of kind eShareType, using a share parameter object, the
            /// agent and a share user-data object, and writes its ShareHandle through pHandler. The
            /// share and user-data objects come from CSFType's create calls, where the user-data
            /// object also receives a callback and an opaque pointer.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_batch_process_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode BatchProcess(ProcessorType eShareType, ShareParamHandle share, AgentHandle agent, ShareUserDataParamHandle userdata, ref ShareHandle pHandler);

            /// <summary>
            /// Two stop exports serve the same ShareHandle: this v2 form takes only the handle, and
            /// the v3 form below also takes a StopType.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_stop_batch_process_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode StopBatchProcess(ShareHandle share);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_stop_batch_process_v3", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode StopBatchProcessWithType(ShareHandle share, StopType eType);

            /// <summary>
            /// Starts a device check for the path string and writes a DeviceCheckHandle through
            /// pDeviceHandle. StopCheckDevice takes that same handle back.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_check_device_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CheckDevice(string szPath, DeviceCheckCB cb, nint pUserData, ref DeviceCheckHandle pDeviceHandle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_stop_checking_device_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode StopCheckDevice(DeviceCheckHandle handle);

            /// <summary>
            /// Raw form of GetItem, which writes the address of a native string for the item at
            /// nPageIndex.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_v2", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetItem(AgentHandle agent, int nPageIndex, ref nint pValue);

            /// <summary>
            /// Group selection is addressed by a signed group index, separate from the page index
            /// used by the item-level selection calls.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_select_group_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SelectGroup(AgentHandle agent, int nGroupIndex);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_deselect_group_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DeselectGroup(AgentHandle agent, int nGroupIndex);

            /// <summary>
            /// There is no out parameter besides the callback pair, so any bookmark data can only
            /// reach the caller through callback. The ErrorCode describes the request itself.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_book_mark_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetBookMark(AgentHandle agent, GetDlnaBookmarkCB callback, nint pUserData);

            /// <summary>
            /// Raw form; the mount path string goes in, and the storage id comes back as the
            /// address of a native string.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_storage_id_v2", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetStorageID(System.String pMountPath, ref nint ppStorageId);

            /// <summary>
            /// Int32 is the same type as int. The folder, content-type and extension strings are
            /// copied for the call only, and the resulting FolderThumbHandle arrives through
            /// pHandle.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_request_folder_thumbnail_path_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode RequestFolderThumbnailPathV2(System.String pFolderPath, System.String pContentType, System.String pExtension, Int32 nRequestNum, FolderThumbCB cb, nint pUserData, ref FolderThumbHandle pHandle);

            /// <summary>
            /// Cancelling takes the same three strings and count as the request, plus the handle by
            /// value. Callers therefore keep the original request arguments as well as the handle.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_cancel_request_folder_thumbnail_path_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CancelRequestFolderThumbnailPathV2(System.String pFolderPath, System.String pContentType, System.String pExtension, Int32 nRequestNum, FolderThumbHandle pHandle);

            /// <summary>
            /// Unlike the other item-value calls, these take no agent handle; the item is named by
            /// its media id string instead.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_item_value_int_mcf", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItemValueIntMcf(String szMediaId, String szField, ref Int32 pValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_item_value_int_mcf", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetItemValueIntMcf(String szMediaId, String szField, int pValue);

            /// <summary>
            /// Turns GetItemValueChar's raw address into a managed string. For example, a field
            /// read that yields a native buffer holding Movie sets pValue to "Movie", frees the
            /// buffer and returns the native code. When no address is written, pValue keeps its
            /// previous value while the code is still returned.
            /// </summary>
            public static ErrorCode GetItemValueString(AgentHandle agent, string szField, ref string pValue)
            {
                nint handle = System.IntPtr.Zero;
                ErrorCode ret = GetItemValueChar(agent, szField, ref handle);
                if (handle != System.IntPtr.Zero)
                {
                    // Copies up to the first zero byte, decoded as UTF-8 on Linux, before the
                    // buffer is released on the next line.
                    pValue = Marshal.PtrToStringAnsi(handle);
                    Interop.Libc.Free(handle);
                }
                return ret;
            }

            /// <summary>
            /// Shares its name with the private extern above and differs only in taking ref string.
            /// Inside the body the nint local makes the call resolve to the extern, so there is no
            /// recursion.
            /// </summary>
            public static ErrorCode PreparePlayData(AgentHandle agent, ref string szPrepareData)
            {
                nint handle = System.IntPtr.Zero;
                ErrorCode ret = PreparePlayData(agent, ref handle);
                if (handle != System.IntPtr.Zero)
                {
                    szPrepareData = Marshal.PtrToStringAnsi(handle);
                    Interop.Libc.Free(handle);
                }
                return ret;
            }

            /// <summary>
            /// nPageIndex is forwarded unchanged. The same zero check and free happen as in the
            /// other wrappers, and the native ErrorCode is returned whether or not text came back.
            /// </summary>
            public static ErrorCode GetItem(AgentHandle agent, int nPageIndex, ref string pValue)
            {
                nint handle = System.IntPtr.Zero;
                ErrorCode ret = GetItem(agent, nPageIndex, ref handle);
                if (handle != System.IntPtr.Zero)
                {
                    pValue = Marshal.PtrToStringAnsi(handle);
                    Interop.Libc.Free(handle);
                }
                return ret;
            }

            /// <summary>
            /// Needs no agent handle: the mount path alone identifies the storage. The id text is
            /// copied into ppStorageId and its native buffer is freed.
            /// </summary>
            public static ErrorCode GetStorageID(string pMountPath, ref string ppStorageId)
            {
                nint handle = System.IntPtr.Zero;
                ErrorCode ret = GetStorageID(pMountPath, ref handle);
                if (handle != System.IntPtr.Zero)
                {
                    ppStorageId = Marshal.PtrToStringAnsi(handle);
                    Interop.Libc.Free(handle);
                }
                return ret;
            }
        }

        /// <summary>
        /// Binds the general parameter object that RequestList consumes. CreateGeneralParam writes
        /// a GeneralParamHandle through its ref argument, the setters store strings, ints, bools
        /// and a raw pointer in it, and DestroyGeneralParam ends it. The string getters use the
        /// raw-extern-plus-wrapper pattern. The int, bool and service-provider getters write
        /// straight into their ref arguments.
        /// </summary>
        internal static class CSFGeneralType
        {
            /// <summary>
            /// The handle is written through the ref argument. Read the ErrorCode before using it,
            /// since nothing here resets the variable on failure.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_general_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreateGeneralParam(ref GeneralParamHandle pParam);

            /// <summary>
            /// Takes the handle by value, so the caller's copy is not cleared and must not be
            /// reused after this call.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_general_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyGeneralParam(GeneralParamHandle param);

            /// <summary>
            /// Each string setter passes a temporary native copy that the runtime frees when the
            /// call returns. A value kept by the parameter object has to be copied natively.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_source", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralSource(GeneralParamHandle param, string szSource);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_path", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralPath(GeneralParamHandle param, string szPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_folder_id", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralFolderId(GeneralParamHandle param, string szFolderId);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_content_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralContentType(GeneralParamHandle param, string szContentType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_sort_category", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralSortCategory(GeneralParamHandle param, string szSortCategory);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_user_data", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralUserData(GeneralParamHandle param, string szUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_prepare_data", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralPrepareData(GeneralParamHandle param, string szPreparedata);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_mode_name", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralModeName(GeneralParamHandle param, string szModelName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_key_word", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralKeyWord(GeneralParamHandle param, string szKeyword);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_playlist_name", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralPlaylistName(GeneralParamHandle param, string szPlayListName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_extension", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralExtension(GeneralParamHandle param, string szExtension);

            /// <summary>
            /// The prefetch count is a signed int passed unchecked, so zero and negative values
            /// reach the native side as they are.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_prefetch_num", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralPrefetchNum(GeneralParamHandle param, int nPrefectchNum);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_bus_value", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralBusValue(GeneralParamHandle param, int nBusValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_device_value", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralDeviceValue(GeneralParamHandle param, int nDeviceValue);

            /// <summary>
            /// Bool parameters are marshalled as four-byte values by default, so false goes over as
            /// 0 and true as 1.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_is_uhd_meta", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralIsUhdMeta(GeneralParamHandle param, bool bIsUHDMeta);

            /// <summary>
            /// Stores a raw address as is. The managed side neither pins nor frees its target, so
            /// the memory has to outlive every use the native side makes of it.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_service_provider", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralServiceProvider(GeneralParamHandle param, nint pServiceProvider);

            /// <summary>
            /// Raw string getters such as this one are private. Each has a public wrapper of the
            /// same name further down that copies the text and frees the buffer.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_source", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralSource(GeneralParamHandle param, ref nint szSource);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_path", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralPath(GeneralParamHandle param, ref nint szPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_folder_id", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralFolderId(GeneralParamHandle param, ref nint szFolderId);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_content_type", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralContentType(GeneralParamHandle param, ref nint szContentType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_sort_category", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralSortCategory(GeneralParamHandle param, ref nint szSortCategory);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_user_data", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralUserData(GeneralParamHandle param, ref nint szUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_prepare_data", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralPrepareData(GeneralParamHandle param, ref nint szPreparedata);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_mode_name", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralModeName(GeneralParamHandle param, ref nint szModelName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_key_word", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralKeyWord(GeneralParamHandle param, ref nint szKeyword);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_playlist_name", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralPlaylistName(GeneralParamHandle param, ref nint szPlayListName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_extension", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetGeneralExtension(GeneralParamHandle param, ref nint szExtension);

            /// <summary>
            /// SetGeneralIsPartial and GetGeneralIsPartial carry a four-byte bool in each
            /// direction.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_general_is_partial", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetGeneralIsPartial(GeneralParamHandle param, bool bIsPartial);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_is_partial", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralIsPartial(GeneralParamHandle param, ref bool pbIsPartial);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_prefetch_num", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralPrefetchNum(GeneralParamHandle param, ref int pnPrefectchNum);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_bus_value", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralBusValue(GeneralParamHandle param, ref int pnBusValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_device_value", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralDeviceValue(GeneralParamHandle param, ref int pnDeviceValue);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_is_uhd_meta", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralIsUhdMeta(GeneralParamHandle param, ref bool pbIsUHDMeta);

            /// <summary>
            /// Public raw getter that writes the stored pointer into the ref nint. Unlike the
            /// string getters, it involves no copy and no free, so the address is returned exactly
            /// as stored.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_general_service_provider", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetGeneralServiceProvider(GeneralParamHandle param, ref nint ppServiceProvider);

            /// <summary>
            /// Copies the source string out of the parameter object and frees the native buffer. If
            /// the native call leaves the pointer at zero, szSource keeps the caller's value and
            /// only the ErrorCode signals the outcome.
            /// </summary>
            public static ErrorCode GetGeneralSource(GeneralParamHandle param, ref string szSource)
            {
                nint sourceHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralSource(param, ref sourceHandle);
                if (sourceHandle != System.IntPtr.Zero)
                {
                    szSource = Marshal.PtrToStringAnsi(sourceHandle);
                    Interop.Libc.Free(sourceHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralPath(GeneralParamHandle param, ref string szPath)
            {
                nint pathHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralPath(param, ref pathHandle);
                if (pathHandle != System.IntPtr.Zero)
                {
                    szPath = Marshal.PtrToStringAnsi(pathHandle);
                    Interop.Libc.Free(pathHandle);
                }
                return ret;
            }

            /// <summary>
            /// Same zero check, copy and free as GetGeneralSource, applied to the folder id.
            /// </summary>
            public static ErrorCode GetGeneralFolderId(GeneralParamHandle param, ref string szFolderId)
            {
                nint folderHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralFolderId(param, ref folderHandle);
                if (folderHandle != System.IntPtr.Zero)
                {
                    szFolderId = Marshal.PtrToStringAnsi(folderHandle);
                    Interop.Libc.Free(folderHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralContentType(GeneralParamHandle param, ref string szContentType)
            {
                nint contentHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralContentType(param, ref contentHandle);
                if (contentHandle != System.IntPtr.Zero)
                {
                    szContentType = Marshal.PtrToStringAnsi(contentHandle);
                    Interop.Libc.Free(contentHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralSortCategory(GeneralParamHandle param, ref string szSortCategory)
            {
                nint sortHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralSortCategory(param, ref sortHandle);
                if (sortHandle != System.IntPtr.Zero)
                {
                    szSortCategory = Marshal.PtrToStringAnsi(sortHandle);
                    Interop.Libc.Free(sortHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralUserData(GeneralParamHandle param, ref string szUserData)
            {
                nint userHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralUserData(param, ref userHandle);
                if (userHandle != System.IntPtr.Zero)
                {
                    szUserData = Marshal.PtrToStringAnsi(userHandle);
                    Interop.Libc.Free(userHandle);
                }
                return ret;
            }

            /// <summary>
            /// Returns the prepare-data string stored in the parameter object, using the same
            /// copy-then-free order so no buffer is read after release.
            /// </summary>
            public static ErrorCode GetGeneralPrepareData(GeneralParamHandle param, ref string szPreparedata)
            {
                nint prepareHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralPrepareData(param, ref prepareHandle);
                if (prepareHandle != System.IntPtr.Zero)
                {
                    szPreparedata = Marshal.PtrToStringAnsi(prepareHandle);
                    Interop.Libc.Free(prepareHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralModeName(GeneralParamHandle param, ref string szModelName)
            {
                nint modeHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralModeName(param, ref modeHandle);
                if (modeHandle != System.IntPtr.Zero)
                {
                    szModelName = Marshal.PtrToStringAnsi(modeHandle);
                    Interop.Libc.Free(modeHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralKeyWord(GeneralParamHandle param, ref string szKeyword)
            {
                nint keyHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralKeyWord(param, ref keyHandle);
                if (keyHandle != System.IntPtr.Zero)
                {
                    szKeyword = Marshal.PtrToStringAnsi(keyHandle);
                    Interop.Libc.Free(keyHandle);
                }
                return ret;
            }

            public static ErrorCode GetGeneralPlaylistName(GeneralParamHandle param, ref string szPlayListName)
            {
                nint playHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralPlaylistName(param, ref playHandle);
                if (playHandle != System.IntPtr.Zero)
                {
                    szPlayListName = Marshal.PtrToStringAnsi(playHandle);
                    Interop.Libc.Free(playHandle);
                }
                return ret;
            }

            /// <summary>
            /// The extension wrapper follows the same shape. A non-zero pointer is freed even when
            /// the ErrorCode reports failure.
            /// </summary>
            public static ErrorCode GetGeneralExtension(GeneralParamHandle param, ref string szExtension)
            {
                nint extHandle = System.IntPtr.Zero;
                ErrorCode ret = GetGeneralExtension(param, ref extHandle);
                if (extHandle != System.IntPtr.Zero)
                {
                    szExtension = Marshal.PtrToStringAnsi(extHandle);
                    Interop.Libc.Free(extHandle);
                }
                return ret;
            }
        }

        /// <summary>
        /// Binds five kinds of native parameter objects: page style, share, share user data,
        /// playlist file and playlist item. Each kind has a Create export that writes a handle
        /// through ref and a Destroy export that takes it by value, with typed setters and getters
        /// in between. The string getters are private raw externs wrapped by ref string overloads
        /// at the end of the class, following the copy-then-free pattern.
        /// </summary>
        internal static class CSFType
        {
            /// <summary>
            /// Create calls write the new handle through ref, and Destroy calls take it by value.
            /// The caller's variable still holds the old address after destruction.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_page_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreatePageParam(ref PageParamHandle pParam);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_page_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyPageParam(PageParamHandle param);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_share_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreateShareParam(ref ShareParamHandle pParam);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_share_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyShareParam(ShareParamHandle param);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_share_user_data_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreateShareUserDataParam(ref ShareUserDataParamHandle pParam);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_share_user_data_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyShareUserDataParam(ShareUserDataParamHandle param);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_playlist_file_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreatePlaylistFileParam(ref PlaylistFileParamHandle pParam);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_playlist_file_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyPlaylistFileParam(PlaylistFileParamHandle param);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_create_playlist_item_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode CreatePlaylistItemParam(ref PlaylistItemParamHandle pParam);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_destroy_playlist_item_param", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DestroyPlaylistItemParam(PlaylistItemParamHandle param);

            /// <summary>
            /// The mask goes over as a signed int; any combination of bits is passed unchecked.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_mask", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyleMask(PageParamHandle param, int nMask);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_order", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyleOrder(PageParamHandle param, PageOrder eOrder);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_group_index", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyleGroupIndex(PageParamHandle param, int nGroupIndex);

            /// <summary>
            /// Row and column counts are signed ints passed unchecked, so zero or negative values
            /// are left for the native side to handle.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_row", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyleRow(PageParamHandle param, int nRow);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_column", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStyleColumn(PageParamHandle param, int nColumn);

            /// <summary>
            /// The padding flag is a four-byte bool on the native side.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_page_style_padding", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPageStylePadding(PageParamHandle param, bool bNeedPadding);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_share_dest_dev_path", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetShareDestDevPath(ShareParamHandle param, string szDestDevPath);

            /// <summary>
            /// DevType values are passed as their underlying integers, so a number not named in the
            /// enum still crosses unchanged.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_share_source_dev_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetShareSourceDevType(ShareParamHandle param, DevType nSourceDevType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_share_dest_dev_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetShareDestDevType(ShareParamHandle param, DevType nDestDevType);

            /// <summary>
            /// pUserData is stored as an opaque pointer-sized value. The callback is set separately
            /// through the next export on the same user-data object.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_share_user_data_udata", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetShareUserDataUdata(ShareUserDataParamHandle param, nint pUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_share_user_data_cb", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetShareUserDataCB(ShareUserDataParamHandle param, ShareNetCompleteCB cb);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_file_path", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistFilePath(PlaylistFileParamHandle param, string szPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_file_name", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistFileName(PlaylistFileParamHandle param, string szName);

            /// <summary>
            /// The maximum item count is a signed int with no managed range check.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_file_max_item_count", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistFileMaxItemCount(PlaylistFileParamHandle param, int nMaxItemCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_media_id", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemMediaId(PlaylistItemParamHandle param, string szMediaId);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_title", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemTitle(PlaylistItemParamHandle param, string szTitle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_path", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemPath(PlaylistItemParamHandle param, string szFilePath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_mime_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemMimeType(PlaylistItemParamHandle param, string szMimeType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_artist", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemArtist(PlaylistItemParamHandle param, string szArtist);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_album", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemAlbum(PlaylistItemParamHandle param, string szAlbum);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_genre", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemGenre(PlaylistItemParamHandle param, string szGenre);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_year", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemYear(PlaylistItemParamHandle param, string szYear);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_thumbnail_path", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemThumbnailPath(PlaylistItemParamHandle param, string szThumbnailPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_location_tag", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemLocationTag(PlaylistItemParamHandle param, string szLocationTag);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_format", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemFormat(PlaylistItemParamHandle param, string szFormat);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_name", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemName(PlaylistItemParamHandle param, string szFileName);

            /// <summary>
            /// Duration and size are unsigned 64-bit values (ulonglong_t is System.UInt64), ranging
            /// from 0 to 18446744073709551615.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_duration", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemDuration(PlaylistItemParamHandle param, ulonglong_t ullDuration);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_size", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemSize(PlaylistItemParamHandle param, ulonglong_t ullSize);

            /// <summary>
            /// Add and modification times are signed 32-bit values, so anything past 2147483647
            /// cannot be expressed in this field.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_addtime", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemAddtime(PlaylistItemParamHandle param, Int32 addtime);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_modtime", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemModtime(PlaylistItemParamHandle param, Int32 modtime);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_playcount", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemPlaycount(PlaylistItemParamHandle param, int nPlayCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_samplerate", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemSamplerate(PlaylistItemParamHandle param, int nSamplerate);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_bit_resolution", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemBitResolution(PlaylistItemParamHandle param, int nBitResolution);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_bit_rate", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemBitRate(PlaylistItemParamHandle param, int nBitrate);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_media_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemMediaType(PlaylistItemParamHandle param, int nMediaType);

            /// <summary>
            /// The DRM flag crosses as a four-byte bool.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_set_playlist_item_drm", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetPlaylistItemDrm(PlaylistItemParamHandle param, bool bIsDrm);

            /// <summary>
            /// Integer, enum and bool getters write straight into their ref arguments. Whether the
            /// variable is written on failure depends on the native function, so check the
            /// ErrorCode first.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_mask", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStyleMask(PageParamHandle param, ref int pnMask);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_order", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStyleOrder(PageParamHandle param, ref PageOrder peOrder);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_group_index", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStyleGroupIndex(PageParamHandle param, ref int pnGroupIndex);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_row", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStyleRow(PageParamHandle param, ref int pnRow);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_column", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStyleColumn(PageParamHandle param, ref int pnColumn);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_page_style_padding", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPageStylePadding(PageParamHandle param, ref bool pbNeedPadding);

            /// <summary>
            /// Raw getter for the share destination path; the public overload with a ref string
            /// parameter copies and frees it.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_share_dest_dev_path", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetShareDestDevPath(ShareParamHandle param, ref nint szDestDevPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_share_source_dev_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetShareSourceDevType(ShareParamHandle param, ref DevType pnSourceDevType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_share_dest_dev_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetShareDestDevType(ShareParamHandle param, ref DevType pnDestDevType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_file_path", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistFilePath(PlaylistFileParamHandle param, ref nint szPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_file_name", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistFileName(PlaylistFileParamHandle param, ref nint szName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_file_max_item_count", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistFileMaxItemCount(PlaylistFileParamHandle param, ref int pnMaxItemCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_media_id", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemMediaId(PlaylistItemParamHandle param, ref nint szMediaId);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_title", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemTitle(PlaylistItemParamHandle param, ref nint szTitle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_path", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemPath(PlaylistItemParamHandle param, ref nint szFilePath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_mime_type", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemMimeType(PlaylistItemParamHandle param, ref nint szMimeType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_artist", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemArtist(PlaylistItemParamHandle param, ref nint szArtist);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_album", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemAlbum(PlaylistItemParamHandle param, ref nint szAlbum);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_genre", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemGenre(PlaylistItemParamHandle param, ref nint szGenre);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_year", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemYear(PlaylistItemParamHandle param, ref nint szYear);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_thumbnail_path", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemThumbnailPath(PlaylistItemParamHandle param, ref nint szThumbnailPath);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_location_tag", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemLocationTag(PlaylistItemParamHandle param, ref nint szLocationTag);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_format", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemFormat(PlaylistItemParamHandle param, ref nint szFormat);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_name", CallingConvention = CallingConvention.Cdecl)]
            private static extern ErrorCode GetPlaylistItemName(PlaylistItemParamHandle param, ref nint szFileName);

            /// <summary>
            /// Reads an unsigned 64-bit duration into the ref slot, 8 bytes regardless of process
            /// bitness.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_duration", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemDuration(PlaylistItemParamHandle param, ref ulonglong_t pullDuration);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_size", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemSize(PlaylistItemParamHandle param, ref ulonglong_t pullSize);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_addtime", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemAddtime(PlaylistItemParamHandle param, ref Int32 paddtime);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_modtime", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemModtime(PlaylistItemParamHandle param, ref Int32 pmodtime);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_playcount", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemPlaycount(PlaylistItemParamHandle param, ref int pnPlayCount);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_samplerate", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemSamplerate(PlaylistItemParamHandle param, ref int pnSamplerate);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_bit_resolution", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemBitResolution(PlaylistItemParamHandle param, ref int pnBitResolution);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_bit_rate", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemBitRate(PlaylistItemParamHandle param, ref int pnBitrate);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_media_type", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemMediaType(PlaylistItemParamHandle param, ref int pnMediaType);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_param_get_playlist_item_drm", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetPlaylistItemDrm(PlaylistItemParamHandle param, ref bool pbIsDrm);

            /// <summary>
            /// Copies the destination device path and frees the native buffer. A zero pointer
            /// leaves szDestDevPath unchanged, and the ErrorCode passes through.
            /// </summary>
            public static ErrorCode GetShareDestDevPath(ShareParamHandle param, ref string szDestDevPath)
            {
                nint pathHandle = System.IntPtr.Zero;
                ErrorCode ret = GetShareDestDevPath(param, ref pathHandle);
                if (pathHandle != System.IntPtr.Zero)
                {
                    szDestDevPath = Marshal.PtrToStringAnsi(pathHandle);
                    Interop.Libc.Free(pathHandle);
                }
                return ret;
            }

            /// <summary>
            /// For playlist file paths, the pointer is freed whenever it is non-zero, whatever
            /// ErrorCode is returned.
            /// </summary>
            public static ErrorCode GetPlaylistFilePath(PlaylistFileParamHandle param, ref string szPath)
            {
                nint pathHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistFilePath(param, ref pathHandle);
                if (pathHandle != System.IntPtr.Zero)
                {
                    szPath = Marshal.PtrToStringAnsi(pathHandle);
                    Interop.Libc.Free(pathHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistFileName(PlaylistFileParamHandle param, ref string szName)
            {
                nint nameHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistFileName(param, ref nameHandle);
                if (nameHandle != System.IntPtr.Zero)
                {
                    szName = Marshal.PtrToStringAnsi(nameHandle);
                    Interop.Libc.Free(nameHandle);
                }
                return ret;
            }

            /// <summary>
            /// The media id wrapper follows the same sequence: read the address, copy the text,
            /// free the buffer, return the code.
            /// </summary>
            public static ErrorCode GetPlaylistItemMediaId(PlaylistItemParamHandle param, ref string szMediaId)
            {
                nint mediaHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemMediaId(param, ref mediaHandle);
                if (mediaHandle != System.IntPtr.Zero)
                {
                    szMediaId = Marshal.PtrToStringAnsi(mediaHandle);
                    Interop.Libc.Free(mediaHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemTitle(PlaylistItemParamHandle param, ref string szTitle)
            {
                nint titleHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemTitle(param, ref titleHandle);
                if (titleHandle != System.IntPtr.Zero)
                {
                    szTitle = Marshal.PtrToStringAnsi(titleHandle);
                    Interop.Libc.Free(titleHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemPath(PlaylistItemParamHandle param, ref string szFilePath)
            {
                nint pathHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemPath(param, ref pathHandle);
                if (pathHandle != System.IntPtr.Zero)
                {
                    szFilePath = Marshal.PtrToStringAnsi(pathHandle);
                    Interop.Libc.Free(pathHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemMimeType(PlaylistItemParamHandle param, ref string szMimeType)
            {
                nint mimeHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemMimeType(param, ref mimeHandle);
                if (mimeHandle != System.IntPtr.Zero)
                {
                    szMimeType = Marshal.PtrToStringAnsi(mimeHandle);
                    Interop.Libc.Free(mimeHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemArtist(PlaylistItemParamHandle param, ref string szArtist)
            {
                nint artistHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemArtist(param, ref artistHandle);
                if (artistHandle != System.IntPtr.Zero)
                {
                    szArtist = Marshal.PtrToStringAnsi(artistHandle);
                    Interop.Libc.Free(artistHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemAlbum(PlaylistItemParamHandle param, ref string szAlbum)
            {
                nint albumHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemAlbum(param, ref albumHandle);
                if (albumHandle != System.IntPtr.Zero)
                {
                    szAlbum = Marshal.PtrToStringAnsi(albumHandle);
                    Interop.Libc.Free(albumHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemGenre(PlaylistItemParamHandle param, ref string szGenre)
            {
                nint genreHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemGenre(param, ref genreHandle);
                if (genreHandle != System.IntPtr.Zero)
                {
                    szGenre = Marshal.PtrToStringAnsi(genreHandle);
                    Interop.Libc.Free(genreHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemYear(PlaylistItemParamHandle param, ref string szYear)
            {
                nint yearHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemYear(param, ref yearHandle);
                if (yearHandle != System.IntPtr.Zero)
                {
                    szYear = Marshal.PtrToStringAnsi(yearHandle);
                    Interop.Libc.Free(yearHandle);
                }
                return ret;
            }

            /// <summary>
            /// Same pattern for the thumbnail path. Text is decoded as UTF-8 on Linux up to the
            /// first zero byte.
            /// </summary>
            public static ErrorCode GetPlaylistItemThumbnailPath(PlaylistItemParamHandle param, ref string szThumbnailPath)
            {
                nint thumbHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemThumbnailPath(param, ref thumbHandle);
                if (thumbHandle != System.IntPtr.Zero)
                {
                    szThumbnailPath = Marshal.PtrToStringAnsi(thumbHandle);
                    Interop.Libc.Free(thumbHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemLocationTag(PlaylistItemParamHandle param, ref string szLocationTag)
            {
                nint locHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemLocationTag(param, ref locHandle);
                if (locHandle != System.IntPtr.Zero)
                {
                    szLocationTag = Marshal.PtrToStringAnsi(locHandle);
                    Interop.Libc.Free(locHandle);
                }
                return ret;
            }

            public static ErrorCode GetPlaylistItemFormat(PlaylistItemParamHandle param, ref string szFormat)
            {
                nint formatHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemFormat(param, ref formatHandle);
                if (formatHandle != System.IntPtr.Zero)
                {
                    szFormat = Marshal.PtrToStringAnsi(formatHandle);
                    Interop.Libc.Free(formatHandle);
                }
                return ret;
            }

            /// <summary>
            /// The file-name wrapper ends the set; like the others, it does not touch szFileName
            /// when no pointer comes back.
            /// </summary>
            public static ErrorCode GetPlaylistItemName(PlaylistItemParamHandle param, ref string szFileName)
            {
                nint nameHandle = System.IntPtr.Zero;
                ErrorCode ret = GetPlaylistItemName(param, ref nameHandle);
                if (nameHandle != System.IntPtr.Zero)
                {
                    szFileName = Marshal.PtrToStringAnsi(nameHandle);
                    Interop.Libc.Free(nameHandle);
                }
                return ret;
            }
        }

        /// <summary>
        /// Binds playlist file operations. Exist and Create take a playlist file parameter object.
        /// Open writes a PlaylistHandler through its ref argument, and the remaining calls take
        /// that handler by value. Items are added from a playlist item parameter object and
        /// addressed by a signed index for delete and get.
        /// </summary>
        internal static class CSFPlayList
        {
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_exist_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Exist(PlaylistFileParamHandle file);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_create_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Create(PlaylistFileParamHandle file);

            /// <summary>
            /// The handler arrives through pHandle. The calls after it take the handler by value,
            /// so closing or removing it does not clear the caller's variable.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_open_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Open(PlaylistFileParamHandle file, ref PlaylistHandler pHandle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_close_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Close(PlaylistHandler nHandle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_remove_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Remove(PlaylistHandler nHandle);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_rename_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Rename(PlaylistHandler nHandle, string szNewName);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_add_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode AddItem(PlaylistHandler nHandle, PlaylistItemParamHandle item);

            /// <summary>
            /// nItemIndex is a signed int passed unchecked; the native side decides what an
            /// out-of-range index returns.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_delete_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode DeleteItem(PlaylistHandler nHandle, int nItemIndex);

            /// <summary>
            /// Despite its name, szCount is an int that receives the item count.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_get_count_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetCount(PlaylistHandler nHandle, ref int szCount);

            /// <summary>
            /// item is passed by value, so the call cannot replace the caller's handle. The result
            /// reaches the caller through the object the handle refers to, which the CSFType
            /// playlist-item getters read.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_get_item_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetItem(PlaylistHandler nHandle, int nItemIndex, PlaylistItemParamHandle item);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_playlist_flush_v2", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Flush(PlaylistHandler nHandle);
        }

        /// <summary>
        /// Reads properties of storage devices and storage lists, and registers notification
        /// callbacks for USB, DLNA and BD sources. The property getters take a StorageHandle by
        /// value and return their value directly rather than an ErrorCode; text properties come
        /// back as raw nint addresses that this class neither converts nor frees. Lists come from
        /// GetUsbList, GetDlnaList or GetBDList, are walked with GetListCount and GetStorage, and
        /// can be copied with the clone exports and released with the destroy exports.
        /// </summary>
        internal static class CSFStorage
        {
            /// <summary>
            /// Returns the address of native text directly. Unlike the wrappers elsewhere in this
            /// file, nothing here copies or frees it; a caller who needs a string can use
            /// Marshal.PtrToStringAnsi.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_id", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetID(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_name", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetName(StorageHandle storage_device);

            /// <summary>
            /// Sizes are unsigned 64-bit values returned directly, so a failed lookup cannot be
            /// told apart from a real size by the type alone.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_availablesize", CallingConvention = CallingConvention.Cdecl)]
            public static extern ulong GetAvailableSize(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_totalsize", CallingConvention = CallingConvention.Cdecl)]
            public static extern ulong GetTotalSize(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_mountpath", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetMountPath(StorageHandle storage_device);

            /// <summary>
            /// The native int is read as a FileSystem enum value; numbers with no matching name
            /// still arrive as their raw value.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_filesystem", CallingConvention = CallingConvention.Cdecl)]
            public static extern FileSystem GetFileSystem(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_serialnumber", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetSerialNumber(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_vendor", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetVendor(StorageHandle storage_device);

            /// <summary>
            /// Index, address and bus come back as plain signed ints with no status alongside them.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_index", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetIndex(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_address", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetAddress(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_bus", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetBus(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_partitionlabel", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetPartitionLabel(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_class", CallingConvention = CallingConvention.Cdecl)]
            public static extern DeviceClass GetClass(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_ip", CallingConvention = CallingConvention.Cdecl)]
            public static extern nint GetIp(StorageHandle storage_device);

            /// <summary>
            /// The bool result is read from a four-byte native value, where any non-zero value is
            /// true.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_bQuavilorDevice", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool GetQuavilorDevice(StorageHandle storage_device);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_list_count", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetListCount(StorageListHandle storagelist);

            /// <summary>
            /// Note the argument order: the index comes first and the list second. The returned
            /// StorageHandle is a raw handle into the list.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_get_storage", CallingConvention = CallingConvention.Cdecl)]
            public static extern StorageHandle GetStorage(int index, StorageListHandle storagelist);

            /// <summary>
            /// dst receives the new handle through ref, and src is only read. ListClone below does
            /// the same for whole lists.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_clone", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Clone(ref StorageHandle dst, StorageHandle src);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_list_clone", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode ListClone(ref StorageListHandle dst, StorageListHandle src);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_destroy", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode Destroy(StorageHandle storage);

            /// <summary>
            /// ListDestory is bound to csf_storage_list_destory and takes the list handle by value,
            /// leaving the caller's variable unchanged.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_storage_list_destory", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode ListDestory(StorageListHandle storagelist);

            /// <summary>
            /// cb and pUserData are registered together and stay with the native side until
            /// UnsetUsbCallback, which takes no arguments.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_usb_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetUsbCallback(StoragesNotificationCB cb, nint pUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_unset_usb_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode UnsetUsbCallback();

            /// <summary>
            /// eType chooses which USB storages to list, and the resulting list handle is written
            /// through storages.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_usb_list", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetUsbList(StorageDeviceType eType, ref StorageListHandle storages);

            /// <summary>
            /// Both the init and finalize exports take a callback and user data, so each can report
            /// its completion through cb.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_Init_dlna_service", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode InitDlnaService(DlnaInitCB cb, nint user_data);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_finalize_dlna_service", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode FinalizeDlnaService(DlnaInitCB cb, nint user_data);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_dlna_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetDlnaCallback(StoragesNotificationCB cb, nint pUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_unset_dlna_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode UnsetDlnaCallback();

            /// <summary>
            /// The DLNA and BD list exports write a list handle through their ref argument, just
            /// like GetUsbList but without a device-type filter.
            /// </summary>
            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_dlna_list", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetDlnaList(ref StorageListHandle storages);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_get_bd_list", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode GetBDList(ref StorageListHandle storages);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_set_bd_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode SetBdCallback(StoragesNotificationCB cb, nint pUserData);

            [DllImport("/usr/lib/libcsf-content-agent.so", EntryPoint = "csf_unset_bd_callback", CallingConvention = CallingConvention.Cdecl)]
            public static extern ErrorCode UnsetBdCallback();
        }
    }
}
