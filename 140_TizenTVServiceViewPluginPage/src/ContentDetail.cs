using System.Collections.Generic;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// ResourceData에서 넘겨주는 정보와 UI가 그려지는 정보가 다르기 때문에 UI 에 넘겨주기 위해 관여하는 클래스이다.
    /// 정보를 넘겨줄 때 필요한 값들로 형변환 후 넘겨주는 형태를 보인다.
    /// </summary>
    public class ContentDetail
    {
        /// <summary>
        /// Defaults to -1 until a score is set, so an unset score can be told apart from a real
        /// score of zero.
        /// </summary>
        public int metacritic_score { get; set; } = -1;
        public string parental_rating { get; set; }
        public string price { get; set; }
        public string year { get; set; }
        /// <summary>
        /// Not initialized, so readers must handle null lists.
        /// </summary>
        public List<string> logo_icon_list { get; set; }
        public List<string> app_name_list { get; set; }
        public bool show_title_logo { get; set; }
        public int extra_logo_count { get; set; }
        public string content_title { get; set; }
        public string hdr { get; set; }
        public string content_description { get; set; }
        /// <summary>
        /// Defaults to the CC_Point3100 color chip unless the data supplies another one.
        /// </summary>
        public string badge_color_chip { get; set; } = "CC_Point3100";
        public string season_info { get; set; }
        public string badge_info { get; set; }
    }
}
