/*
 * A stacked input field that adds an optional additional-info element from its preset, exposed
 * through three bindable properties: text, a property map and visibility. Each property's change
 * callback writes into a private property that forwards straight to the preset's AdditionalInfo
 * view, so the view itself holds the state; for text and visibility the default creator reads it
 * back from that view. Every forward is guarded, so if the preset has no AdditionalInfo, setters
 * do nothing and getters return null or false. The label and the info element start hidden, and
 * showing or hiding the info triggers a layout update.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// 입력필드-스택 클래스
    /// Input Field - Stack
    /// </summary>
    public class InputFieldStack : InputFieldBase
    {
        /// <summary>
        /// 대체 정보 텍스트 String
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfoTextProperty = BindableProperty.Create(nameof(AdditionalInfoText),
            typeof(string),
            typeof(InputFieldStack),
            defaultValue: default(string),
            defaultValueCreator: bindable =>
            {
                // Pulls the current text from the preset view, so GetValue reflects text the view
                // already shows before any set.
                var inputFieldStack = (InputFieldStack)bindable;
                return inputFieldStack.privateAdditionalInfoText;
            },
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var inputFieldStack = (InputFieldStack)bindable;
                inputFieldStack.privateAdditionalInfoText = (string)newValue;
            });

        /// <summary>
        /// 대체 정보 속성 맵
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfoPropertyMapProperty = BindableProperty.Create(nameof(AdditionalInfoPropertyMap),
            typeof(Dictionary<string, object>),
            typeof(InputFieldStack),
            defaultValue: default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var inputFieldStack = (InputFieldStack)bindable;
                // There is no default creator here, and the public property has no getter, so the
                // map is only pushed into the view, never read back.
                inputFieldStack.privateAdditionalInfoPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// 대체 정보 표시 상태
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StateAdditionalInfoEnabledProperty = BindableProperty.Create(nameof(StateAdditionalInfoEnabled),
            typeof(bool),
            typeof(InputFieldStack),
            defaultValue: default(bool),
            defaultValueCreator: bindable =>
            {
                var inputFieldStack = (InputFieldStack)bindable;
                return inputFieldStack.privateStateAdditionalInfoEnabled;
            },
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var inputFieldStack = (InputFieldStack)bindable;
                inputFieldStack.privateStateAdditionalInfoEnabled = (bool)newValue;
            });

        public InputFieldStack(string presetName = "C_InputFieldS_01") : base(presetName)
        {
            Initialize();
        }

        /// <summary>
        /// 대체 정보로 표시 될 텍스트를 지정한다.
        /// </summary>
        public string AdditionalInfoText
        {
            get => (string)GetValue(AdditionalInfoTextProperty);
            set => SetValue(AdditionalInfoTextProperty, value);
        }

        /// <summary>
        /// 대체 정보 속성 맵을 설정한다.
        /// </summary>
        public Dictionary<string, object> AdditionalInfoPropertyMap
        {
            set => SetValue(AdditionalInfoPropertyMapProperty, value);
        }

        /// <summary>
        /// 대체 정보 표시 여부를 지정한다.
        /// </summary>
        public bool StateAdditionalInfoEnabled
        {
            get => (bool)GetValue(StateAdditionalInfoEnabledProperty);
            set => SetValue(StateAdditionalInfoEnabledProperty, value);
        }

        private string privateAdditionalInfoText
        {
            // Null when the preset has no AdditionalInfo element.
            get => inputFieldBasePreset.AdditionalInfo?.Text;
            set
            {
                if (this.inputFieldBasePreset.AdditionalInfo != null)
                {
                    this.inputFieldBasePreset.AdditionalInfo.Text = value;
                }
            }
        }

        private Dictionary<string, object> privateAdditionalInfoPropertyMap
        {
            set
            {
                // A null map is ignored rather than clearing anything.
                if (value == null)
                {
                    return;
                }

                if (this.inputFieldBasePreset.AdditionalInfo != null)
                {
                    // Keys are copied to a list first because entries are removed from the same
                    // dictionary inside the loop; iterating Keys directly would throw on the first
                    // removal.
                    foreach (var key in value.Keys.ToList())
                    {
                        if (!this.inputFieldBasePreset.AdditionalInfo.CanBeChanged(key))
                        {
                            // Drops keys the view refuses, which changes the caller's dictionary
                            // too; for a map with two keys where one is rejected, only the other
                            // reaches SetProperty.
                            value.Remove(key);
                        }
                    }
                    this.inputFieldBasePreset.AdditionalInfo.SetProperty(value);
                }
            }
        }

        private bool privateStateAdditionalInfoEnabled
        {
            // Reports false when there is no AdditionalInfo element, matching the guarded setter.
            get => this.inputFieldBasePreset.AdditionalInfo != null ? this.inputFieldBasePreset.AdditionalInfo.Visibility : false;
            set
            {
                if (value)
                {
                    this.inputFieldBasePreset.AdditionalInfo?.Show();
                }
                else
                {
                    this.inputFieldBasePreset.AdditionalInfo?.Hide();
                }

                // Runs even when AdditionalInfo is missing, so the layout is refreshed after every
                // visibility change.
                UpdateLayoutWithoutSize();
            }
        }

        private void Initialize()
        {
            FluxLogger.InfoP($"presetName = {presetName}");

            //핵심 핵심 핵심!
            this.inputFieldBasePreset.Label?.Hide();
            // Starting hidden keeps the info out of sight until StateAdditionalInfoEnabled is set
            // true.
            this.inputFieldBasePreset.AdditionalInfo?.Hide();
        }
    }
}
