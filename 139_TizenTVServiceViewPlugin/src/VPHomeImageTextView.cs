/*
 * Builds and drives a two-line text tile, with an optional progress bar, laid over the image of a
 * home preview tile. Create lets the base class build the image view and then adds an absolute
 * layout holding the text tile to mainImageBox. It tunes the text elements, sets up two fade
 * animations and runs UpdateView, which Update reruns with new entity data. UpdateView stores the
 * title, subtitle, per-line display modes and progress bounds in fields, and OnFocused,
 * OnUnfocused and TextTileVisibility read those fields later to show, hide and fade the two lines.
 * Destroy passes disposal of the animations, tile and layout to Send, then calls the base.
 */
using System;
using System.Globalization;
using System.IO;
using System.Timers;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Color = Tizen.NUI.Color;
using static Tizen.TV.Service.CoBA.Common.FSLogger;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using EraseUtil = Tizen.TV.Service.ViewPlugin.Common.EraseUtil;

/**
 * @brief ViewPluginHomeImageTextPreview is base of ImageTilePreview
 * @n ViewPlugin for DECIMAL_LIST_BANNER_WITH_TEXT, FIXED_INFO_BANNER,
 *                   VIDEO_BANNER_WITH_TEXT, IMAGE_BANNER_WITH_TEXT
 * @n You need not use this ViewPlugin directly.
 * @private
 */
namespace Tizen.TV.Service.ViewPlugin{
internal class VPHomeImageTextView : VPHomeImageView{
    /// <summary>
    /// Alloc passes this value as the classId of every instance it creates.
    /// </summary>
    public static readonly string CLASS_ID = "ImageTextPreview";
    public static readonly string DOXYGEN = "This ViewPlugin is base of ImageTilePreview";

    /// <summary>
    /// Fade animations for the main line and the sub line. Each focus change clears both before
    /// queuing a new fade, so the new fade replaces one that is still running.
    /// </summary>
    protected FluxAnimation titleAni;
    protected FluxAnimation subtitleAni;

    protected TextTileDoubleLine textTile = null;
    protected Layout textTileLayout = null;
    /// <summary>
    /// Result of the last UpdateProgress. OnFocused uses it to show the bar, while OnUnfocused
    /// hides the bar without changing this flag.
    /// </summary>
    private bool showProgress = false;

    protected string imageTitle = null;
    protected string imageSubtitle = null;

    /// <summary>
    /// Progress bounds parsed from the home extension. They keep their values between updates, so a
    /// missing display_current reuses the previous value, which is 0 at first.
    /// </summary>
    private uint displayFrom = 0;
    private uint displayCurrent = 0;
    private uint displayUntil = 0;
    /// <summary>
    /// Display modes for the two lines. AlwaysOn keeps a line visible while unfocused, and
    /// AccessibilityOnly empties the line and never fades it in. Any other value, including the
    /// HighlightedOnly default, shows the line only while focused.
    /// </summary>
    private string titleShowAttribute = "HighlightedOnly";
    private string subtitleShowAttribute = "HighlightedOnly";

    // call back functions for view plugin

    public VPHomeImageTextView(ViewPluginBase parent,
            string classId, string instanceId) : base(parent, classId, instanceId){
        FSLogger.DebugC( "" );
    }

    /// <summary>
    /// Factory that creates an instance under CLASS_ID for the given parent.
    /// </summary>
    public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId){
        FSLogger.DebugC( "Alloc : %s1 %s2", instanceId, CLASS_ID );
        return new VPHomeImageTextView(parent, CLASS_ID, instanceId);
    }

