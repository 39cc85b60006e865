/*
 * Draws a thin divider line with a custom shader on one child view. The preset name given at
 * construction maps to one of seven layouts, each fixing the line's anchor and thickness, while
 * UpdateLayout stretches the line across the component minus the pixel padding. The fragment
 * shader splits the line into two halves painted with the uniforms uColor0 and uColor1. These
 * mirror mainColor and subColor and are re-registered whenever either changes, including through
 * the theme-color callback. SetType and SetShader share the shader and renderer fields: the
 * renderer is created once, and later type changes only swap its shader.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A simple divider lines with 'Horizontal' and 'Vertical' directions.
    ///  This component always operates as 'EffectOnly'. <br />
    ///  <br />
    /// Divider component has 4 different colors. <br />
    ///        - <see cref="MainColor"/>: Primary color for position 0 in divider. <br />
    ///        - <see cref="SubColor"/>: Second color for position 1 in divider. <br />
    ///        - <see cref="PlateColor"/>: Background color for divider. <br />
    ///        - <see cref="StrokeColor"/>: Border color for divider. <br />
    /// <br />
    /// 'MainColor' and 'SubColor' are set by preset file and you can not modify these color by application program. <br />
    /// If you define 'MainColor' and 'SubColor' at the preset file, preset manager set these two colors. <br />
    /// But if you do not define these colors at preset file, preset manager adapts the two colors depending on the component state. <br />
    /// 'PlateColor' and 'StorkeColor' are set initially by preset file and can modify by application program and theme. <br />
    /// If you do not define these color at preset file, preset manager uses a base colors which are adapted depending on the component state. <br />
    /// The final divider color depend on the state of each color and mask color of divider state. <br />
    /// <br />
    /// The following are preset available. <br />
    /// [Preset]      [Type]      [line position]      [line length]      [description] <br />
    /// DividerH      Horizon      1pixel at bottom        '-'  100%      classic style of horizontal divider <br />
    /// I_DividerH      Horizon      1pixel at bottom        '-'  100%      classic style of horizontal divider <br />
    /// I_DividerH_Center    Horizon      1pixel at center     '-'  100%      centered horizontal divider <br />
    /// I_DividerH_Top      Horizon      1pixel at top        '-'  100%      horizontal divider at top <br />
    /// DividerV      Vertical      1pixel at center     '|'  100%      classic style of vertical divider <br />
    /// I_DividerV      Vertical      1pixel at center     '|'  100%      classic style of vertical divider <br />
    /// I_DividerH_DoubleLine  Horizon      Doubleline       '--'  100%      horizontal doubleline <br />
    /// I_DividerH_Shadow    Horizon      At center        '--'  100%      horizontal shadole line <br />
    /// I_DividerV_Shadow    Vertical     At center        '|'  100%      vertical shadole line <br />
    /// </summary>
    public class Divider : Component
    {
        /// <summary>
        /// Theme color style for mainColor;
        /// </summary>
        public const string MainThemeColor = "MainColor";

        /// <summary>
        /// Theme color style for subColor;
        /// </summary>
        public const string SubThemeColor = "SubColor";

        /// <summary>
        /// mainColor(property : unit vector 0)
        /// </summary>
        [Obsolete("MainColor is deprecated. Please use  ThemeColor[**].ColorChip or ColorPreset")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Color MainColor
        {
            get
            {
                return mainColor;
            }
            set
            {
                // Stores the color and pushes both uniforms; before the first SetShader call there
                // is no renderer, so only the field changes until the renderer is created and
                // registers it.
                mainColor = value;
                RegisterProperty();
            }
        }


        /// <summary>
        /// subColor(property : unit vector 1)
        /// </summary>
        [Obsolete("SubColor is deprecated. Please use  ThemeColor[**].ColorChip or ColorPreset")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Color SubColor
        {
            get
            {
                return subColor;
            }
            set
            {
                // As with MainColor, both uniforms are re-registered, not only uColor1.
                subColor = value;
                RegisterProperty();
            }
        }

        /// <summary>
        /// Binds mainColor to uColor0 and subColor to uColor1; the fragment shader reads both, so
        /// both are registered on every call.
        /// </summary>
        private void RegisterProperty()
        {
            renderer?.RegisterProperty("uColor0", new PropertyValue(mainColor));
            renderer?.RegisterProperty("uColor1", new PropertyValue(subColor));
        }
        /// <summary>
        /// Write-only shortcuts that forward to the ColorPreset or ColorChip of the MainColor and
        /// SubColor theme entries.
        /// </summary>
        internal string? MainColorPreset { set => this.ThemeColor[MainThemeColor].ColorPreset = value; }
        internal string MainColorChip { set => this.ThemeColor[MainThemeColor].ColorChip = value; }
        internal string SubColorPreset { set => this.ThemeColor[SubThemeColor].ColorPreset = value; }
        internal string SubColorChip { set => this.ThemeColor[SubThemeColor].ColorChip = value; }

        internal Extents UnitPadding
        {
            get
            {
                return unitPadding;
            }
            set
            {
                // A null value is ignored and keeps the previous padding. Each side is converted
                // from units to pixels and truncated to ushort. Only UpdateLayout reads the
                // result, so it takes effect at the next layout pass.
                if (value != null)
                {
                    unitPadding = value;
                    pixelPadding.Start = (ushort)(DisplayMetrics.Instance.UnitToPixel((int)value.Start));
                    pixelPadding.End = (ushort)(DisplayMetrics.Instance.UnitToPixel((int)value.End));
                    pixelPadding.Top = (ushort)(DisplayMetrics.Instance.UnitToPixel((int)value.Top));
                    pixelPadding.Bottom = (ushort)(DisplayMetrics.Instance.UnitToPixel((int)value.Bottom));
                }
            }
        }

        /// <summary>
        /// Child view that carries the renderer; SetType sets its anchor and thickness and
        /// UpdateLayout its length.
        /// </summary>
        private FluxView dividerView = new FluxView();

        /// <summary>
        /// Created by the first SetShader call and reused afterwards; null before that and after
        /// explicit disposal.
        /// </summary>
        private FluxRenderer? renderer;

        private Extents? unitPadding;
        /// <summary>
        /// Initial uniform values, registered when the renderer is first created.
        /// </summary>
        private Color mainColor = Utility.Hex2Color(0x000000, 0);
        private Color subColor = Utility.Hex2Color(0xffffff, 0.05f);

        /// <summary>
        /// Line thicknesses in pixels: 2 for single lines, 4 for the double line and 8 for shadows.
        /// </summary>
        private readonly int DIVIDER_PX_SIZE = 2;
        private readonly int DIVIDER_DOUBLELINE_PX_SIZE = 4;
        private readonly int DIVIDER_PX_SHADOW_SIZE = 8;
        /// <summary>
        /// Layouts chosen through SetType; H types fix the height and are stretched horizontally, V
        /// types fix the width and are stretched vertically.
        /// </summary>
        private enum Types
        {
            TYPE_DIVIDERH_TOP,
            TYPE_DIVIDERH_CENTER,
            TYPE_DIVIDERH_BOTTOM,
            TYPE_DIVIDERV,
            TYPE_DIVIDERH_SHADOW,
            TYPE_DIVIDERV_SHADOW,
            TYPE_DIVIDERH_DOUBLELINE
        }

        /// <summary>
        /// Preset name from the constructor; UpdateLayout checks it for DividerAuto on every pass.
        /// </summary>
        private string? dividerType = null;
        private Shader? shader = null;
        /// <summary>
        /// The current Types value as an int; -1 means no type has been applied yet, so the first
        /// SetType call always proceeds.
        /// </summary>
        private int curType = -1;
        /// <summary>
        /// Pixel copy of unitPadding, updated in place by the UnitPadding setter.
        /// </summary>
        private readonly Extents pixelPadding = new Extents(0, 0, 0, 0);

        /// Divider
        public Divider(string dividerType)
        {
            // dividerType must not be null, because Initialize calls Contains on it.
            Initialize(dividerType);
        }

        public override void UpdateLayout()
        {
            // The base layout runs before the divider is resized against this component's size.
            base.UpdateLayout();

            // DividerAuto picks its orientation from the current shape. A 300x2 component is wider
            // than tall and gets a centered horizontal line, while equal sides give a vertical
            // one. SetType returns early when nothing changes, so repeated layouts do not rebuild
            // the shader.
            if (dividerType == "DividerAuto")
            {
                if (UnitSizeWidth > UnitSizeHeight)
                {
                    SetType(Types.TYPE_DIVIDERH_CENTER);
                }
                else
                {
                    SetType(Types.TYPE_DIVIDERV);
                }
            }

            // Vertical types stretch the height between top and bottom padding; every other value,
            // including -1, stretches the width.
            if (curType == (int)Types.TYPE_DIVIDERV || curType == (int)Types.TYPE_DIVIDERV_SHADOW)
            {
                dividerView.SizeHeight = SizeHeight - pixelPadding.Top - pixelPadding.Bottom;
                dividerView.PositionY = pixelPadding.Top;
            }
            else
            {
                dividerView.SizeWidth = SizeWidth - pixelPadding.Start - pixelPadding.End;
                // In RTL the start padding is measured from the right edge. Example: width 100,
                // Start 10 and End 20 give a 70-pixel line at X 10 in LTR and at X 20 (100-10-70)
                // in RTL.
                if (UIDirection == UIDirection.RTL)
                    dividerView.PositionX = SizeWidth - pixelPadding.Start - dividerView.SizeWidth;
                else
                    dividerView.PositionX = pixelPadding.Start;
            }
        }

        /// <summary>
        /// Theme callbacks for MainColor and SubColor go through the property setters so the
        /// uniforms follow. Other names fall to the base class, and false means neither handled the
        /// name.
        /// </summary>
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                case MainThemeColor:
                    MainColor = color;
                    return true;
                case SubThemeColor:
                    SubColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                        return true;
                    break;
            }
            return false;
        }

        protected override void Dispose(DisposeTypes type)
        {

            // A repeated Dispose returns at once.
            if (disposed)
            {
                return;
            }

            // Native resources are released only on explicit disposal. The renderer is removed
            // from the view before the view is destroyed, and then the renderer and shader are
            // disposed and nulled.
            if (type == DisposeTypes.Explicit)
            {
                if (dividerView != null)
                {
                    dividerView.RemoveRenderer(renderer);
                    DestroyUtility.DestroyView(ref dividerView);
                }
                renderer?.Dispose();
                renderer = null;
                shader?.Dispose();
                shader = null;
            }

            // The base class runs for both disposal types.
            base.Dispose(type);
        }

        private void Initialize(string? dividerType)
        {
            var geo = GeometryFactory.Instance.GetGeometry(GeometryFactory.GeometryType.TEXTURE_256);
            this.dividerType = dividerType;

            // Shadow presets take a different color chip for each half; the others use the same
            // color preset for both halves.
            if (dividerType.Contains("Shadow"))
            {
                this.ThemeColor[MainThemeColor].ColorChip = "CC_Basic220";
                this.ThemeColor[SubThemeColor].ColorChip = "CC_Basic210";
            }
            else
            {
                this.ThemeColor[MainThemeColor].ColorPreset = "CP_Line110";
                this.ThemeColor[SubThemeColor].ColorPreset = "CP_Line110";
            }

            // Maps the preset name to a layout. Names not listed here, such as DividerAuto, apply
            // no type and create no shader at this point; of those, only DividerAuto gets a type
            // later, in UpdateLayout.
            if (dividerType == "I_DividerH" || dividerType == "DividerH")
            {
                SetType(Types.TYPE_DIVIDERH_BOTTOM);
            }
            else if (dividerType == "I_DividerH_Center")
            {
                SetType(Types.TYPE_DIVIDERH_CENTER);
            }
            else if (dividerType == "I_DividerH_Top")
            {
                SetType(Types.TYPE_DIVIDERH_TOP);
            }
            else if (dividerType == "I_DividerV" || dividerType == "DividerV")
            {
                SetType(Types.TYPE_DIVIDERV);
            }
            else if (dividerType == "I_DividerV_Shadow")
            {
                SetType(Types.TYPE_DIVIDERV_SHADOW);
            }
            else if (dividerType == "I_DividerH_Shadow")
            {
                SetType(Types.TYPE_DIVIDERH_SHADOW);
            }
            else if (dividerType == "I_DividerH_DoubleLine")
            {
                SetType(Types.TYPE_DIVIDERH_DOUBLELINE);
            }

            // The view is added after SetType, so it joins the component already anchored and
            // sized.
            Add(dividerView);
        }

        private void SetType(Types type)
        {
            // Re-applying the current type would only rebuild the same shader, so it returns.
            if (type == (Types)curType)
            {
                return;
            }

            curType = (int)type;
            // Pivot-based positioning lets ParentOrigin and PivotPoint pin the line to an edge or
            // the center; UpdateLayout then sets only the coordinate along the line.
            dividerView.PositionUsesPivotPoint = true;

            if (type == Types.TYPE_DIVIDERH_BOTTOM)
            {
                dividerView.ParentOrigin = ParentOrigin.BottomLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.BottomLeft;
                // Anchored bottom-left at 2 pixels tall, so the line sits on the bottom edge.
                dividerView.SizeHeight = DIVIDER_PX_SIZE;

                // The vertex shader scales aPosition by uSize and offsets it by 0.5 into
                // vTexCoord. In the fragment shader, step gives 0 where vTexCoord.y is below 0.5
                // and 1 from there on. mix therefore paints one half of the height in uColor0 and
                // the other in uColor1, each multiplied by uColor. At 2 pixels tall, each row gets
                // one color.
                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying   vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform   vec4 uColor0;
            uniform   vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.y);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERH_CENTER)
            {
                // Same shader as the bottom line; only the anchor moves to the vertical center of
                // the left edge.
                dividerView.ParentOrigin = ParentOrigin.CenterLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.CenterLeft;
                dividerView.SizeHeight = DIVIDER_PX_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying   vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform   vec4 uColor0;
            uniform   vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.y);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERH_TOP)
            {

                // Same shader, anchored to the top edge.
                dividerView.ParentOrigin = ParentOrigin.TopLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                dividerView.SizeHeight = DIVIDER_PX_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying   vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform   vec4 uColor0;
            uniform   vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.y);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERV)
            {
                // Vertical line centered horizontally, 2 pixels wide; its shader tests
                // vTexCoord.x, so the halves split left and right instead of top and bottom.
                dividerView.ParentOrigin = ParentOrigin.TopCenter;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;
                dividerView.SizeWidth = DIVIDER_PX_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying  vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform  vec4 uColor0;
            uniform  vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.x);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERV_SHADOW)
            {
                // The vertical shadow is anchored top-left rather than centered, is 8 pixels wide
                // and splits left and right like DividerV.
                dividerView.ParentOrigin = ParentOrigin.TopLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                dividerView.SizeWidth = DIVIDER_PX_SHADOW_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying  vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform  vec4 uColor0;
            uniform  vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.x);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERH_SHADOW)
            {
                // Horizontal shadow: 8 pixels tall at the top-left, split top and bottom.
                dividerView.ParentOrigin = ParentOrigin.TopLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                dividerView.SizeHeight = DIVIDER_PX_SHADOW_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying   vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform   vec4 uColor0;
            uniform   vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.y);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
                        );
            }
            else if (type == Types.TYPE_DIVIDERH_DOUBLELINE)
            {
                // Anchored like the bottom line but 4 pixels tall, so each color half is 2 pixels
                // thick.
                dividerView.ParentOrigin = ParentOrigin.BottomLeft;
                dividerView.PivotPoint = Tizen.NUI.PivotPoint.BottomLeft;
                dividerView.SizeHeight = DIVIDER_DOUBLELINE_PX_SIZE;

                SetShader(@"
            precision highp float;
            attribute vec2 aPosition;
            varying vec2 vTexCoord;
            uniform mat4 uMvpMatrix;
            uniform vec3 uSize;
            void main()
            {
                highp vec4 vertexPosition = vec4(aPosition, 0.0, 1.0);
                vertexPosition.xyz *= uSize;
                vertexPosition = uMvpMatrix * vertexPosition;
                vTexCoord = aPosition + vec2(0.5);
                gl_Position = vertexPosition;
            }",
            @"
            precision highp float;
            varying   vec2 vTexCoord;
            uniform  vec4 uColor;
            uniform   vec4 uColor0;
            uniform   vec4 uColor1;

            void main()
            {
                float value = step(0.5, vTexCoord.y);
                gl_FragColor = mix(uColor0, uColor1, value) * uColor;
            }"
            );
            }
        }

        private void SetShader(string vertexShader, string fragmentShader)
        {
            // Any previous shader is disposed before the new one is built.
            shader?.Dispose();

            shader = new Shader(vertexShader, fragmentShader);

            // The first call creates the renderer on TEXTURE_256 geometry, attaches it to
            // dividerView and registers the stored colors; later calls only hand the new shader to
            // the existing renderer.
            if (renderer == null)
            {
                renderer = new FluxRenderer(GeometryFactory.Instance.GetGeometry(GeometryFactory.GeometryType.TEXTURE_256), shader);
                dividerView.AddRenderer(renderer);
                RegisterProperty();
            }
            else
                renderer.SetShader(shader);
        }
    }
}
