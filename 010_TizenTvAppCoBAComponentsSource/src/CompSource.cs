/*
 * Sets up the top-level component for connected input sources, with one element, a flagged
 * priority load and a ComponentControl fed by a nested cache that decides which child layers
 * exist. The cache builds its ordered list of child class IDs from the AoT flag, the
 * reduced-memory setting and the signage and Luxo system properties. The two private helpers work
 * as a pair: one turns the current input source into a component ID (falling back to the TV
 * component ID if that throws), and the other looks that ID up inside the source-layer child held
 * by the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// This is a class that defines the external input component.
    /// </summary>
    public class CompSource : Component
    {
        /// <summary>
        /// Ordered list of child class IDs. Whatever order is built here is the order in which the
        /// child layers are listed.
        /// </summary>
        private class CompSourceList : ComponentCache
        {
            /// <summary>
            /// This method is to get items defined in the cache.
            /// </summary>
            /// <param name="items">This parameter is the Component items that can contain the child components.</param>
            /// <returns>True or False</returns>
            public override bool GetItems(out string[] items)
            {
                List<string> children = new List<string>();

                // Read once per call, and used by both checks below, so the connect layer and the
                // SmartThings cards layer are always added or skipped together.
                FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IsReducedMemoryModel, out bool isEconomyMode);

                if (!CompSourceCommon.IsSupportAoT && !isEconomyMode)
                {
                    children.Add(CompSourceConnectLayer.CLASS_ID);
                }

                // Added on every path. SourceComponent looks for this child by its class ID.
                children.Add(CompSourceLayer.CLASS_ID);

                if (!FSSystemProperty.IsSignage)
                {
                    children.Add(CompSourceFeaturedLayer.CLASS_ID);
                }

                // Example: with AoT off, not reduced-memory, not signage and not Luxo, the result
                // is connect, source, featured, SmartThings cards, default.
                if (!CompSourceCommon.IsSupportAoT && !isEconomyMode)
                {
                    children.Add(CompSource.SMARTTHINGS_CARD_LAYER_ID);
                }

                if (FSSystemProperty.IsTVtoLuxo)
                {
                    children.Add(CompSourceLuxoLayer.CLASS_ID);
                }

                // Appended last on every path, so it always ends the list.
                children.Add(CompSourceDefaultLayer.CLASS_ID);

                items = children.ToArray();

                // Always reports success, because the list is built only from local flags.
                return true;
            }
        }

        /// <summary>
        /// CLASS_ID of CompSource component
        /// </summary>
        public static readonly string CLASS_ID = "s/source";

        /// <summary>
        /// Added by the nested cache after the featured layer when the AoT and reduced-memory
        /// checks both pass.
        /// </summary>
        private static readonly string SMARTTHINGS_CARD_LAYER_ID = "s/connect.layer.smartthings.cards";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This parameter is the parent of this component object.</param>
        /// <param name="instanceId">This parameter is the unique name of this component object.</param>
        public CompSource( Component parent, string instanceId ) :
            base( parent, CLASS_ID, instanceId )
        {
            using (CheckTime checker = new CheckTime("CompSource Constructor - Ver.2"))
            {
                // Exactly one element is created. Title reads it through CurrentElement, so
                // CurrentElement must point to a CompSourceElement for Title to return a value.
                Elements = new Element[] { new CompSourceElement(this) };
                CurrentElement = Elements[0];

                PriorityLoad = true;

                // Created after Elements are set. SourceComponent later searches this control's
                // listComponent for the source layer.
                m_control = new ComponentControl(this, new CompSourceList());
            }
        }

        /// <summary>
        /// Finalizer that only writes a debug log and releases nothing.
        /// </summary>
        ~CompSource( )
        {
            FSLogger.DebugC("CompSource Destructor");
        }

        /// <summary>
        /// Alloc Function to create instance
        /// </summary>
        /// <param name="parent">Parent component</param>
        /// <param name="instanceId">Instance Id</param>
        /// <returns>Component object</returns>
        public new static Component Alloc( Component parent, string instanceId )
        {
            return new CompSource(parent, instanceId );
        }

        /// <summary>
        /// Always asks for focus, with a fixed priority of 1 written into the ref argument.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            FSLogger.DebugC("set priority : 1");
            priority = 1;
            return true;
        }

        public override void OnFocused( Element element )
        {
            base.OnFocused( element );
        }

        public override void OnSelected( Element element )
        {
            base.OnSelected( element );
        }

        public override string ContentInfo()
        {
            return "Connected Devices";
        }

        public override string ContentType()
        {
            return "source";
        }

        /// <summary>
        /// Any exception from the source lookup or the ID generation is logged, and the TV
        /// component ID is returned instead, so callers never get null from here.
        /// </summary>
        private string CurrentSourceComponentID()
        {
            try
            {
                CurrentSourceInfo.GetCurrentSource(out string sourceId, out CurrentSourceInfo.Status status);

                SourceType sourceType = SourceManager.GetInstance().SourceType(sourceId);
                string srcId = CompSourceCommon.GenerateComponentID(sourceType, sourceId);
                FSLogger.InfoC("  current sourceID : %s1", srcId);
                return srcId;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", e.Message);
            }

            return Component.ComponentID(Globals.CLASS_ID_TV, "TV");
        }

        private Component SourceComponent(string sourceComponentID)
        {
            Component component = null;
            try
            {
                // Takes the first child whose ID equals the source layer class ID. If none is
                // found, or the cast fails, childSourceLayer is null and the method returns null
                // without calling Child.
                CompSourceLayer childSourceLayer = m_control.listComponent.Where((Component comp) => ( comp as Entity ).ID == CompSourceLayer.CLASS_ID).FirstOrDefault() as CompSourceLayer;
                component = childSourceLayer?.Child(sourceComponentID);
            }
            catch (Exception e)
            {
                FSLogger.InfoC("Exception : %s1",e.Message);
            }
            return component;
        }

        public string Title()
        {
            // Returns null if the current element is not a CompSourceElement.
            CompSourceElement element = CurrentElement as CompSourceElement;
            return element?.title;
        }
    }
}
