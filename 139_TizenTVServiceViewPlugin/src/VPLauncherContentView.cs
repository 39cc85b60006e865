using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display TVPLUS Launcher in EdneView. 
    /// @Required Item : focused_icon. Unfosuced_icon
    /// @Extension : isLock, dim 
    /// <hr/>
    /// </summary>
    /// \~korean
    /// <summary>
    /// 이 ViewPlugin은 EdneView의 TVPLUS Launcher을 표시하기 위해 사용됩니다.
    /// @Required Item : focused_icon. Unfosuced_icon
    /// @Extension : isLock, dim 
    /// <br />
    /// </summary>
    internal class VPLauncherContentView : VPHomeRoundedView
    {
        // ViewPlugin Class ID
        public static readonly string CLASS_ID = "Content";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display TVPLUS Launcher in EdneView. \n@Required Item : focused_icon. Unfosuced_icon\n@Extension : isLock, dim ";

        public VPLauncherContentView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId) { FSLogger.DebugC(""); }

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// \~korean
        /// <summary>
        /// ViewPlugin을 생성
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", ClassID, InstanceID);
            base.Create(myView, entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Create an instance of ViewPlugin
        /// </summary>
        /// \~korean
        /// <summary>
        /// ViewPlugin의 인스턴스를 생성한다.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPLauncherContentView(parent, CLASS_ID, instanceId);
        }

        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Update when it is focused
        /// </summary>
        /// \~korean
        /// <summary>
        /// focused 일 때 update실행, override해서 focused에 따른 동작 적용가능
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            base.OnFocused(notifyEvent);
            // Swaps in the focused image and relays out only when the URL actually changes.
            if (roundCard.PlaneImageResourceURL != focusedIcon)
            {
                roundCard.PlaneImageResourceURL = focusedIcon;
                roundCard.UpdateLayout();
            }
        }

        /// <summary>
        /// Update when it is unfocused
        /// </summary>
        /// \~korean
        /// <summary>
        /// unfocused 일 때 update실행, override해서 unfocused에 따른 동작 적용가능
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            base.OnUnfocused(selected, notifyEvent);
            // Unfocus restores the unfocused image under the same change-only rule.
            if (roundCard.PlaneImageResourceURL != unfocusedIcon)
            {
                roundCard.PlaneImageResourceURL = unfocusedIcon;
                roundCard.UpdateLayout();
            }
        }

        /// <summary>
        /// Update screen  when parent Layout provides event (when something changes needs the update of drawing)
        /// </summary>
        /// \~korean
        /// <summary>
        /// 렌더링 갱신이 필요한 작업 이후에 호출되는 함수로 최종적으로 반영한다.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            // Sets the image for the current focus state without relayout; Create and Update call
            // this after the base class has set up roundCard and both icon fields.
            FSLogger.DebugC("isDummy = %s1", isDummy ? "T" : "F");
            if (Focused)
            {
                if (roundCard.PlaneImageResourceURL != focusedIcon)
                {
                    roundCard.PlaneImageResourceURL = focusedIcon;
                }
            }
            else
            {
                if (roundCard.PlaneImageResourceURL != unfocusedIcon)
                {
                    roundCard.PlaneImageResourceURL = unfocusedIcon;
                }
            }
        }

        /// <summary>
        /// Doxygen Doc
        /// </summary>
        /// \~korean
        /// <summary>
        /// Doxygen Doc
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
