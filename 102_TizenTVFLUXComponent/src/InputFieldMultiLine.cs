/*
 * A multi-line input field built on InputFieldBase with a named preset, which hides the preset's
 * label once constructed. The icon URL goes through a bindable property. Its change callback
 * stores the value in a private property, and its default creator reads that property back, so
 * GetValue and the stored value stay in step.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// 입력필드-멀티라인 클래스
    /// Input Field - Multi Line 
    /// </summary>
    public class InputFieldMultiLine : InputFieldBase
    {
        /// <summary>
        /// 아이콘 이미지 리소스 URL
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconResourceURLProperty = BindableProperty.Create(nameof(IconResourceURL),
            typeof(string),
            typeof(InputFieldMultiLine),
            defaultValue: default(string),
            defaultValueCreator: bindable =>
            {
                // Reads the backing value so an unset property reports whatever the instance
                // already holds.
                var inputFieldMultiLine = (InputFieldMultiLine)bindable;
                return inputFieldMultiLine.privateIconResourceURL;
            },
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var inputFieldMultiLine = (InputFieldMultiLine)bindable;
                inputFieldMultiLine.privateIconResourceURL = (string)newValue;
            });

        /// <summary>
        /// The base constructor runs first with the preset name, so the preset exists before
        /// Initialize hides its label.
        /// </summary>
        public InputFieldMultiLine(string presetName = "C_InputFieldM_01") : base(presetName)
        {
            Initialize();
        }

        /// <summary>
        /// 아이콘의 Image Resource URL을 지정한다.
        /// </summary>
        public override string IconResourceURL
        {
            get => (string)GetValue(IconResourceURLProperty);
            set => SetValue(IconResourceURLProperty, value);
        }

        private string privateIconResourceURL { get; set; }

        private void Initialize()
        {
            FluxLogger.InfoP($"presetName = {presetName}");

            //핵심 핵심 핵심!
            this.inputFieldBasePreset.Label?.Hide();
        }
    }
}
