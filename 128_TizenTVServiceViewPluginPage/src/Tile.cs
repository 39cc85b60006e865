/*
 * Builds the model and view base types for page tiles: a Tile holds an entity's identity, flags
 * and callbacks, a TileElement holds the parsed content of the entity's current element, and a
 * TileViewModel snapshots a tile for a TileView to bind. FillTile is the entry point that copies
 * an Entity into a Tile, bumps its Version, builds a new TileElement and rewires every callback to
 * the entity. A TileViewModel records that Version at construction, so HasSameVersion can tell
 * whether the same Tile was refilled after the model was made. Focus flows from Tile.InvokeFocused
 * into the entity, while TileView handles the visual and audio side of focus and selection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class Tile
    {
        public string ID { get; set; }
        public string ClassID { get; set; }
        public string InstanceID { get; set; }
        /// <summary>
        /// Raised by each FillTile and never reset, not even by Clear, so a refilled Tile always
        /// carries a higher number than before.
        /// </summary>
        public long Version { get; set; } = 0;
        public bool Dummy { get; set; } = false;
        public bool Visible { get; set; } = false;
        public bool NoImage { get; set; } = false;
        public bool LoadError { get; set; } = false;
        public bool Expired { get; set; } = false;
        public Entity ViewPluginEntity { get; set; } = null;
        public Entity Parent { get; set; } = null;
        public TileElement CurrentElement { get; set; } = null;

        public delegate void DelegateTileNoParam();
        public delegate void DelegateTileParamMoveInfo(int from, int to);
        public delegate void DelegateTileRemoveInfo(Entity child);

        /// <summary>
        /// Plain delegate fields that FillTile overwrites on each fill, so a tile forwards to only
        /// one entity at a time.
        /// </summary>
        public DelegateTileNoParam Focused = null;
        public DelegateTileNoParam Unfocused = null;
        public DelegateTileNoParam Selected = null;
        public DelegateTileNoParam Prepare = null;
        public event DelegateTileNoParam Show = null;
        public event DelegateTileNoParam Hide = null;
        public DelegateTileParamMoveInfo Move = null;
        public DelegateTileRemoveInfo Remove = null;

        private Action<Tile> OnImageExistError = null;

        public Tile(Action<Tile> imageExistErrorHandler)
        {
            OnImageExistError = imageExistErrorHandler;
        }
        /// <summary>
        /// Clearing here drops the delegates and the current element, which release their
        /// references to the entity and its data.
        /// </summary>
        ~Tile()
        {
            Clear();
        }
        public bool IsVisible()
        {
            // A tile counts as visible only while it is marked visible and none of the load error,
            // no image and expired flags is set.
            return Visible && !LoadError && !NoImage && !Expired;
        }
        /// <summary>
        /// Resets identity, callbacks and the current element, but leaves Version, Parent and the
        /// status flags as they are.
        /// </summary>
        public void Clear()
        {
            Focused = null;
            Unfocused = null;
            Selected = null;
            Prepare = null;
            Show = null;
            Hide = null;
            Move = null;
            Remove = null;

            ID = null;
            ClassID = null;
            InstanceID = null;
            ViewPluginEntity = null;
            CurrentElement?.Clear();
            CurrentElement = null;
        }
        public void InvokeFocused()
        {
            // The focused tile is recorded in CurrentState before the callback runs, so the state
            // already names this tile while the focus handler executes.
            CurrentState.FocusedTile = this;

            Focused?.Invoke();
        }
        public void InvokeUnfocused()
        {
            Unfocused?.Invoke();
        }
        public void InvokeShow()
        {
            Show?.Invoke();
        }
        public void InvokeHide()
        {
            Hide?.Invoke();
        }
        public void InvokeImageError(object obj)
        {
            // The argument is not used; the handler given to the constructor is invoked with this
            // tile.
            OnImageExistError.Invoke(this);
        }
        public override string ToString()
        {
            return ID ?? "ID is null";
        }
        /// <summary>
        /// Fills the tile from the entity: identity, current element, the callbacks that reach the
        /// entity, and the image addresses not loaded yet handed to registerUnloadedUrl.
        /// </summary>
        public static void FillTile(Tile tile, Entity entity, Action<Entity, List<string>> registerUnloadedUrl)
        {
            tile.ID = entity.ID;
            tile.ClassID = entity.ClassID;
            tile.InstanceID = entity.InstanceID;
            tile.ViewPluginEntity = entity;
            tile.Visible = entity.Visible;
            tile.Dummy = false;
            // The increment makes view models built before this fill report a different version
            // through HasSameVersion.
            tile.Version++;
            // The old element is cleared before it is replaced, so a view model still holding it
            // sees emptied fields.
            tile.CurrentElement?.Clear();
            tile.CurrentElement = new TileElement(entity.CurrentElement, entity.Elements);
            // For example, an ExpireTime of "100" with a current UTC value of 200 marks the tile
            // expired.
            tile.Expired = IsExpiredItem(tile.CurrentElement.ExpireTime);

            // These lambdas read entity.CurrentElement when they are invoked, not when the tile is
            // filled, so they follow later changes to the entity's element.
            tile.Focused = () => entity.OnFocused(entity.CurrentElement);
            tile.Unfocused = () => entity.OnUnfocused(entity.CurrentElement);
            tile.Selected = () => entity.OnSelected(entity.CurrentElement);
            tile.Prepare = entity.OnPrepare;
            // Assigning to the events replaces every handler added earlier instead of adding
            // another one.
            tile.Show = entity.OnShow;
            tile.Hide = entity.OnHide;
            tile.Move = entity.OnMove;
            tile.Remove = entity.OnRemove;

            // The null-conditional count is false when the list is null, so the callback runs only
            // for a non-empty list.
            if (tile.CurrentElement.UnloadedUrls?.Count > 0)
            {
                registerUnloadedUrl?.Invoke(entity, tile.CurrentElement.UnloadedUrls);
            }
        }
        private bool IsAdTile(string tileID)
        {
            if (tileID != null && tileID.Contains("ad"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty or whitespace time means no expiry, and a time that does not parse as an int
        /// counts as expired after logging. Otherwise the item is expired only when the parsed
        /// value is strictly below the current UTC value.
        /// </summary>
        private static bool IsExpiredItem(string time)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(time))
                {
                    return false;
                }

                var expireTime = int.Parse(time, NumberStyles.Any, CultureInfo.InvariantCulture);
                var nowTime = FSLogger.CurrentUTC();
                FSLogger.InfoC($"expireTime = {expireTime}, CurrentUTC = {nowTime}");
                if (expireTime < nowTime)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Holds display data for one element, filled mainly by JsonParser.Parse in the constructor,
    /// plus the element's position among its entity's elements.
    /// </summary>
    public class TileElement
    {

        public bool PageFocusable { get; set; } = true;
        public bool TileFocusable { get; set; } = true;

        /// <summary>
        /// Stored as a string and parsed again on each get, so every read returns a new JObject,
        /// and editing it has no effect unless it is assigned back. Invalid JSON is logged and
        /// yields null.
        /// </summary>
        public JObject UiExtension
        {
            get
            {
                if (uiExtensionString == null)
                {
                    return null;
                }
                JObject jObject = null;
                try
                {
                    jObject = JObject.Parse(uiExtensionString);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return jObject;
            }
            set
            {
                if (value == null)
                {
                    uiExtensionString = null;
                }
                else
                    uiExtensionString = value.ToString();
            }
        }

        /// <summary>
        /// Same string-backed pattern as UiExtension: each get parses a fresh object, and a parse
        /// failure is logged and gives null.
        /// </summary>
        public JObject ContentDetail
        {
            get
            {
                if (contentDetailString == null)
                {
                    return null;
                }
                JObject jObject = null;
                try
                {
                    jObject = JObject.Parse(contentDetailString);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                return jObject;
            }
            set
            {
                if (value == null)
                {
                    contentDetailString = null;
                }
                else
                    contentDetailString = value.ToString();
            }
        }

        public string Title { get; set; }
        public string TitleIcon { get; set; }
        public string BgColor { get; set; }
        public string Subtitle { get; set; }
        public string Subtitle2 { get; set; }
        public string Description { get; set; }
        public string UnfocusedIcon { get; set; }
        public string FocusedIcon { get; set; }
        public List<string> UnloadedUrls { get; set; }
        public string UnfocusedBackground { get; set; }
        public string FocusedBackground { get; set; }
        public List<MenuItemData> MenuData { get; set; } = null;
        public int OnSelectLoadingTime { get; set; } = 0;
        public bool OnSelectLoadingVisible { get; set; } = true;
        public int Priority { get; set; } = 0;
        public string Type { get; set; }
        public string ExpireTime { get; set; }
        public bool JsonLoaded { get; private set; } = false;
        /// <summary>
        /// Zero-based index of the element and the total count of the entity's elements, falling
        /// back to (1, 1) when the position cannot be found.
        /// </summary>
        public Tuple<int, int> IndexInAllElements { get; set; }
        public bool ItemSeparator { get; set; }
        public int GroupGap { get; set; }
        public bool FixedPosition { get; set; }
        public bool ShowMenuOnFocus { get; set; }
        public bool DefaultFocus { get; set; }
        public bool HidesExpiredItem { get; set; } = false;
        public bool Playable { get; set; } = false;
        public bool KeepView { get; set; } = false;
        public bool FailtoDownImage { get; set; } = false;
        private string tooltipMsg = null;
        /// <summary>
        /// Only a non-null result is cached, so when there is no tooltip the JSON is parsed again
        /// on each read.
        /// </summary>
        public string TooltipMsg => tooltipMsg ?? (tooltipMsg = UiExtension?.Value<string>("tooltip_msg") ?? null);
        public bool SupportVP { get; set; } = false;
        private bool? forcedFocus = null;
        /// <summary>
        /// The first computed value is cached in forcedFocus, so later changes to UiExtension do
        /// not change the result.
        /// </summary>
        public bool IsForcedFocus => forcedFocus ?? (forcedFocus = UiExtension?.Value<bool>("current_source") ?? false) ?? false;

        internal string uiExtensionString = null;
        internal string contentDetailString = null;

        /// <summary>
        /// Menu data is built first, then the focus flag and the JSON fields, and last the
        /// element's position among the entity's elements.
        /// </summary>
        public TileElement(Element element, IReadOnlyList<Element> entityElements)
        {
            MenuData = new List<MenuItemData>();
            if (element?.Menu != null)
            {
                var elemMenu = element.Menu;
                // Parsed only when the element has a menu, so an element with a menu needs UIJson
                // that parses.
                var json = JObject.Parse(element?.UIJson);
                var MenuIndex = 0;
                foreach (var item in elemMenu)
                {
                    if (item.Visible)
                    {
                        // When UIJson has neither a UID nor a bp_id, items are added without ids.
                        // Otherwise each visible item also gets the parent ID, both ids and a
                        // running index. For example, visible, hidden, visible gives indices 0 and
                        // 1.
                        if (string.IsNullOrEmpty(json["UID"]?.ToString()) && string.IsNullOrEmpty(json["bp_id"]?.ToString()))
                        {
                            MenuData.Add(new MenuItemData(item));
                        }
                        else
                        {
                            MenuData.Add(new MenuItemData(item, element.Parent.ID, json["UID"]?.ToString(), json["bp_id"]?.ToString(), MenuIndex++));
                        }
                    }
                }
            }
            // Focusable unless the element says otherwise, including when there is no element.
            PageFocusable = element?.Focusable ?? true;
            // The parser's result is kept as JsonLoaded.
            JsonLoaded = JsonParser.Parse(element, this);

            if (entityElements == null || entityElements.Count == 0)
            {
                FSLogger.ErrorC($"Error: The entity has no elements, but has current element! element UIJson is {element?.UIJson}");

            }
            else
            {
                int count = entityElements.Count;
                // The element is located with == in the entity's list. For example, the third of
                // five elements gives (2, 5).
                var index = entityElements.FindIndex(e => e == element);
                if (index != -1)
                {
                    IndexInAllElements = Tuple.Create(index, count);
                }
                else
                {
                    FSLogger.ErrorC("Error: CurrentElement of Entity is not in Elements!");
                }
            }
            if (IndexInAllElements == null)
            {
                IndexInAllElements = Tuple.Create(1, 1);
            }
        }

        public void Clear()
        {
            MenuData?.Clear();
            MenuData = null;
            UiExtension = null;
            ContentDetail = null;
            Title = null;
            TitleIcon = null;
            BgColor = null;
            Subtitle = null;
            Subtitle2 = null;
            Description = null;
            UnfocusedIcon = null;
            FocusedIcon = null;
            UnloadedUrls?.Clear();
            UnloadedUrls = null;
            UnfocusedBackground = null;
            FocusedBackground = null;
            Type = null;
            IndexInAllElements = null;
            tooltipMsg = null;
        }
    }
    /// <summary>
    /// Scale and height settings for a tile view. A view uses either a view height or a focus
    /// effect, and FocusEffect stays null unless the second constructor sets it.
    /// </summary>
    public class TileViewAttribute
    {
        public float FocusedScale { get; set; }
        public float SelectedScale { get; set; }
        public int ViewHeight { get; set; }
        public TileViewAttribute(float focusedScale = 0, float selectedScale = 0, int viewHeight = 0)
        {
            FocusedScale = focusedScale;
            SelectedScale = selectedScale;
            ViewHeight = viewHeight;
        }

        // The focus effect a banner (140's TopFullBannerLayerView) gives its tiles in place of a view height.
        public enum FocusType
        {
            ZOOM_UP,
        }

        public FocusType? FocusEffect { get; set; }

        /// <summary>
        /// Chains to the first constructor, so ViewHeight stays 0 when a focus effect is given.
        /// </summary>
        public TileViewAttribute(float focusedScale, float selectedScale, FocusType focusEffect) : this(focusedScale, selectedScale)
        {
            FocusEffect = focusEffect;
        }
    }
    /// <summary>
    /// Base card for tile views, which subclasses extend by overriding the binding, indicator and
    /// focus hooks. The focus state is kept in the Focused property.
    /// </summary>
    public abstract class TileView : Card
    {
        public object TileType { get; set; }
        protected bool Focused { get; private set; }
        public TileViewAttribute Attribute { get; set; }


        public TileView(string presetName = null) : base(presetName)
        {
            HighContrastStrokeEnabled = false;
        }

        public void SetChild(Component child)
        {
            Add(child);
        }

        public virtual void BindData(TileViewModel data) { }
        public virtual void EntirelyVisibilityChanged(bool isEntirely) { }
        public virtual void UnbindData()
        {
            // Restores the normal scale and runs the unfocus path with a null tile, so the
            // indicator hides without animation before the view is reused.
            Scale = new Tizen.NUI.Vector3(1, 1, 1);
            OnUnfocused(null);
        }
        public virtual void ShowInfoIconAnimation() { }
        protected virtual void ShowIndicator(bool withAni) { }
        protected virtual void HideIndicator(bool withAni) { }
        public virtual void AttachToBridge(Bridge bridge) { }
        public virtual void DisposeItem()
        {
            TileType = null;

            Dispose();
        }
        public virtual void OnRelayout(TileViewModel tile) { }
        public virtual bool OnSelected(TileViewModel tile)
        {
            // Plays the select sound and reports the selection as handled; subclasses may return
            // otherwise.
            Singleton<AudioFeedback>.GetInstance().Play(AudioFeedback.Pattern.Select);
            return true;
        }
        public virtual void OnFocused(TileViewModel tile, string tts = null)
        {
            Focused = true;
            Singleton<AudioFeedback>.GetInstance().FocusChanged();
            TtsPlayer.Play(tts, TtsPlayer.ContentPosition.Total);
            // The indicator animates only when a tile is passed, matching the null-tile path used
            // by UnbindData.
            ShowIndicator(tile != null);
        }
        public virtual void OnUnfocused(TileViewModel tile, bool selected = false)
        {
            Focused = false;
            HideIndicator(tile != null);
        }
        public virtual Component GetRemindView()
        {
            return this;
        }
        /// <summary>
        /// Drops focus and selection state, then removes focus and lays the view out again.
        /// </summary>
        public virtual void ResetView()
        {
            Focused = false;
            Selected = false;
            KillFocus();
            UpdateLayout();
        }

        /// <summary>
        /// Returns the first string that is neither null nor empty, so ("", null, "a") gives "a";
        /// with no such string it returns null.
        /// </summary>
        protected static string FirstNonEmpty(params string[] str)
        {
            foreach (var v in str)
            {
                if (v != null && v != string.Empty)
                    return v;
            }
            return null;
        }

        /// <summary>
        /// The size overload only skips nulls and returns null when every argument is null.
        /// </summary>
        protected static Tizen.NUI.Size2D FirstNonEmpty(params Tizen.NUI.Size2D[] size)
        {
            foreach (var v in size)
            {
                if (v != null)
                    return v;
            }
            return null;
        }
    }
    /// <summary>
    /// Takes a snapshot of a tile: the type, element and version are captured at construction and
    /// do not follow later fills of the same Tile.
    /// </summary>
    public class TileViewModel
    {
        public Tile Tile { get; private set; }
        public string Type { get; protected set; }
        public object TileViewType { get; set; } = null;
        public object ViewPlugObj { get; set; } = null;
        private long tileVersion;

        public bool StateFocused { get; set; } = false;
        public TileViewModel(Tile tile)
        {
            this.Tile = tile;
            tileVersion = tile?.Version ?? 0;
            Type = tile?.CurrentElement?.Type;
            CurrentElement = tile?.CurrentElement;
        }
        public TileElement CurrentElement { get; }

        public override string ToString()
        {
            return Tile?.ID ?? "null";
        }
        /// <summary>
        /// Compares Tile references only, so a refilled tile still counts as the same tile.
        /// </summary>
        public virtual bool SameTile(TileViewModel that)
        {
            return this.Tile == that.Tile;
        }
        /// <summary>
        /// True only for the same Tile object captured at the same fill. For example, two models
        /// taken before and after one FillTile hold versions that differ by one and return false.
        /// </summary>
        public virtual bool HasSameVersion(TileViewModel that)
        {
            return this.Tile == that.Tile && this.tileVersion == that.tileVersion;
        }
        public bool HasMenuItem()
        {
            return CurrentElement?.MenuData?.Count > 0;
        }
        /// <summary>
        /// Returns a new list with this model's single tile; subclasses may return more tiles.
        /// </summary>
        public virtual List<Tile> GetTiles()
        {
            return new List<Tile>() { this.Tile };
        }
    }
}