    public override void Create(FluxView myView, Entity entity){

        using(var c = new CheckTime("Create"))
        {
            // mainImageBox and viewSize, used below, are base-class members, so the base setup
            // runs before the text tile is built.
            base.Create(myView, entity);

            c.Check("textTile creation start");
            // The container matches the view size and fills its parent, and the tile inside it has
            // a fixed height of 12 units and the view's width.
            this.textTileLayout = new Layout(LayoutTypes.Absolute)
            {
                UnitSize = this.viewSize,
            };
            this.textTileLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            this.textTileLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            this.textTileLayout.LayoutParam.Align = Aligns.BelowLeft;
            this.mainImageBox.Add(this.textTileLayout);

            this.textTile = new TextTileDoubleLine("C_TextTileDoubleLine_01")
            {
                UnitSizeHeight = 12,
                UnitSizeWidth = this.viewSize.Width,
                CheckBoxVisibility = false,
                Focusable = false,
                ThemeBackgroundColorChip = "CC_BG260",
            };
            this.textTile.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            // Each element is tuned only if the component provides it under that name and with
            // that type; otherwise the step is silently skipped.
            if(this.textTile.GetElement("MainText") is TextBox maintext){
                maintext.ThemeTextColorChip = "CC_Basic1100";
                maintext.AutoScrollLoopDelay = 1.0f;
                maintext.PointSize = Constant.T24;
                maintext.ThemeTextColorPreset = "CP_Info1100A";
                maintext.UnitSizeHeight = 5;
                maintext.OverflowOption = 4;
            }
            if(this.textTile.GetElement("SubText1") is TextBox subtext1){
                subtext1.ThemeTextColorPreset = "CP_Info1100A";
                subtext1.ThemeTextColorChip = "CC_Basic1100";
                subtext1.AutoScrollLoopDelay = 1.0f;
                subtext1.PointSize = Constant.T20;
                subtext1.OverflowOption = 2;
            }
            if(this.textTile.GetElement("SubTextLayout") is Layout subtextLayout){
                subtextLayout.UnitSizeHeight = 4;
            }
            this.textTileLayout.Add(this.textTile);
            this.textTile.UpdateLayout();
            this.textTileLayout.UpdateLayout();
            c.Check("textTile creation end");

            // Both fades use a duration of 333 with an easing curve. StopFinal applies the end
            // value if the animation is stopped early.
            this.titleAni = new FluxAnimation(333)
            {
                EndAction = Animation.EndActions.StopFinal,
                DefaultAlphaFunction = new AlphaFunction(new Vector2(0.3f, 0f), new Vector2(0f, 1f))
            };
            this.subtitleAni = new FluxAnimation(333)
            {
                EndAction = Animation.EndActions.StopFinal,
                DefaultAlphaFunction = new AlphaFunction(new Vector2(0.3f, 0f), new Vector2(0f, 1f))
            };

            c.Check("UpdateView start");
            // UpdateView writes to textTile and textTileLayout, so it must run after both exist.
            UpdateView(entity);
        }
    }

    public override void Destroy(){
        FSLogger.DebugC( "Destroy %s1 - %s2", base.ClassID, base.InstanceID);
        using(new CheckTime("Dispose:VPHomeImageTextView"))
        {
            // The disposal callback is given to Send, and EraseUtil receives each field by
            // reference.
            Send((FSEventManager.Object o) => {
                using(new CheckTime("DisposeItem(EM)"))
                {
                    EraseUtil.DisposeAndEraseAni(ref this.titleAni);
                    EraseUtil.DisposeAndEraseAni(ref this.subtitleAni);
                    EraseUtil.DisposeAndEraseComponent(ref this.textTile);
                    EraseUtil.DisposeAndEraseLayout(ref this.textTileLayout);
                }
            });

            base.Destroy();
        }
    }

    public override void OnFocused(bool notifyEvent = true){
        FSLogger.DebugC( "OnFocused %s1 - %s2", base.ClassID, base.InstanceID);
        base.OnFocused(notifyEvent);

        // Clearing drops any fade-out left from the last unfocus before the fade-in is queued.
        this.titleAni.Clear();
        this.subtitleAni.Clear();

        if(NeedDealWithTitle())
        {
            TextTileVisibility();

            if(titleShowAttribute != "AccessibilityOnly"){
                var maintext = this.textTile?.GetElement("MainText") as TextBox;
                if(maintext != null){
                    // The main line sits at the bottom when the subtitle is AccessibilityOnly or
                    // blank, and is centred when a subtitle line shows.
                    if(subtitleShowAttribute == "AccessibilityOnly"
                        || string.IsNullOrWhiteSpace(this.textTile.SubText1)){
                        maintext.VerticalAlign = VerticalAlignment.Bottom;
                    }
                    else{
                        maintext.VerticalAlign = VerticalAlignment.Center;
                    }
                    maintext.SetFocus();
                    this.titleAni.AnimateTo(maintext, "Opacity", 1);
                    this.titleAni.Play();
                }
            }
            if(subtitleShowAttribute != "AccessibilityOnly"){
                var subtext1 = this.textTile?.GetElement("SubText1") as TextBox;
                if(subtext1 != null)
                {
                    subtext1.SetFocus();
                    this.subtitleAni.AnimateTo(subtext1, "Opacity", 1);
                    this.subtitleAni.Play();
                }
            }
        }

        // On focus, the bar appears only if the last UpdateProgress accepted the range.
        if(this.textTile != null){
            this.textTile.ProgressBarVisibility = showProgress;
            this.textTile.UpdateLayout();
        }
    }

