/*
 * A view plugin base that logs each lifecycle call (create, destroy, show, hide, focus, unfocus,
 * select, update) with its class and instance IDs, then passes it on unchanged to ViewPluginBase.
 * It also keeps the dummy flag from UpdateDummyResource and then runs the UpdateResource hook,
 * which is empty here. Subclasses can read display data in two steps. GetUIData parses the
 * entity's current-element UI JSON. GetHomeExtension then parses the nested extension from that
 * result. Both return null instead of throwing when the input is missing or malformed.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using BPI = Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPViewBase : ViewPluginBase
    {
        private const long NoValue = 9999999L;

        public VPViewBase(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
            // Cached once per instance so subclasses can use rmInstance without fetching the
            // singleton again.
            rmInstance = Common.ResourceManager.GetInstance();
        }

        public static readonly string CLASS_ID = "VPViewBase";
        public static readonly string DOXYGEN = "Base";

        protected Common.ResourceManager rmInstance = null;
        /// <summary>
        /// Starts true, so a subclass sees dummy state until UpdateDummyResource reports otherwise.
        /// </summary>
        protected bool isDummy = true;

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        public override void Create(FLUX.FluxView myView, BPI.Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.Create(myView, entity);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.Destroy();
        }

        public override void Hide()
        {
            FSLogger.DebugC("Hide %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.Hide();
        }

        public override void Show()
        {
            FSLogger.DebugC("Show %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.Show();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.OnUnfocused(selected, notifyEvent);
        }

        public override void OnSelected()
        {
            FSLogger.DebugC("OnSelected %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.OnSelected();
        }

        public override void Update(BPI.Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", NoValue, NoValue, NoValue, NoValue, NoValue, base.ClassID, base.InstanceID);
            base.Update(entity);
        }

        public override FLUX.UnitSize UnfocusedUnitSize()
        {
            // Falls back to a 0×0 size when no FluxView is attached or it has no UnitSize.
            return MyFluxView?.UnitSize ?? new FLUX.UnitSize(0, 0);
        }

        public override void UpdateDummyResource(bool isDummy)
        {
            // The base call runs first and the field is stored before UpdateResource runs, so an
            // overriding hook reads the new flag value.
            base.UpdateDummyResource(isDummy);
            this.isDummy = isDummy;
            UpdateResource();
        }

        internal virtual void UpdateResource() 
        {
        }

        /// <summary>
        /// Returns null when the entity, its current element or UIJson is null or whitespace, when
        /// the JSON is the literal null, or when parsing throws. Callers must check for null before
        /// reading fields.
        /// </summary>
        protected UIData GetUIData(BPI.Entity entity)
        {
            UIData uIData = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(entity?.CurrentElement?.UIJson))
                {
                    uIData = global::System.Text.Json.JsonSerializer.Deserialize<UIData>(entity.CurrentElement.UIJson);
                }
            } catch (Exception e)
            {
                FSLogger.ErrorC("[%s1] Fail to Deserialize.\n %s2", NoValue, NoValue, NoValue, NoValue, NoValue, entity?.ID, e?.Message);
                uIData = null;
            }
            return uIData;
        }

        protected HomeExtension GetHomeExtension(UIData uidata)
        {
            HomeExtension homeExtension = null;

            try
            {
                // If extension is a JSON object, ToString yields its raw text. If it is a JSON
                // string, ToString yields the unquoted contents. So string-encoded JSON also
                // parses.
                if (!string.IsNullOrWhiteSpace(uidata?.extension?.ToString()))
                {
                    homeExtension = global::System.Text.Json.JsonSerializer.Deserialize<HomeExtension>(uidata.extension.ToString());
                }
            }
            catch (Exception e)
            {
                // The title is logged as the identifier because no entity is available in this
                // method.
                FSLogger.ErrorC("[%s1] Fail to Deserialize.\n %s2", NoValue, NoValue, NoValue, NoValue, NoValue, uidata?.title, e?.Message);
                homeExtension = null;
            }
            return homeExtension;
        }    
    }
}
