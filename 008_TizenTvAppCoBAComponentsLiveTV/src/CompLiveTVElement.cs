using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// The launcher tile of a source (Live TV, TV Plus, a TV key operator, an external input): its
    /// name and icon, as 085's resources draw a launcher icon.
    /// </summary>
    public class CompLiveTVElement : Element
    {
        private readonly LiveTVParameter param;

        public CompLiveTVElement(Entity parent, LiveTVParameter param) : base(parent)
        {
            this.param = param;
        }

        public override void Update()
        {
            CompLiveTV comp = Parent as CompLiveTV;
            UIDataLauncher data = new UIDataLauncher
            {
                // A tile placed in the home launcher list can be moved; the original of a source row can't.
                is_moveable = comp != null && comp.Parent != null && comp.Parent.ClassID == "d/launcher.layer",
                source = param.Source.ToString(),
            };
            if (param.Source == ParamSource.TVKey)
            {
                data.title = comp?.TVKeyOperatorName;
                data.focused_icon = comp?.TVKeyOperatorLogo;
            }
            else
            {
                data.title = LiveTVUtil.GetSourceText(param.Source, param.HdmiPort, param.MbrIndex);
                string sourceID = LiveTVUtil.GetSourceIDForSourceManager(param.Source, param.HdmiPort, param.MbrIndex);
                SourceManager.GetInstance().GetSourceInfo(sourceID, out SourceInfo sourceInfo);
                if (sourceInfo != null)
                {
                    data.focused_icon = sourceInfo.LauncherFocusedIconPath;
                    data.source_category = SourceManager.GetInstance().SourceCategory(sourceInfo).ToString();
                }
            }
            UIJson = ResourceLiveTV.GenerateLauncherIcon(data);
            FSLogger.Debug(UIJson);
        }
    }
}
