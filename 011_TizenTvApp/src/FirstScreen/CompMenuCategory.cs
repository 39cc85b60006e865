/*
 * Defines a component registered under "d/menu.category" that owns one CompMenuCategoryElement and
 * a control backed by its own cache. When the component is selected, it reads two sources for the
 * Main profile: the one active before preview and the current one. If they differ, it switches
 * back to the pre-preview source. Each source helper opens and disposes its own ISourceControl,
 * and it reports any failure as Source.Max. RestoreSource treats that value as "unknown". Child
 * components' Selected events are passed on to KPIManager for reporting, and other child events
 * only reach the base handler.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Broadcast.TVService;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Broadcast.TVService.Types;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompMenuCategory : Component
    {
        /// <summary>
        /// This id is passed to the base constructor and identifies the component class.
        /// </summary>
        public static readonly string CLASS_ID = "d/menu.category";

        public CompMenuCategory(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompMenuCategoryCache());
            // Holds exactly one element, so index 0 is the only valid choice for CurrentElement.
            Elements = new Element[]{
                new CompMenuCategoryElement(this),
            };
            CurrentElement = Elements[0];
        }

        ~CompMenuCategory()
        {
        }

        /// <summary>
        /// Static factory with the (parent, instanceId) signature that returns a new instance as
        /// the base Component type.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompMenuCategory(parent, instanceId);
        }

        public override void OnSelected(Element element)
        {
            // The base handler runs first, and only then is the source restored and logged.
            base.OnSelected(element);
            FSLogger.Debug(ID + " Selected");

            RestoreSource();
        }

        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);
            FSLogger.Debug(string.Format("{0}, {1}", type, comp.ID));

            // Only ChildEvent.Selected gets extra handling here; every event has already been
            // given to the base class above.
            switch (type)
            {
                case ChildEvent.Selected:
                    OnChildSelected(comp);
                    break;
                default:
                    break;
            }
        }

        private void OnChildSelected(Component comp)
        {
            KPIManager.SendSelect(comp);
        }

        /// <summary>
        /// Returns early when the pre-preview source is unknown. If only the current source fails
        /// to read, it comes back as Source.Max and differs from a valid before-source, so the
        /// switch is still attempted. Example: before = X, current = Y, so SetSource(X) is called;
        /// before = X, current = X, so nothing happens.
        /// </summary>
        public void RestoreSource()
        {
            Source currentSource = GetCurrentSource();
            Source beforeSource = GetBeforePreviewSource();
            FSLogger.Info(string.Format("BeforePreviewSource: {0}, CurrentSource: {1}", beforeSource, currentSource));
            if (beforeSource == Source.Max)
            {
                // fail to get before preview source
                return;
            }

            // compare current source and before preview source
            if (currentSource != beforeSource)
            {
                SyncSource(beforeSource);
            }
        }

        private Source GetCurrentSource()
        {
            try
            {
                // The using block disposes the source control even when the query returns early or
                // throws.
                using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main))
                {
                    Source source = Source.Max;
                    int result = sourceControl.GetCurrentSourceInfo(ref source);
                    FSLogger.Info(string.Format("GetCurrentSourceInfo[{0}], ret[{1}]", source, result));
                    // Only a return code of 1 counts as success; any other code yields Source.Max.
                    if (result == 1)
                    {
                        return source;
                    }
                    FSLogger.Error(string.Format("GetCurrentSourceInfo ret: {0}", result));
                    return Source.Max;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, and the method falls through to return
                // Source.Max.
                FSLogger.Error(e);
            }
            return Source.Max;
        }

        /// <summary>
        /// Same pattern as GetCurrentSource, but it queries the source that was active before
        /// preview started.
        /// </summary>
        private Source GetBeforePreviewSource()
        {
            try
            {
                using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main))
                {
                    Source source = Source.Max;
                    int result = sourceControl.GetCurrentSourceInfoBeforePreview(ref source);
                    FSLogger.Info(string.Format("GetCurrentSourceInfoBeforePreview[{0}], ret[{1}]", source, result));
                    if (result == 1)
                    {
                        return source;
                    }
                    FSLogger.Error(string.Format("GetCurrentSourceInfo ret: {0}", result));
                    return Source.Max;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return Source.Max;
        }

        private void SyncSource(Source source)
        {
            try
            {
                using (ISourceControl sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Main))
                {
                    // The SetSource result is only logged and not checked. Exceptions are logged
                    // and swallowed, so a failed switch leaves the source unchanged with no signal
                    // to callers.
                    int result = sourceControl.SetSource(source, "com.quavilor.tv.csfs");
                    FSLogger.Info(string.Format("SetSource[{0}], ret[{1}]", source, result));
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
