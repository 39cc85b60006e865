using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Pagination is the widget to represent multiple pages with dots.<br />
    /// Pagination consists of dots and curly braces({}).<br />
    /// The curly braces express the current currentPage.<br />
    /// According to TotalPage, the dot is displayed down.<br />
    /// There are two types of dot. Normal image and Minor image.<br />
    /// <br />
    /// The preset of Pagination defines the color and size of dot and curly braces.<br />
    /// </summary>

    public class Pagination : PaginationBase
    {
        /// <summary>
        /// Key into ThemeColor for the focused page overlay. Both obsolete ThemeOverlay properties
        /// read and write through this same key.
        /// </summary>
        public const string PageOverlayThemeColor = "PageOverlayColorInternal";

        private PaginationPresetBase paginationPreset = null;
        private Color pageOverlayColor = null;

        /// <summary>
        /// Pagination constructor. The default preset is "C_Pagination_01".
        /// </summary>
        public Pagination(string preset="C_Pagination_01") : base(preset)
        {
            Initialize();
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Guards against a second dispose. The preset reference is cleared only after base
            // disposal has run.
            if (disposed == true)
                return;

            base.Dispose(type);
            paginationPreset = null;
        }

        /// <summary>
        /// Brings the number of steps in line with TotalStep by growing or shrinking it. Nothing
        /// happens when the counts already match.
        /// </summary>
        internal override void UpdatePageImages()
        {
            if (paginationPreset.Steps.Count == TotalStep)
            {
                return;
            }

            // for performance, replace to new card (not recreating card)
            if (paginationPreset.Steps.Count < TotalStep)
            {
                // Calls CreateStep once per missing step, e.g. 3 steps and TotalStep 5 gives two
                // calls. Each new step gets DotSize when one is set, plus the current overlay
                // color.
                for (int i = paginationPreset.Steps.Count; i < TotalStep; i++)
                {
                    FrameImageBox page = paginationPreset.CreateStep() as FrameImageBox;
                    // A created step that is not a FrameImageBox gets neither size nor color.
                    if (page != null)
                    {
                        if (DotSize != null)
                            page.UnitSize = DotSize;
                        page.OverlayColor = pageOverlayColor;
                    }
                }
            }
            else
            {
                // Clamped before removal so CurrentStep never points at a removed step, e.g.
                // TotalStep 3 and CurrentStep 4 gives 2. TotalStep 0 gives -1.
                if (CurrentStep >= TotalStep)
                {
                    CurrentStep = TotalStep - 1;
                }

                // Steps are unparented and disposed before RemoveRange drops their references.
                // With Count 5 and TotalStep 3, indexes 3 and 4 go, as RemoveRange(3, 2).
                for (int i = TotalStep; i < paginationPreset.Steps.Count; i++)
                {
                    paginationPreset.Steps[i].Unparent();
                    paginationPreset.Steps[i].Dispose();
                }
                paginationPreset.Steps.RemoveRange(TotalStep, paginationPreset.Steps.Count - TotalStep);
            }

            UpdateLayout();

            // Initialize the value to identify whether is first Page updated.
            if (paginationPreset.Steps.Count == 0)
            {
                // With no steps left, the next UpdateStep has no earlier index to compare against.
                previousStep = -1;
            }
        }

        internal override void UpdateStep()
        {
            // Skips work when the step is unchanged, so a repeated call does not refocus the same
            // dot.
            if (previousStep == CurrentStep)
            {
                return;
            }

            if (CheckStepValue(CurrentStep))
            {
                // Checks against Steps.Count as well, because the step list can be shorter than
                // the range CheckStepValue accepts.
                if (CurrentStep < paginationPreset.Steps.Count)
                {
                    paginationPreset.SetFocused(paginationPreset.Steps[CurrentStep]);
                }
            }

            if (CheckStepValue(previousStep))
            {
                if (previousStep < paginationPreset.Steps.Count)
                {
                    paginationPreset.SetNormal(paginationPreset.Steps[previousStep]);
                }
            }

            previousStep = CurrentStep;
        }

        /// <summary>
        /// PageOverlayColorInternal is for changing a focused page's color when Pagination Theme is changed.
        /// </summary>
        internal Color PageOverlayColorInternal { get => pageOverlayColor;
            // Applies the color to existing steps at once. Steps created later take it from
            // UpdatePageImages.
            set
            {
                pageOverlayColor = value;
                UpdatePageOverlayColor();
            } }

        private void Initialize()
        {
            // Construction fails with an exception when the preset is not a PaginationPresetBase.
            paginationPreset = preset as PaginationPresetBase;
            if (paginationPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
        }

        private void UpdatePageOverlayColor()
        {
            // The foreach casts every step to FrameImageBox, so a step of another type throws
            // InvalidCastException.
            foreach (FrameImageBox visual in paginationPreset.Steps)
            {
                visual.OverlayColor = pageOverlayColor;
            }
        }

        /// <summary>
        /// ThemeOverlayColorPreset is the color preset name. What kind of color is decided in theme by theme builder.
        /// Background's color of a focused page(curly braces) is selected by this theme color.
        /// Text Color is deprecated, as it conflicts with other theme functions like predefined font preset.
        /// [Deprecated]
        /// </summary>
        [Obsolete("ThemeOverlayColorPreset is deprecated. Please use pagination.ThemeColor[Pagination.PageOverlayThemeColor].ColorPreset = CP_Point5100")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorPreset
        {
            get => ThemeColor[PageOverlayThemeColor].ColorPreset;
            set => ThemeColor[PageOverlayThemeColor].ColorPreset = value;
        }

        /// <summary>
        /// ThemeOverlayColorChip is the color chip name. What kind of color is decided in theme by theme builder.
        /// Background's color of a focused page(curly braces) is selected by this theme color.
        /// Text Color is deprecated, as it conflicts with other theme functions like predefined font preset.
        /// [Deprecated]
        /// </summary>
        [Obsolete("ThemeOverlayColorChip is deprecated. Please use pagination.ThemeColor[Pagination.PageOverlayThemeColor].ColorChip = CC_Basic2100")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeOverlayColorChip
        {
            get => ThemeColor[PageOverlayThemeColor].ColorChip;
            set => ThemeColor[PageOverlayThemeColor].ColorChip = value;
        }
    }
}