    private void TextTileVisibility(){
        // When focused, the tile is shown if there is a title or subtitle and at least one line is
        // not AccessibilityOnly; otherwise it is left as it was. When unfocused, it is shown only
        // if there is text and either line is AlwaysOn, and hidden otherwise. For example, a title
        // set to AlwaysOn with a HighlightedOnly subtitle keeps the tile up while the subtitle
        // fades out.
        if(this.Focused)
        {
            if(NeedDealWithTitle()){
                if(titleShowAttribute != "AccessibilityOnly"
                    || subtitleShowAttribute != "AccessibilityOnly"){
                    this.textTile?.Show();
                }
            }
        }
        else
        {
            if(NeedDealWithTitle() && (titleShowAttribute == "AlwaysOn" || subtitleShowAttribute == "AlwaysOn")){
                this.textTile?.Show();
            }
            else{
                this.textTile?.Hide();
            }
        }
    }

    public override void OnUnfocused(bool selected = false, bool notifyEvent = true){
        FSLogger.DebugC( "OnUnfocused %s1 - %s2", base.ClassID, base.InstanceID);
        base.OnUnfocused(selected, notifyEvent);

        // Visibility is updated whether or not the tile was selected. When selected, the progress
        // bar and the text fades are left as they are.
        TextTileVisibility();
        if(!selected)
        {
            if(this.textTile != null){
                this.textTile.ProgressBarVisibility = false;
            }
            if(NeedDealWithTitle()){
                this.titleAni.Clear();
                this.subtitleAni.Clear();

                // Lines set to AlwaysOn stay opaque; other lines lose focus and fade to 0.
                if(titleShowAttribute != "AlwaysOn"){
                    var maintext = this.textTile?.GetElement("MainText") as TextBox;
                    if(maintext != null){
                        maintext.KillFocus();
                        this.titleAni.AnimateTo(maintext, "Opacity", 0);
                        this.titleAni.Play();
                    }
                }
                if(subtitleShowAttribute != "AlwaysOn"){
                    var subtext1 = this.textTile?.GetElement("SubText1") as TextBox;
                    if(subtext1 != null)
                    {
                        subtext1.KillFocus();
                        this.subtitleAni.AnimateTo(subtext1, "Opacity", 0);
                        this.subtitleAni.Play();
                    }
                }
            }

        }
        this.textTile?.UpdateLayout();
    }

    public override void Update(Entity entity){
        FSLogger.DebugC( "Update %s1 - %s2", base.ClassID, base.InstanceID);
        base.Update(entity);
        UpdateView(entity);
    }

    public override string Doxygen(){
        return DOXYGEN;
    }

    private void UpdateView(Entity entity){
        var uiData = this.GetUIData(entity);
        var extension = this.GetHomeExtension(uiData);
        // A null title or subtitle becomes empty, and a blank display mode falls back to
        // HighlightedOnly.
        this.imageTitle = uiData.title ?? String.Empty;
        this.imageSubtitle = uiData.subtitle ?? String.Empty;
        this.titleShowAttribute = string.IsNullOrWhiteSpace(extension?.title_display_mode) ? "HighlightedOnly" : extension.title_display_mode;
        this.subtitleShowAttribute = string.IsNullOrWhiteSpace(extension?.subtitle_display_mode) ? "HighlightedOnly" : extension.subtitle_display_mode;

        this.UpdateText();
        this.UpdateProgress(extension);
        // viewSize can differ from the size last given to the layout, and only then are the layout
        // size and tile width resynced.
        if(this.textTileLayout.UnitSize != viewSize){
            this.textTileLayout.UnitSize = viewSize;
            this.textTile.UnitSizeWidth = viewSize.Width;
        }

        this.textTile.UpdateLayout();
        this.textTileLayout.UpdateLayout();
    }

