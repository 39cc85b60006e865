/*
 * Wraps the native channel-provider library through P/Invoke so the channel list can query and
 * change tuner state with managed types. Structured values such as categories, antennas and
 * service lists cross the boundary as JSON text. Outgoing objects are serialized with
 * System.Text.Json, and returned pointers are read into managed strings, deserialized and then
 * released with Marshal.FreeHGlobal. Enum values cross as plain ints and are cast at the boundary.
 * The class keeps no state of its own: every value comes from, or goes to, the native side on each
 * call, and most calls log their inputs or the raw JSON.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.Json;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.App.ChannelList.Common
{
    public class TVSUtil
    {
        #region externs
        /// <summary>
        /// Each declaration binds a symbol in libchannel-provider.so by its exact name. The symbol
        /// is resolved at the first call, so a mismatched name fails at run time rather than at
        /// build time. Functions returning IntPtr hand back a string buffer that the wrappers below
        /// copy into a managed string and then free.
        /// </summary>
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetServices(string json);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetChannelNumber(
            int channelType, ushort major, ushort minor);
        [DllImport("libchannel-provider.so")]
        public static extern ulong ChannelProvider_GetChannelByMajorMinor(
            ushort major, ushort minor);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetMajorDisplay(ushort major);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetChannelLogo(ulong serviceId, bool isVirtualChannel);
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsChannelListSupported();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsSortOptionEnabled();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsEditingEnabled();
        [DllImport("libchannel-provider.so")]
        public static extern int ChannelProvider_GetRecordingMode();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_TuneChannel(ulong serviceId);
        [DllImport("libchannel-provider.so")]
        public static extern int ChannelProvider_GetMaxChannelNumberLength();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsHospitality();
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetAntennaList();
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetAntennaName(int antennaMode, int serviceMode);
        [DllImport("libchannel-provider.so")]
        public static extern void ChannelProvider_SetAntenna(int antennaMode, int serviceMode);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetAntenna();
        [DllImport("libchannel-provider.so")]
        public static extern int ChannelProvider_GetSortMode();
        [DllImport("libchannel-provider.so")]
        public static extern void ChannelProvider_SetSortMode(int sortMode);
        [DllImport("libchannel-provider.so")]
        public static extern ulong ChannelProvider_GetCurrentServiceId();
        [DllImport("libchannel-provider.so")]
        public static extern void ChannelProvider_SetCurrentServiceId(ulong serviceId, bool isVirtualChannel);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetCurrentCategory();
        [DllImport("libchannel-provider.so")]
        public static extern void ChannelProvider_SetCurrentCategory(string json);
        [DllImport("libchannel-provider.so")]
        public static extern IntPtr ChannelProvider_GetCategories();
        [DllImport("libchannel-provider.so")]
        public static extern int ChannelProvider_GetPreferredLanguage();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_CheckSupportMinor();
        [DllImport("libchannel-provider.so")]
        public static extern char ChannelProvider_GetMinorSeparator();
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsSupport(int featureType, string jsonCategory);
        [DllImport("libchannel-provider.so")]
        public static extern bool ChannelProvider_IsRemoteChannelMode();
        [DllImport("libchannel-provider.so")]
        public static extern int ChannelProvider_GetLockMode();
        #endregion externs

        /// <summary>
        /// Returns the service IDs of the given category. The category is serialized to JSON, and
        /// the native side answers with a JSON array of unsigned IDs, so [101, 205] becomes a
        /// two-element list. A JSON null deserializes to null and is replaced by an empty list, so
        /// callers can iterate the result without a null check.
        /// </summary>
        public static List<ulong> GetServices(Category cat)
        {
            Logger.Debug($"------------- start");
            Logger.Debug($"category={cat}");

            string jout = JsonSerializer.Serialize<Category>(cat);

            Logger.Debug($"Before ChannelProvicer_GetServices");
            var ptr = ChannelProvider_GetServices(jout);

            // The native buffer is copied into a managed string here, so it must stay valid until
            // this point; it is freed only after deserialization below.
            string json = Marshal.PtrToStringAuto(ptr);

            Logger.Debug($"After ChannelProvicer_GetServices");
            Logger.Debug($"json=" + json);

            var list = JsonSerializer.Deserialize<List<ulong>>(json)
                ?? new List<ulong>();
            Logger.Debug($"got list with {list.Count} elements");

            // Freeing comes after the string copy, so the returned list no longer depends on
            // native memory.
            Marshal.FreeHGlobal(ptr);

            Logger.Debug($"------------- end");
            return list;
        }

        /// <summary>
        /// Asks the native side to format a displayable channel number from the type and the
        /// major/minor parts, with the enum passed as its underlying int. The buffer is copied
        /// before it is freed, so swapping the two Marshal calls would read released memory.
        /// </summary>
        public static string GetChannelNumber(
            ChannelType channelType, ushort major, ushort minor)
        {
            Logger.Debug($"channelType={channelType}, major={major}, minor={minor}");
            IntPtr pstr = ChannelProvider_GetChannelNumber(
                (int)channelType, major, minor);

            string str = Marshal.PtrToStringAuto(pstr);
            Marshal.FreeHGlobal(pstr);
            return str;
        }

        /// <summary>
        /// Maps a major/minor pair straight to a service ID; the ulong result needs no marshaling
        /// or freeing, unlike the string-returning calls.
        /// </summary>
        public static ulong GetChannelByMajorMinor(ushort major, ushort minor)
        {
            Logger.Debug($" major={major}, minor={minor}");
            ulong serviceId = ChannelProvider_GetChannelByMajorMinor(major, minor);

            return serviceId;
        }

        /// <summary>
        /// Returns the native display text for a major number, using the same copy-then-free order
        /// as GetChannelNumber.
        /// </summary>
        public static string GetMajorDisplay(ushort major)
        {
            Logger.Debug($"major={major}");
            IntPtr pstr = ChannelProvider_GetMajorDisplay(major);

            string str = Marshal.PtrToStringAuto(pstr);
            Marshal.FreeHGlobal(pstr);
            return str;
        }

        /// <summary>
        /// Returns the logo string for a service, with isVirtualChannel passed through unchanged;
        /// the buffer is released after copying.
        /// </summary>
        public static string GetChannelLogo(ulong serviceId, bool isVirtualChannel)
        {
            Logger.Debug($"serviceId={serviceId}");
            IntPtr pstr = ChannelProvider_GetChannelLogo(serviceId, isVirtualChannel);

            string str = Marshal.PtrToStringAuto(pstr);
            Marshal.FreeHGlobal(pstr);
            return str;
        }

        /// <summary>
        /// This query and the boolean and int queries that follow are direct pass-throughs with
        /// only a log line. Nothing is cached, so each call reaches the library again.
        /// </summary>
        public static bool IsChannelListSupported()
        {
            Logger.Debug($"");
            return ChannelProvider_IsChannelListSupported();
        }

        public static bool IsSortOptionEnabled()
        {
            Logger.Debug($"");
            return ChannelProvider_IsSortOptionEnabled();
        }

        public static bool IsEditingEnabled()
        {
            Logger.Debug($"");
            return ChannelProvider_IsEditingEnabled();
        }

        /// <summary>
        /// The native int is cast without a range check. Here 0 to 3 map to Unknown, NotRecording,
        /// Recording and Timeshifting, and any other value becomes an unnamed RecordingMode that
        /// matches none of them.
        /// </summary>
        public static RecordingMode GetRecordingMode()
        {
            Logger.Debug($"");
            return (RecordingMode)ChannelProvider_GetRecordingMode();
        }

        public static bool TuneChannel(ulong serviceId)
        {
            Logger.Debug($"");
            return ChannelProvider_TuneChannel(serviceId);
        }

        public static int GetMaxChannelNumberLength()
        {
            Logger.Debug($"");
            return ChannelProvider_GetMaxChannelNumberLength();
        }

        public static bool IsHospitality()
        {
            Logger.Debug($"");
            return ChannelProvider_IsHospitality();
        }

        /// <summary>
        /// Deserializes a JSON array of TvMode entries. The list created at the start is replaced
        /// by the deserialized one, and a JSON null gives a null result because no empty-list
        /// substitute is applied here, unlike GetServices.
        /// </summary>
        public static List<TvMode> GetAntennaList()
        {
            Logger.Debug($"------------- start");

            List<TvMode> list = new List<TvMode>();

            Logger.Debug($"Before ChannelProvider_GetAntennaList");
            var pstr = ChannelProvider_GetAntennaList();

            string json = Marshal.PtrToStringAuto(pstr);

            Logger.Debug($"After ChannelProvider_GetAntennaList");
            Logger.Debug($"json=" + json);

            list = JsonSerializer.Deserialize<List<TvMode>>(json);

            Marshal.FreeHGlobal(pstr);
            Logger.Debug($"------------- end");

            return list;
        }

        /// <summary>
        /// Only antennaMode and serviceMode are sent, each cast to int; SetAntenna sends the same
        /// pair, so both calls describe an antenna by these two fields alone.
        /// </summary>
        public static string GetAntennaName(TvMode tvmode)
        {
            Logger.Debug($"tvMode={tvmode}");
            IntPtr pstr = ChannelProvider_GetAntennaName((int)tvmode.antennaMode, (int)tvmode.serviceMode);

            string str = Marshal.PtrToStringAuto(pstr);
            Marshal.FreeHGlobal(pstr);
            return str;
        }

        public static void SetAntenna(TvMode tvmode)
        {
            Logger.Debug($"tvMode={tvmode}");
            ChannelProvider_SetAntenna((int)tvmode.antennaMode, (int)tvmode.serviceMode);
        }

        /// <summary>
        /// Reads the active antenna as a single JSON TvMode object, then frees the buffer once
        /// deserialization has copied the data out.
        /// </summary>
        public static TvMode GetAntenna()
        {
            var pstr = ChannelProvider_GetAntenna();

            string json = Marshal.PtrToStringAuto(pstr);

            Logger.Debug($"After ChannelProvider_GetAntenna");
            Logger.Debug($"json=" + json);

            TvMode antenna = JsonSerializer.Deserialize<TvMode>(json);

            Marshal.FreeHGlobal(pstr);
            return antenna;
        }

        /// <summary>
        /// Cast the same way as GetRecordingMode: 0 gives Unknown, 1 gives ByNumber and 2 gives
        /// ByName.
        /// </summary>
        public static SortMode GetSortMode()
        {
            Logger.Debug($"");
            SortMode sortMode = (SortMode)ChannelProvider_GetSortMode();
            Logger.Debug($"sortMode={sortMode}");
            return sortMode;
        }

        /// <summary>
        /// Sends the enum's underlying int, the reverse of GetSortMode, so ByName goes out as 2.
        /// </summary>
        public static void SetSortMode(SortMode s)
        {
            Logger.Debug($"sortMode={s}");
            ChannelProvider_SetSortMode((int)s);
        }

        public static ulong GetCurrentServiceId()
        {
            Logger.Debug($"");
            return ChannelProvider_GetCurrentServiceId();
        }

        public static void SetCurrentServiceId(
            ulong serviceId, bool isVirtualChannel)
        {
            Logger.Debug($"serviceId={serviceId}, isVirtualChannel={isVirtualChannel}");
            ChannelProvider_SetCurrentServiceId(serviceId, isVirtualChannel);
        }

        /// <summary>
        /// Reads the current category as JSON. If deserialization yields null, as it does for a
        /// JSON null, a placeholder is returned with ID Unknown, subID 0, eCategory -1 and name
        /// "Unknown", so callers get a non-null category in that case.
        /// </summary>
        public static Category GetCurrentCategory()
        {
            var pstr = ChannelProvider_GetCurrentCategory();

            string json = Marshal.PtrToStringAuto(pstr);

            Logger.Debug($"After ChannelProvider_GetCurrentCategory");
            Logger.Debug($"json=" + json);

            Category cat = JsonSerializer.Deserialize<Category>(json);
            if (cat is null)
            {
                Logger.Debug($"Deserialization of Category failed");
                cat = new Category
                {
                    id = Category.ID.Unknown,
                    subID = 0,
                    eCategory = -1,
                    categoryName = "Unknown"
                };
            }
            else
            {
                Logger.Debug($"category=[{cat.id}, {cat.subID}, {cat.eCategory}");
            }

            Marshal.FreeHGlobal(pstr);
            return cat;
        }

        /// <summary>
        /// Serializes with the same Category type that GetCurrentCategory deserializes, so a
        /// category obtained from the getter can be handed back here.
        /// </summary>
        public static void SetCurrentCategory(Category cat)
        {
            Logger.Debug($"category={cat}");
            string json = JsonSerializer.Serialize<Category>(cat);
            Logger.Debug($"json=" + json);
            ChannelProvider_SetCurrentCategory(json);
        }

        /// <summary>
        /// Returns categories as a list of groups, because the native JSON is an array of arrays:
        /// [[a, b], [c]] gives two inner lists. As in GetAntennaList, a JSON null yields null.
        /// </summary>
        public static List<List<Category>> GetCategories()
        {
            Logger.Debug($"------------- start");
            List<List<Category>> list = new List<List<Category>>();

            Logger.Debug($"Before ChannelProvider_GetCategories");
            var pstr = ChannelProvider_GetCategories();

            string json = Marshal.PtrToStringAuto(pstr);

            Logger.Debug($"After ChannelProvider_GetCategories");
            Logger.Debug($"json=" + json);

            list = JsonSerializer.Deserialize<List<List<Category>>>(json);

            Marshal.FreeHGlobal(pstr);
            Logger.Debug($"------------- end");
            return list;
        }

        /// <summary>
        /// The native int is cast to LanguageCode without validation, and this call does not log.
        /// </summary>
        public static LanguageCode GetPreferredLanguage()
        {
            return (LanguageCode)ChannelProvider_GetPreferredLanguage();
        }

        public static bool CheckSupportMinor()
        {
            return ChannelProvider_CheckSupportMinor();
        }

        public static char GetMinorSeparator()
        {
            return ChannelProvider_GetMinorSeparator();
        }

        /// <summary>
        /// Asks whether a feature applies to a category. The Feature enum goes as its int,
        /// ChangeNumber 0 through InsecureChannel 7, so Delete is sent as 2, and the category goes
        /// as JSON.
        /// </summary>
        public static bool IsSupport(Feature feature, Category category)
        {
            Logger.Debug($"category={category}");
            string json = JsonSerializer.Serialize<Category>(category);
            Logger.Debug($"json=" + json);

            return ChannelProvider_IsSupport((int)feature, json);
        }

        public static bool IsRemoteChannelMode()
        {
            return ChannelProvider_IsRemoteChannelMode();
        }

        /// <summary>
        /// Child is 0 and Time is 1; any other native value passes through the cast unnamed.
        /// </summary>
        public static LockMode GetLockMode()
        {
            return (LockMode)ChannelProvider_GetLockMode();
        }
    }
}
