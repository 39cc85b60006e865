/*
 * Shows one image tile, centred in a full-size background layout, whose main image is the entity's
 * unfocused icon. Create builds the layout and the tile and then runs UpdateView, and Update
 * reruns UpdateView with new data. Focus changes are passed on to the tile. UpdateView resolves
 * the icon paths through rmInstance, swaps the image only when the path changes, and then makes
 * the view a square of the parent height when that height is set.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using EraseUtil = Tizen.TV.Service.ViewPlugin.Common.EraseUtil;
using Color = Tizen.NUI.Color;

/**
 * @brief ViewPlugin for HomeImageTileBasic03
 * @private
 */
namespace Tizen.TV.Service.ViewPlugin{
internal class VPHomeImageTileBasic03 : VPFlexibleViewBase{
    public static readonly string CLASS_ID = "HomeImageTileBasic03";
    public static readonly string DOXYGEN = "This ViewPlugin is used to display HomeImageTileBasic03 in Home.\n" +
                                        "@Required Item : focused_icon\n";
    /// <summary>
    /// Tile owned by this view; Destroy disposes it and then its container.
    /// </summary>
    protected ImageTileBasic imageTile = null;
    protected Layout bgLayout = null;

    public VPHomeImageTileBasic03(ViewPluginBase parent,
            string classId, string instanceId) : base(parent, classId, instanceId){
        FSLogger.DebugC( "" );
    }

    public override void Create(FluxView myView, Entity entity){
        base.Create(myView, entity);
        bgLayout = new Layout(LayoutTypes.Absolute);
        bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
        bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
        bgLayout.LayoutParam.Align = Aligns.Center;
        myView.Add(bgLayout);

        this.imageTile = new ImageTileBasic("C_ImageTileBasic_03"){
            Name = "ImageTileBasic03"
        };
        this.imageTile.InputEnabler["Touch"] = false;
        this.imageTile.InputEnabler["Tap"] = false;
        bgLayout.Add(this.imageTile);

        UpdateView(entity);
    }

    public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId){
        FSLogger.DebugC( "Alloc : %s1 %s2", instanceId, CLASS_ID );
        return new VPHomeImageTileBasic03(parent, CLASS_ID, instanceId);
    }

    public override void OnFocused(bool notifyEvent = true){
        FSLogger.DebugC( "OnFocused %s1 - %s2", base.ClassID, base.InstanceID);
        base.OnFocused(notifyEvent);
        this.imageTile.SetFocus();
        FSLogger.DebugC( "OnFocused - end %s1 - %s2", base.ClassID, base.InstanceID);
    }

    public override void OnUnfocused(bool selected = false, bool notifyEvent = true){
        FSLogger.DebugC( "OnUnfocused %s1 - %s2", base.ClassID, base.InstanceID);
        base.OnUnfocused(selected, notifyEvent);
        this.imageTile.KillFocus();
    }

    public override void Update(Entity entity)
    {
        base.Update(entity);
        UpdateView(entity);
    }

    private void UpdateView(Entity entity){
        var uiData = this.GetUIData(entity);

        string focusedIconPath;
        string unfocusedIconPath;
        this.rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out focusedIconPath, out unfocusedIconPath);
        // The URL is assigned only when it changes, so repeated Updates with the same icon leave
        // the tile as it is.
        if(this.imageTile.MainImageResourceURL != unfocusedIconPath){
            this.imageTile.MainImageResourceURL = unfocusedIconPath;
        }
        CalculateImageSize(unfocusedIconPath);
    }

    public override UnitSize CalculateImageSize(string imagePath){
        //reset image size if parent size is fixed
        if(base.ParentHeight > 0){
            this.viewSize = new UnitSize(base.ParentHeight, base.ParentHeight);
        }
        return this.viewSize;
    }

    public override void Destroy(){
        // The tile is disposed before the layout that contains it, and the base class cleans up
        // last.
        EraseUtil.DisposeAndEraseComponent(ref this.imageTile);
        EraseUtil.DisposeAndEraseLayout(ref this.bgLayout);

        base.Destroy();
    }

    public override string Doxygen(){
        return DOXYGEN;
    }
}// VPHomeImageTileBasic03
}// Tizen.TV.Service.ViewPlugin
