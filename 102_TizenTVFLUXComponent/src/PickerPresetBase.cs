/*
 * Base picker preset that lays out a row of vertical spin controls separated by delimiter text
 * boxes inside a padded horizontal root "1". CreatePicker builds that row once the spin count and
 * delimiter text are known. Destroy drops the references to the root and to the spin and delimiter
 * arrays before base cleanup.
 */
using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Base class for picker preset
    /// </summary>
    public class PickerPresetBase : PresetBase
    {
        internal SpinControlV[] SpinArray;
        internal TextBox[] DelimiterArray;
        internal Layout RootLayout = null;

        /// <summary>
        /// PickerPresetBase constructor
        /// </summary>
        public PickerPresetBase()
        {
            Initialize();
        }

        internal void CreatePicker(int spinCount, string delimiter)
        {
            // Spins take odd positions and delimiters even ones. With spinCount 3, spins go at
            // "1-1", "1-3" and "1-5" and delimiters at "1-2" and "1-4", named SpinControlV1 to 3
            // and Delimiter1 to 2.
            SpinArray = new SpinControlV[spinCount];

            if (spinCount > 1)
            {
                // With one spin no delimiter array is made; a spinCount of 0 creates an empty
                // SpinArray and adds nothing to the row.
                DelimiterArray = new TextBox[spinCount - 1];
            }
            for (int i = 0; i < spinCount; i++)
            {
                SpinArray[i] = new SpinControlV("C_SpinControlV_01")
                {
                    TextFormat = "D2",
                    MaxValue = 9999,
                    MinValue = 0,
                    ValueAutoLoop = true,
                    UnitSizeWidth = 20,
                    UnitSizeHeight = 9,
                    Focusable = true
                };
                SpinArray[i].LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
                SpinArray[i].LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;

                AddToElementTree("1-" + ((i * 2) + 1).ToString(), SpinArray[i], "SpinControlV" + (i + 1).ToString());
                // Each spin is registered under two names that share one tree index.
                AddToElementTree("1-" + ((i * 2) + 1).ToString(), SpinArray[i], "Controls" + (i + 1).ToString());
                this.RootLayout.Add(SpinArray[i]);

                // Stopping after the last spin puts delimiters only between spins, spinCount - 1
                // in all.
                if (spinCount < 2 || i == spinCount - 1)
                {
                    break;
                }
                DelimiterArray[i] = new TextBox("C_TextBoxSingleLine_01")
                {
                    Text = delimiter,
                    ThemeTextColorChip = "CC_Basic1100",
                    HorizontalAlign = HorizontalAlignment.Center,
                    PointSize = Constant.T28,
                    UnitSizeWidth = 3,
                    UnitSizeHeight = 6
                };
                DelimiterArray[i].LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                DelimiterArray[i].LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;

                AddToElementTree("1-" + ((i + 1) * 2).ToString(), DelimiterArray[i], "Delimiter" + (i + 1).ToString());
                this.RootLayout.Add(DelimiterArray[i]);
            }
        }

        internal override void Destroy()
        {
            RootLayout = null;
            if (SpinArray != null)
            {
                // Array.Clear only sets the slots to null; the views themselves are not destroyed
                // here.
                Array.Clear(SpinArray, 0, SpinArray.Count());
            }
            if (DelimiterArray != null)
            {
                Array.Clear(DelimiterArray, 0, DelimiterArray.Count());
            }
            base.Destroy();
        }

        void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.FlexH);
            RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            RootLayout.LayoutParam.ItemGap = 0;
            RootLayout.LayoutParam.Padding.Left = 3;
            RootLayout.LayoutParam.Padding.Right = 3;
            RootLayout.LayoutParam.Padding.Top = 3;
            RootLayout.LayoutParam.Padding.Bottom = 3;
            RootLayout.LayoutParam.Align = Aligns.Center;
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            AddToElementTree("1", RootLayout, "RootLayout");
        }
    }
}
