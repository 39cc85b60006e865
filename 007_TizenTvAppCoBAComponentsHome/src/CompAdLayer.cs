 using Tizen.TV.Service.CoBA.BPI;
 using Tizen.TV.Service.CoBA.Common;
 using Tizen.TV.Service.CoBA.Core;
 using Newtonsoft.Json.Linq;
 using Tizen.TV.Service.CoBA.BPI.Library;
 
 namespace Tizen.Tv.App.CoBA.Components.Home
 {
     /// <summary>
     ///  Ad. Cache
     /// </summary>
     public class CompAdLayerCache : ComponentCache
     {
         /// <summary>
         /// To get items.
         /// </summary>
         /// <param name="items">items</param>
         /// <returns>success/fail</returns>
         public override bool GetItems(out string[] items)
         {
             // On Android TV the ad layer holds only the ads child; elsewhere the apps child comes
             // first, then ads.
             if (FSSystemProperty.IsAndroidTV)
             {
                 items = new[] { "s/ads" };
             }
             else
             {
                 items = new[] { "s/apps", "s/ads" };
             }
             return true;
         }
     }
 
     /// <summary>
     /// Ad. Layer Element
     /// </summary>
     public class CompAdLayerElement : Element
     {
         /// <summary>
         /// constructor
         /// </summary>
         /// <param name="parent"></param>
         /// <param name="json"></param>
         public CompAdLayerElement(Entity parent, string json = null) : base(parent, json)
         { }
 
         /// <summary>
         /// To update data model
         /// </summary>
         public override void Update()
         {
             JObject content = new JObject();
             content.Add("title", "Ad");
             UIJson = content.ToString();
         }
     }
 
     /// <summary>
     /// Ad. Launcher Component
     /// </summary>
     internal class CompAdLayer : Component
     {
         /// <summary>
         /// Ad. Launcher class id
         /// </summary>
         public static readonly string CLASS_ID = "d/launcher.ad.layer";
 
         /// <summary>
         /// Timer delay in milliseconds, 20000 being 20 seconds; neither it nor the timer field is
         /// used in the code shown.
         /// </summary>
         private static readonly uint TIMER_DELAY = 20000;
         private CSTimer timer = null;
 
         /// <summary>
         /// Constructor using parent, instance id
         /// </summary>
         /// <param name="parent">Component's parent</param>
         /// <param name="instanceId">Component's instance id</param>
         public CompAdLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
         {
             // Children of this layer come from CompAdLayerCache, so they differ between Android
             // TV and other builds.
             m_control = new ComponentControl(this, new CompAdLayerCache());
             Elements   = new Element[] { new CompAdLayerElement(this) };
             CurrentElement = Elements[0];
         }
 
         /// <summary>
         /// To allocate component's instances
         /// </summary>
         /// <param name="parent">Component's parent</param>
         /// <param name="instanceId">Component's instance id</param>
         /// <returns>instance of Component</returns>
         public static Component Alloc(Component parent, string instanceId)
         {
             return new CompAdLayer(parent, instanceId);
         }
 
         /// <summary>
         /// Called when the component is exit.
         /// </summary>
         public override void OnExit()
         {
             // Adds nothing to the base behaviour.
             base.OnExit();
         }
 
         /// <summary>
         /// To run the component.
         /// </summary>
         /// <param name="syncCount">Component's sync count</param>
         public override void Run(int syncCount = 0)
         {
             // Unlike CompLauncher, the caller's sync count is passed through unchanged.
             base.Run(syncCount);
         }
 
         /// <summary>
         /// detect focus
         /// </summary>
         /// <param name="type">event type</param>
         /// <param name="comp">event component</param>
         public override void OnChildEvent(ChildEvent type, Component comp)
         {
 
             // propagate event to next layer's parent
             Parent?.OnChildEvent(type, comp);
         }
     }
 }