    private void UpdateText(){
        // A blank title, or one set to AccessibilityOnly, leaves the main line empty. imageTitle
        // still keeps the text, so NeedDealWithTitle still sees it.
        if(!string.IsNullOrWhiteSpace(this.imageTitle) && titleShowAttribute != "AccessibilityOnly"){
            this.textTile.MainText = this.imageTitle;
        }
        else{
            this.textTile.MainText = "";
        }
        if(!string.IsNullOrWhiteSpace(this.imageSubtitle) && subtitleShowAttribute != "AccessibilityOnly"){
            this.textTile.SubText1 = this.imageSubtitle;
        }
        else{
            this.textTile.SubText1 = "";
        }
        TextTileVisibility();
    }

    private void UpdateProgress(HomeExtension extension){
        // Progress is considered only when is_progress is exactly "1" and both bounds are
        // non-empty.
        bool shouldShowProgress = extension?.is_progress == "1" && !String.IsNullOrEmpty(extension?.display_from) && !String.IsNullOrEmpty(extension?.display_until);
        uint progressRate = 0;
        if(shouldShowProgress){
            // A parse failure is logged, and the method continues with the values parsed before
            // the failure or kept from the last update.
            try{
                this.displayFrom = UInt32.Parse(extension.display_from, NumberStyles.Any, CultureInfo.InvariantCulture);
                this.displayUntil = UInt32.Parse(extension.display_until, NumberStyles.Any, CultureInfo.InvariantCulture);
                if(!String.IsNullOrEmpty(extension?.display_current)){
                    this.displayCurrent = UInt32.Parse(extension.display_current, NumberStyles.Any, CultureInfo.InvariantCulture);
                }
            }catch(Exception e){
                FSLogger.Error(e);
                FSLogger.ErrorC("from-current-until = %s1-%s2-%s3", extension?.display_from, extension?.display_current, extension?.display_until);
            }
            // Percentage of the way from displayFrom to displayUntil. For example, from 100,
            // current 150 and until 300 give 50 / 200 * 100 = 25. The subtraction is done in
            // double, so a current value below from gives a negative rate instead of wrapping.
            double rate = ((double)this.displayCurrent - this.displayFrom) / ((double)this.displayUntil - this.displayFrom) * 100;
            progressRate = (UInt32)rate;
            // Rates outside 0..100 hide the bar. This covers a current value before from or after
            // until, and equal bounds, whose zero divisor gives NaN or infinity, and NaN fails
            // both comparisons.
            if(rate >= 0 && rate <= 100){
                this.showProgress = true;
                FSLogger.DebugC("Show progress for from-current-until = %d1-%d2-%d3, %d4%", this.displayFrom, this.displayCurrent, this.displayUntil, progressRate);
            }
            else{
                this.showProgress = false;
                FSLogger.ErrorC("Hide progress for from-current-until = %d1-%d2-%d3, %d4%", this.displayFrom, this.displayCurrent, this.displayUntil, progressRate);
            }
        }
        else{
            this.showProgress = false;
            FSLogger.DebugC("Hide progress 'is_progress' is NOT TRUE.");
        }

        // The bar's range is fixed at 0..100 and receives the truncated percentage, so 25.9 shows
        // as 25.
        if(this.showProgress){
            this.textTile.ProgressBarVisibility = true;
            this.textTile.ProgressBarMinValue = 0;
            this.textTile.ProgressBarMaxValue = 100;
            this.textTile.ProgressBarCurrentValue = (int)progressRate;
        }
        // The bar is visible only while focused, so an update on an unfocused tile keeps it hidden
        // even when the range is valid.
        this.textTile.ProgressBarVisibility = showProgress && this.Focused;
    }

    /// <summary>
    /// Returns false only when both title and subtitle are null or empty; whitespace-only text
    /// still counts as present here.
    /// </summary>
    protected virtual bool NeedDealWithTitle() {
        if(string.IsNullOrEmpty(imageTitle) && string.IsNullOrEmpty(imageSubtitle)){
            return false;
        }

        return true;
    }
}// VPHomeImageTextView
}// Tizen.TV.Service.ViewPlugin
