using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @brief Preview UI Resource Object
     */
    public sealed class ResourcePreview : ResourceCommon
	{
		/**
		 * @brief 부가 기능 Class
		 */
		public sealed class PreviewExtention
		{
			/**
			  * @brief dim처리 유무
			  * @return bool
			  */
			public bool dim = false;

			/**
			  * @brief 애니메이션 지원 여부
			  * @return bool
			  */
			public bool animation_support = true;

			/**
			  * @brief 포커스 시 아이콘 애니메이션 프레임 수 
			  * @return int
			  */
			public int focused_icon_animation_count = 60;

			/**
			  * @brief 포커스 애니메이션 최초 프레임
			  * @return int
			  */
			public int focused_icon_animation_start_index = 1;

			/**
			 * @brief 포커스를 받아 애니메이션이 적용되었을때의 마지막 프레임 상태에 있는 포커스 이미지의 위치 
			  * @return int
			  */
			public int focused_icon_animation_end_index = 60;

			/**
			  * @brief 포커스를 잃고 아이콘에 해당하는 이미지의 위치
			  * @return int
			  */
			public int unfocused_icon_index = 0;

			/**
			  * @brief 로딩상태 체크
			  * @return bool
			  */
			public bool flag_loading = false;

			/**
			 * @brief 1차
			 * @return current_source
			 */
			public bool current_source = false;


			/**
			 * @brief 로딩 아이콘 경로
			  * @return string
			  */
			public string loading_icon = null;

			/**
			  * @brief 체크 아이콘 경로
			  * @return string
			  */
			public string check_icon = null;

			/**
			  * @brief 로딩 아이콘 애니메이션 프레임 수
			  * @return int
			  */
			public int loading_icon_animation_count = 36;

			/**
			 * @brief Last Input for EPG/Full guide/Category/Channel
			 */
			public bool support_marker = false;

			/**
			 * @brief Used for Tv 05 (Common) UI for Dtv Epg banner
			 */
			public string tooltip_msg = "";

			/**
			 * @brief tts
			 */
			public string subtitle_tts = "";
		}

		/// <summary>
		/// Public fields are serialized by Newtonsoft.Json under these exact names. Renaming a
		/// field changes the JSON the UI receives.
		/// </summary>
		public PreviewExtention extension;

		/**
		 * @brief Constructor
		 */
		public ResourcePreview()
		{
			// The extension object is created before anything else, so callers can set its fields
			// without checking for null.
			extension = new PreviewExtention();


			// Tizen Lite devices turn off icon animation by default. Callers may still change the
			// setting afterwards.
			if (FSSystemProperty.IsTizenLite)
			{
				extension.animation_support = false;
			}

			// This sets the default type. Tiles that need a different preview kind overwrite it,
			// as ResourceEdit does.
			type = "SettingPreview";
		}
	}
}
