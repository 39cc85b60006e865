/*
 * Holds process-wide switches, one per remote key or button, and each starts false, so no key
 * begins disabled. They are static with public setters, so any code may flip one and every reader
 * sees the change at once.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class DisUseKey
    {
        // dtv특정 앞에서만 사용가능한 키 정리
        public static bool IsDisuseCIMenuKey { get; set; } = false;
        public static bool IsDisuseSignalInfoKey { get; set; } = false;
        public static bool IsDisusedBtnCHListKey { get; set; } = false;
        public static bool IsDisusedBtnDTVPlayKey { get; set; } = false;
        public static bool IsDisusedRecondingsKey { get; set; } = false;
        public static bool IsDisuseDoneKey { get; set; } = false;
        public static bool IsDisuseToggleKey { get; set; } = false;
        public static bool IsDisuseVolumeKey { get; set; } = false;
        public static bool IsDisuseSecureKey { get; set; } = false;
        /// <summary>
        /// Unlike the other properties here, true means a capability is supported rather than a key
        /// disabled.
        /// </summary>
        public static bool IsSupportWallProduct { get; set; } = false;

        //------ 본방송 리스트 ------//
        public static bool IsDisusedBtnTVKeyHome { get; set; } = false; //[B]HOME
        public static bool IsDisusedBtnTVKeyAntennaKey { get; set; } = false;
        public static bool IsDisusedBtnRecord { get; set; } = false; //[B] 녹화
        public static bool IsDisusedBtnTimeShift { get; set; } = false; //[B] 타임시프트
        public static bool IsDisusedBtnStop { get; set; } = false; //[B] STOP(타임시프트)

        public static bool IsDisusedBtnScheculeManger { get; set; } = false; //[B] 예약목록
        //------ 녹화된 목록 ------//
        public static bool IsDisusedBtnPlayBack { get; set; } = false; //[B] 재생
    }
}
