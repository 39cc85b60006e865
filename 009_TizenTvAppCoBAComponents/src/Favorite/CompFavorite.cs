/*
 * Adds favorite handling to a tree of components. CompFavorite listens to component observer
 * events and gives each element of a component four levels below a "s/firstscreen" ancestor either
 * an add or a remove menu item, depending on whether the component's grandparent has
 * CompFavorite's class ID. Confirming that item's message box invokes the "favorite" service with
 * key "add" or "remove" and the component ID. CompFavoriteLayer is registered for that command,
 * keeps the IDs in its cache list and refreshes itself. CompFavorite's own cache names the layer's
 * class ID as its only child.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using ResourceSearch;
using static ResourceSearch.ResourceSearch;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using static Tizen.TV.Service.CoBA.BPI.MenuItem;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;

namespace Tizen.Tv.App.CoBA.Components.Favorite
{
    /// <summary>
    /// Menu item that remembers the component it was attached to, so that component's ID can be
    /// sent to the service once the user confirms.
    /// </summary>
    public class AddToFavoriteMenuItem : CommonMenuItem
    {
        private Component parentComponent;

        public AddToFavoriteMenuItem(Component parentComponent)
        {
            VoiceType = VoiceMenuType.None;
            this.parentComponent = parentComponent;
            // InsertMenu looks for this exact ID to avoid adding a second copy, so a change here
            // must also be made there.
            ID = "Menu_AddFavorite";
            Title = "Add To Favorite";
            FSLogger.DebugC("parentComponent : %s1", parentComponent.InstanceID);
            FSLogger.DebugC("parentComponent : %s1", parentComponent.ID);
        }

        public override void Update()
        {
            Title = "Add To Favorite";
            FSLogger.DebugC("Title:%s1", Title);
        }

        public override void OnSelected()
        {
            base.OnSelected();

            ShowConfirmMessageBox();
        }

        private void ShowConfirmMessageBox()
        {
            string addText = "Add";
            string cancelText = "Cancel";

            // The cancel button has a null handler, so choosing it runs no code of this class and
            // sends nothing.
            List<Button> buttons = new List<Button>()
            {
                new Button(addText, OnConfirmButtonSelected),
                new Button(cancelText, null)
            };

            string title = "Add To Favorite";
            string content = "해당 아이템을 Favorite에 추가하시겠습니까?";

            MessageBox messageBox = new MessageBox(title, content, buttons);
            messageBox.Show();
        }

        private void OnConfirmButtonSelected()
        {
            // If the service is not ready, the request is dropped with no retry and no message to
            // the user.
            if (Singleton<ServiceManager>.GetInstance().IsServiceReady("favorite"))
            {
                // No reply callback is passed. A null component ID becomes "", and the layer then
                // stores that empty string as an entry.
                Singleton<ServiceManager>.GetInstance().InvokeService("favorite", new Dictionary<string, string>()
                    {
                        { "key", "add" },
                        { "id", parentComponent.ID ?? "" }
                    }, null);
            }
        }
    }

    /// <summary>
    /// Mirror of AddToFavoriteMenuItem that sends key "remove" instead of "add".
    /// </summary>
    public class RemoveFavoriteMenuItem : CommonMenuItem
    {
        private Component parentComponent;

        public RemoveFavoriteMenuItem(Component parentComponent)
        {
            VoiceType = VoiceMenuType.None;
            this.parentComponent = parentComponent;
            // InsertMenu matches this ID when it checks for duplicates.
            ID = "Menu_RemoveFavorite";
            Title = "Remove Favorite";
            FSLogger.DebugC("parentComponent : %s1", parentComponent.InstanceID);
            FSLogger.DebugC("parentComponent : %s1", parentComponent.ID);
        }

        public override void Update()
        {
            Title = "Remove Favorite";
            FSLogger.DebugC("Title:%s1", Title);
        }

        public override void OnSelected()
        {
            base.OnSelected();

            ShowConfirmMessageBox();
        }

        private void ShowConfirmMessageBox()
        {
            string addText = "Remove";
            string cancelText = "Cancel";

            List<Button> buttons = new List<Button>()
            {
                new Button(addText, OnConfirmButtonSelected),
                new Button(cancelText, null)
            };

            string title = "Remove Favorite";
            string content = "해당 아이템을 Favorite에서 제거하시겠습니까?";

            MessageBox messageBox = new MessageBox(title, content, buttons);
            messageBox.Show();
        }

        private void OnConfirmButtonSelected()
        {
            if (Singleton<ServiceManager>.GetInstance().IsServiceReady("favorite"))
            {
                // If the ID is not in the layer's list, List.Remove changes nothing, but the layer
                // still refreshes.
                Singleton<ServiceManager>.GetInstance().InvokeService("favorite", new Dictionary<string, string>()
                    {
                        { "key", "remove" },
                        { "id", parentComponent.ID ?? "" }
                    }, null);
            }
        }
    }

    internal sealed class CompFavoriteLayerElement : Element
    {
        public CompFavoriteLayerElement(Entity parent) : base(parent)
        {
        }

        /// <summary>
        /// Shows the layer as a grid collection at index 0.
        /// </summary>
        public override void Update()
        {
            UIJson = Data(UIType.GRIDCOLLECTION, 0);
        }
    }

    public sealed class CompFavoriteLayerCache : ComponentCache
    {
        /// <summary>
        /// CompFavoriteLayer.OnCommand changes this list directly. It keeps insertion order and
        /// does not block duplicates, and Remove deletes only the first match.
        /// </summary>
        public List<string> list = new List<string>();

        /// <summary>
        /// Logs each ID and returns a new array copied from the list. It returns true every time,
        /// and an empty list gives an empty array.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            FSLogger.DebugC("$$$$$$$$$$$$$$$$$$$$");
            foreach (string item in list)
            {
                FSLogger.DebugC("       ==> %s1", item);
            }
            items = list.ToArray();
            return true;
        }
    }

    public sealed class CompFavoriteLayer : Component, IHandleService
    {
        /// <summary>
        /// CompFavoriteCache hands out this ID as its single item, so a change here changes which
        /// child the favorite component holds.
        /// </summary>
        public static readonly string CLASS_ID = "s/favorite.layer";
        private CompFavoriteLayerCache cache = null;

        public CompFavoriteLayer(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            GenerateElements();
            // The cache has to exist before ComponentControl is built, because it is passed into
            // that constructor.
            cache = new CompFavoriteLayerCache();
            m_control = new ComponentControl(this, cache);
            // Subscribes this layer to "favorite" commands. OnExit unregisters them, so later
            // invocations no longer reach a layer that has exited.
            Singleton<ServiceManager>.GetInstance().RegisterCommand("favorite", "", this);
        }

        ~CompFavoriteLayer()
        {
            FSLogger.DebugC("CompFavoriteLayer Destructor");
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompFavoriteLayer OnExit");
            base.OnExit();
            Singleton<ServiceManager>.GetInstance().UnregisterCommand("favorite");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompFavoriteLayer(parent, instanceId);
        }

        private void GenerateElements()
        {
            Elements = new Element[] { new CompFavoriteLayerElement(this) };
            CurrentElement = Elements[0];
        }

        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.DebugC("Command");
            // Commands without a "key" entry are ignored.
            if (!values.ContainsKey("key"))
            {
                return;
            }
            string id = "";
            switch (values["key"])
            {
                // Add: appends the ID, rebuilds the layer's data and children, then gives
                // FSEventManager a callback that moves focus to the parent.
                case "add":
                    id = values["id"];
                    cache.list.Add(id);
                    FSLogger.DebugC("   id:%s1", id);
                    UpdateAll();
                    ReloadChild();
                    FSEventManager.Send((FSEventManager.Object o) => { Parent.SetFocus(); });
                    break;
                // Remove works the same way as add but leaves focus where it is.
                case "remove":
                    id = values["id"];
                    cache.list.Remove(id);
                    FSLogger.DebugC("   id:%s1", id);
                    UpdateAll();
                    ReloadChild();
                    break;
                default:
                    FSLogger.DebugC("Unknown key : %s1", values["key"]);
                    break;
            }
        }
    }

    public class CompFavoriteCache : ComponentCache
    {
        public static readonly string SETUP_LAYER_CLASS_ID = "s/setup.layer";

        /// <summary>
        /// Returns one fixed item, the layer's class ID, so the favorite component has exactly one
        /// child layer.
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            items = new string[] { CompFavoriteLayer.CLASS_ID };
            return true;
        }
    }

    internal class FavoriteLauncherElement : Element
    {
        public FavoriteLauncherElement(Entity parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Reads the FAVORITE_INDEX setting, builds the composition launcher JSON at that index and
        /// adds an "extension" object. Example: {"a":1} becomes
        /// {"a":1,"extension":{"composition_item":true}}. JObject.Add throws if the JSON already
        /// has an "extension" property.
        /// </summary>
        public override void Update()
        {
            int index;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FAVORITE_INDEX, out index);

            UIJson = Data(UIType.COMPOSITIONLAUNCHER, index);

            JObject json = JObject.Parse(UIJson);
            JObject extension = new JObject();
            extension.Add("composition_item", true);
            json.Add("extension", extension);

            UIJson = json.ToString();
        }
    }

    public class CompFavorite : Component, IComponentListener
    {
        public static readonly string CLASS_ID = "s/favorite";

        /// <summary>
        /// The set of observer events this component subscribes to. OnExit unsubscribes with the
        /// same mask.
        /// </summary>
        private readonly uint mask = (uint)(Mask.EventType.InsertItem | Mask.EventType.AddItem | Mask.EventType.UpdateItem);

        public CompFavorite(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompFavorite Constructor");

            Elements = new Element[] { new FavoriteLauncherElement(this) };
            CurrentElement = Elements[0];

            m_control = new ComponentControl(this, new CompFavoriteCache());
            // After this call, observer events for other components reach OnCompPreCondition, and
            // that is how menu items get added.
            Singleton<ComponentObserver>.GetInstance().SubscribeListener(this, mask);
        }

        ~CompFavorite()
        {
            FSLogger.DebugC("CompFavorite Destructor");
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompFavorite OnExit");
            base.OnExit();
            Singleton<ComponentObserver>.GetInstance().UnsubscribeListener(this, mask);
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            FSLogger.DebugC("Run Start");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompFavorite(parent, instanceId);
        }

        /// <summary>
        /// Asks for focus with priority 100 while the app with the given ID is in the foreground;
        /// otherwise the base class decides.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            if (CommonApp.IsForeground("com.quavilor.tv.searchall"))
            {
                FSLogger.DebugC("WantToFocus !!");
                priority = 100;
                return true;
            }

            return base.WantToFocus(ref priority);
        }

        public override string ContentType()
        {
            return "favorite";
        }

        /// <summary>
        /// Walks up the ancestors with null-conditional access, so a null comp or a tree that is
        /// too shallow makes the comparison false and nothing happens. Example: a comp whose
        /// grandparent's ID equals CLASS_ID and whose fourth ancestor is "s/firstscreen" gets a
        /// remove item. Any other comp at that depth gets an add item.
        /// </summary>
        private void InsertMenu(Component comp)
        {
            if (comp?.Parent?.Parent?.Parent?.Parent?.ID == "s/firstscreen")
            {
                if (comp?.Parent?.Parent?.ID == CLASS_ID)
                {
                    // Each element gets at most one remove item. The ID check stops Show, MenuSet
                    // and UpdateItem events that repeat for the same component from stacking
                    // copies.
                    foreach (Element e in comp.Elements)
                    {
                        bool find = false;
                        if (e.Menu != null)
                        {
                            foreach (MenuItem m in e.Menu)
                            {
                                if (m.ID == "Menu_RemoveFavorite")
                                {
                                    find = true;
                                    break;
                                }
                            }
                        }

                        if (!find)
                        {

                            // Elements without a menu get an empty list first, so the new item has
                            // somewhere to go.
                            if (e.Menu == null)
                            {
                                e.Menu = new List<MenuItem>();
                            }
                            e.Menu.Add(new RemoveFavoriteMenuItem(comp));
                        }
                    }
                }
                else
                {
                    // Same duplicate-checked insertion as above, but for the add item.
                    foreach (Element e in comp.Elements)
                    {
                        bool find = false;
                        if (e.Menu != null)
                        {
                            foreach (MenuItem m in e.Menu)
                            {
                                if (m.ID == "Menu_AddFavorite")
                                {
                                    find = true;
                                    break;
                                }
                            }
                        }

                        if (!find)
                        {

                            if (e.Menu == null)
                            {
                                e.Menu = new List<MenuItem>();
                            }
                            e.Menu.Add(new AddToFavoriteMenuItem(comp));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The "as" cast turns a non-Component object into null, which InsertMenu ignores. The
        /// method returns false for every event type.
        /// </summary>
        public bool OnCompPreCondition(CompEventType eventType, object obj)
        {
            FSLogger.DebugC("eventType: %s1", FSLogger.GetEnumName(eventType));
            switch (eventType)
            {
                case CompEventType.Show:
                case CompEventType.MenuSet:
                case CompEventType.UpdateItem:
                    InsertMenu(obj as Component);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Empty, but required by IComponentListener. This component only acts in the pre-condition
        /// step.
        /// </summary>
        public void OnCompPostCondition(CompEventType eventType, object obj)
        {
        }

        public void OnCompNotify(CompNotifyType notifyType, object obj)
        {
        }
    }
}
