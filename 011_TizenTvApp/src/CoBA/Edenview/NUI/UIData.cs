using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    ///  UIData
    /// </summary>
    public class UIData
    {
        /// <summary>
        ///  Extension Data
        /// </summary>
        public object extension { get; set; } = null;
    }

    /// <summary>
    ///  Category Root Extension
    /// </summary>
    public class CategoryRootExtension
    {
        /// <summary>
        ///  App ID
        /// </summary>
        public string app_id { get; set; } = "";
        /// <summary>
        ///  Building Block ID
        /// </summary>
        public string bp_id { get; set; } = "";
        /// <summary>
        ///  Root VO ID
        /// </summary>
        public string root_id { get; set; } = "";
        /// <summary>
        /// landscape weight
        /// </summary>
        public int sync_range { get; set; } = GUIDef.DEFAULT_SYNC_RANGE;
        /// <summary>
        /// portrait weight
        /// </summary>
        public int portrait_sync_range { get; set; } = GUIDef.DEFAULT_SYNC_RANGE;
        /// <summary>
        /// loading ahead flag
        /// </summary>
        public bool preloading { get; set; } = false;
        /// <summary>
        /// layout flag
        /// </summary>
        public bool composition_item { get; set; } = false;
    }
}
