/*
 * Base for live TV channel tiles: the instance ID is split on dots into a LiveTVParameter, and
 * selecting the tile tunes through a channel-change strategy picked from that parameter's launch
 * action type. The base constructor calls the virtual SetID, so a subclass's SetID override runs,
 * and can set Param.LaunchActionType, before the strategy is chosen. A requestedSelection flag is
 * set after a handled selection and cleared on unfocus or exit, and it blocks a repeated multiview
 * launch. Content and accelerator info are derived from Param and from the parent's current
 * element.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompChBase : Component
    {
        /// <summary>
        /// Replaced with a fresh instance on every SetID call, so values written to the old
        /// instance are lost.
        /// </summary>
        public LiveTVParameter Param = null;

        protected bool requestedSelection = false;
        /// <summary>
        /// Chosen once in the constructor and not replaced by a later SetID; null makes TuneChannel
        /// fail.
        /// </summary>
        private IChangeChannelStrategy channelChanger = null;

        public CompChBase(Component parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            SetID(InstanceID);
            this.PriorityLoad = true;
            // Runs after SetID, so it reads the LaunchActionType that ParseInstanceID or an
            // overriding SetID left in Param.
            this.channelChanger = ChannelChangeFactory.GetChannelChanger(this.Param.LaunchActionType);
        }

        public override void OnExit()
        {
            this.requestedSelection = false;
            this.channelChanger = null;

            base.OnExit();
        }

        public override void SetID(string instanceID)
        {
            base.SetID(instanceID);
            m_control = null;
            ParseInstanceID();
        }

        protected virtual void ParseInstanceID()
        {
            Param = new LiveTVParameter();

            string[] paramSet = InstanceID.Split('.');
            if (paramSet != null)
            {
                LiveTVParameter.ParseParameter(paramSet, ref Param);
            }

            DumpLiveTVParameter();
        }

        protected virtual void DumpLiveTVParameter()
        {
            FSLogger.Debug("[LiveTV Parameter: " + ID + "]");
            FSLogger.Debug(string.Format("    - Source ({0}), HdmiPort ({1}/{2})", Param.Source, Param.HdmiPort, Param.MbrIndex));
            FSLogger.Debug("    - TileID (" + Param.TileID + ")");
        }


        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // Blocks only multiview requests, and only while a previous selection has not yet been
            // followed by an unfocus.
            if (Param.GetExtraActionType() == ActionType.MultiviewRequest && requestedSelection)
            {
                // NOTE: Rotation in 2x2 MVP causes the drawing ChMiniMap crash.
                //       To avoid this, it takes the approach that just stops processing.
                FSLogger.Error("[MVP][" + ID + "] launching multiview is already requested!");
                return;
            }

            if (!ExceptionCase.CheckSelectedAction(ClassID, Param))
            {
                return;
            }

            TuneChannel();

            // Set whether or not tuning succeeded; a failed ExceptionCase check returns before
            // this and leaves the flag unchanged.
            this.requestedSelection = true;
        }

        public override void OnUnfocused(Element element)
        {
            FSLogger.Debug(string.Format("[{0}] requestedSelection:{1}", ID, requestedSelection));

            base.OnUnfocused(element);
            // Cleared after the base handler, so the next selection is allowed through the
            // multiview guard.
            this.requestedSelection = false;
        }

        /// <summary>
        /// Returns false without tuning when no strategy exists; otherwise the strategy receives
        /// the whole Param.
        /// </summary>
        protected virtual bool TuneChannel()
        {
            if (this.channelChanger == null)
            {
                FSLogger.Error(string.Format("FAILED to launch Preview Channel (Unknown Action Type). {0}", Param.LaunchActionType));
                return false;
            }

            FSLogger.Debug(string.Format("{0} Changing Channel >>>>> {1}.{2} -> ({3})", Param.LaunchActionType, Param.Source, Param.HdmiPort, Param.ActionData));
            return this.channelChanger.TurnToChannel(Param);
        }

        public override string ContentType()
        {
            return LiveTVKPI.ContentType(Param.Source);
        }

        public override string ContentInfo()
        {
            return LiveTVKPI.ContentInfo(Param.Source, Param.HdmiPort, Param.MbrIndex);
        }

        public override string AcceleratorSectionInfo()
        {
            // Only a ChLayerElement as the parent's current element supplies a title; in every
            // other case the section info is empty.
            if (Parent != null && Parent.CurrentElement != null && Parent.CurrentElement is ChLayerElement)
            {
                ChLayerElement chLayer = Parent.CurrentElement as ChLayerElement;
                return chLayer.TitleText;
            }
            return "";
        }

        public override string AcceleratorType()
        {
            return "channel";
        }

        public override string AcceleratorInfo()
        {
            return "";
        }
    }
}
