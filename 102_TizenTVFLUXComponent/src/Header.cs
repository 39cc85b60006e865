/*
 * Builds a TV header whose parts (main text, sub text, icon, an additional area, a function area,
 * and main and sub header layouts) come from the HeaderPreset behind the base component's preset.
 * Each public property is only a front for a BindableProperty. That property's change callback
 * hands the new value to a private setter, which writes it into the matching preset part or into a
 * layout found by element name. Initialize must run in every constructor before any property is
 * set, because every private setter uses headerPreset directly. UpdateLayout is where the two
 * header backgrounds are widened or narrowed, according to the stored ExpandBgWidthToUIArea flag.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Window = Tizen.NUI.Window;
using Tizen.Applications;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Header consists of Main Area and Sub Area.
    /// </summary>
    public class Header : Component
    {
        /// <summary>
        /// Typed view of the base preset, assigned in Initialize and cleared in Dispose; every
        /// private setter below reaches the header parts through it.
        /// </summary>
        private HeaderPreset headerPreset;
        /// <summary>
        /// Backing value for ExpandBgWidthToUIArea, starting at true. The bindable's
        /// defaultValueCreator returns it, so reading the public property before any set yields
        /// true rather than the bindable default of false.
        /// </summary>
        private bool privateExpandBgWidthToUIArea { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Header"/> class.
        /// </summary>
        public Header() : base("C_Header_01")
        {
            // Initialize casts the base preset to HeaderPreset and throws if the preset resolved
            // from "C_Header_01" is not one. A call written as new Header() binds to this
            // constructor rather than to the optional-parameter overload, because C# prefers the
            // candidate that needs no default arguments.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Header"/> class.
        /// </summary>
        /// <param name="preset">Preset name. Default is "C_Header_01".</param>
        public Header(string preset = "C_Header_01") : base(preset)
        {
            // Same check as the parameterless constructor: a preset name that does not resolve to
            // a HeaderPreset makes Initialize throw, so no Header is ever built around another
            // preset type.
            Initialize();
        }

        /// <summary>
        /// Gets or sets the text display in the Header.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public string Text
        {
            // Because TextProperty has a defaultValueCreator, a read before any set returns the
            // text the preset's main text part already shows, or null if there is no main text
            // part.
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        /// <summary>
        /// Gets or sets the subtext display in the Header.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public string SubText
        {
            // Like Text, an unset SubText reads back the preset sub text part's current text
            // through the defaultValueCreator.
            get => (string)GetValue(SubTextProperty);
            set => SetValue(SubTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the IconUrl Property for Header.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public string MainIcon
        {
            // An unset MainIcon reads back the icon's current ResourceUrl. Setting it also shows
            // or hides the icon, so assigning null or an empty string hides it.
            get => (string)GetValue(MainIconProperty);
            set => SetValue(MainIconProperty, value);
        }

        /// <summary>
        /// Gets or sets the flag to expand background image width of headers.
        /// If false, background image is resized as same width as Header Component.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        /// <code>
        /// // Create an Header component with C_Header_02
        /// Header c = new Header("C_Header_02");
        /// // Set background image size to same width as Header Component
        /// c.ExpandBgWidthToUIArea = false;
        /// </code>
        public bool ExpandBgWidthToUIArea
        {
            // The stored value only changes the background widths when UpdateLayout next runs.
            // Setting it does not resize anything at once.
            get => (bool)GetValue(ExpandBgWidthToUIAreaProperty);
            set => SetValue(ExpandBgWidthToUIAreaProperty, value);
        }

        /// <summary>
        /// Gets the ComponentArea of the header component.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public new FluxView ComponentArea => headerPreset.AdditionalArea;
        /// <summary>
        /// Gets the FunctionArea of the header component.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public FluxView FunctionArea => headerPreset.FunctionArea;

        /// <summary>
        /// Gets or sets the ComponentArea Content.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public List<ComponentBase> AdditionalAreaContent
        {
            // Set-only: the list is appended element by element into the additional area. Earlier
            // content is not removed, so setting two different lists leaves both sets of children
            // in place.
            set => SetValue(AdditionalAreaContentProperty, value);
        }

        /// <summary>
        /// Gets or sets the UnitSize given to the ComponentArea.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public UnitSize AdditionalAreaUnitSize
        {
            // Set-only; the value is assigned straight to the additional area's UnitSize, or
            // dropped if the preset has no additional area.
            set => SetValue(AdditionalAreaUnitSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the FunctionArea Content.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public List<ComponentBase> FunctionAreaContent
        {
            // Set-only and additive like AdditionalAreaContent, but it targets the function area.
            set => SetValue(FunctionAreaContentProperty, value);
        }

        /// <summary>
        /// Gets or sets the UnitSize given to the FunctionArea.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public UnitSize FunctionAreaUnitSize
        {
            // Set-only; assigned to the function area's UnitSize when that area exists.
            set => SetValue(FunctionAreaUnitSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the subHeaderContent.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public ComponentBase SubHeaderContent
        {
            // Set-only; the component is added to the layout named "SubHeader" each time a new
            // value is set, without removing whatever was added before.
            set => SetValue(SubHeaderContentProperty, value);
        }

        /// <summary>
        /// Gets or sets the alignment of MainHeader.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public Aligns MainHeaderAlignment
        {
            // Set-only; written to the LayoutParam.Align of the layout named "MainHeader", if that
            // element exists and is a Layout.
            set => SetValue(MainHeaderAlignmentProperty, value);
        }

        /// <summary>
        /// Gets or sets the alignment of SubHeader.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public Aligns SubHeaderAlignment
        {
            // Set-only; written to the LayoutParam.Align of the "SubHeader" layout under the same
            // lookup rule.
            set => SetValue(SubHeaderAlignmentProperty, value);
        }

        /// <summary>
        /// Gets or sets the gap between items in additional area.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public int AdditionalAreaItemGap
        {
            // Set-only; becomes the additional area's LayoutParam.ItemGap.
            set => SetValue(AdditionalAreaItemGapProperty, value);
        }

        /// <summary>
        /// Gets or sets the gap between items in function area.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public int FunctionAreaItemGap
        {
            // Set-only; becomes the function area's LayoutParam.ItemGap.
            set => SetValue(FunctionAreaItemGapProperty, value);
        }

        /// <summary>
        /// Gets or sets the dictionary to change main icon properties.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public Dictionary<string, object> MainIconPropertyMap
        {
            // Set-only; keys the icon reports as unchangeable are removed from the caller's
            // dictionary itself before the rest is applied.
            set => SetValue(MainIconPropertyMapProperty, value);
        }

        /// <summary>
        /// Gets or sets the dictionary to change main text properties.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public Dictionary<string, object> MainTextPropertyMap
        {
            // Set-only; filtered against the main text part's changeable keys in the same way as
            // MainIconPropertyMap, removing keys from the passed dictionary.
            set => SetValue(MainTextPropertyMapProperty, value);
        }

        /// <summary>
        /// Gets or sets the dictionary to change sub text properties.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public Dictionary<string, object> SubTextPropertyMap
        {
            // Set-only; filtered against the sub text part's changeable keys before it is applied.
            set => SetValue(SubTextPropertyMapProperty, value);
        }

        /// <summary>
        /// Reads and writes go straight to the preset's main text part; with no such part, the
        /// getter returns null and the setter does nothing.
        /// </summary>
        private string privateText
        {
            get => headerPreset.MainText?.Text;
            set
            {
                if (headerPreset.MainText != null)
                    headerPreset.MainText.Text = value;
            }
        }
        /// <summary>
        /// Mirrors privateText for the sub text part, with the same null handling.
        /// </summary>
        private string privateSubText
        {
            get => headerPreset.SubText?.Text;
            set
            {
                if (headerPreset.SubText != null)
                    headerPreset.SubText.Text = value;
            }
        }

        /// <summary>
        /// Exposes the icon's ResourceUrl and ties the icon's visibility to whether that URL is
        /// empty.
        /// </summary>
        private string privateMainIcon
        {
            get => headerPreset.Icon?.ResourceUrl;
            set
            {
                if (headerPreset.Icon != null)
                {
                    // The URL is assigned before the visibility check, so an empty value still
                    // overwrites the previous resource. For example, "" stores "" and calls
                    // Hide(), while any non-empty path stores it and calls Show().
                    headerPreset.Icon.ResourceUrl = value;
                    if (string.IsNullOrEmpty(value))
                    {
                        headerPreset.Icon.Hide();
                    }
                    else
                    {
                        headerPreset.Icon.Show();
                    }
                }
            }
        }

        /// <summary>
        /// A null list is ignored. Otherwise each element is added in list order, and a preset with
        /// no additional area drops the whole list without error.
        /// </summary>
        private List<ComponentBase> privateAdditionalAreaContent
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (headerPreset.AdditionalArea != null)
                {
                    foreach (var element in value)
                    {
                        headerPreset.AdditionalArea.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Applied only when the additional area exists; there is no other validation of the value
        /// here.
        /// </summary>
        private UnitSize privateAdditionalAreaUnitSize
        {
            set
            {
                if (headerPreset.AdditionalArea != null)
                {
                    headerPreset.AdditionalArea.UnitSize = value;
                }
            }
        }

        /// <summary>
        /// Same append-only rule as privateAdditionalAreaContent, applied to the function area.
        /// </summary>
        private List<ComponentBase> privateFunctionAreaContent
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (headerPreset.FunctionArea != null)
                {
                    foreach (var element in value)
                    {
                        headerPreset.FunctionArea.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Applied only when the function area exists.
        /// </summary>
        private UnitSize privateFunctionAreaUnitSize
        {
            set
            {
                if (headerPreset.FunctionArea != null)
                {
                    headerPreset.FunctionArea.UnitSize = value;
                }
            }
        }

        private ComponentBase privateSubHeaderContent
        {
            set
            {
                // The sub header is looked up by element name on every set; a missing element, or
                // one that is not a Layout, makes the set a no-op.
                Layout SubHeader = GetElement("SubHeader") as Layout;
                if (SubHeader != null)
                {
                    SubHeader.Add(value);
                }
            }
        }

        private Aligns privateMainHeaderAlignment
        {
            set
            {
                // The lookup uses the name "MainHeader"; if that element is absent or not a
                // Layout, the alignment is not applied.
                Layout MainHeader = GetElement("MainHeader") as Layout;
                if (MainHeader != null)
                {
                    MainHeader.LayoutParam.Align = value;
                }
            }
        }

        private Aligns privateSubHeaderAlignment
        {
            set
            {
                // Shares the "SubHeader" lookup with privateSubHeaderContent, so both depend on
                // the preset defining that element as a Layout.
                Layout SubHeader = GetElement("SubHeader") as Layout;
                if (SubHeader != null)
                {
                    SubHeader.LayoutParam.Align = value;
                }
            }
        }

        private int privateAdditionalAreaItemGap
        {
            set
            {
                // The gap is written into the area's LayoutParam, and how it spaces the children
                // is left to that layout.
                if (headerPreset.AdditionalArea != null)
                {
                    headerPreset.AdditionalArea.LayoutParam.ItemGap = value;
                }
            }
        }

        private int privateFunctionAreaItemGap
        {
            set
            {
                // Function area counterpart of privateAdditionalAreaItemGap.
                if (headerPreset.FunctionArea != null)
                {
                    headerPreset.FunctionArea.LayoutParam.ItemGap = value;
                }
            }
        }

        private Dictionary<string, object> privateMainIconPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (headerPreset.Icon != null)
                {
                    // The loop runs over a ToList snapshot because it removes from the same
                    // dictionary, and removing entries while enumerating a Dictionary directly
                    // throws InvalidOperationException. For example, with { "a": 1, "b": 2 } and
                    // only "a" changeable, "b" is removed from the caller's dictionary and
                    // SetProperty receives { "a": 1 }.
                    foreach (var item in value.ToList())
                    {
                        if (!headerPreset.Icon.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    // Only keys that passed CanBeChanged reach SetProperty, so a map in which
                    // every key is rejected passes an empty dictionary.
                    headerPreset.Icon.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateMainTextPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (headerPreset.MainText != null)
                {
                    // Snapshot iteration for the same reason as the icon map: entries are removed
                    // from value while looping.
                    foreach (var item in value.ToList())
                    {
                        if (!headerPreset.MainText.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    // Receives the filtered dictionary, the same instance the caller passed in.
                    headerPreset.MainText.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateSubTextPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (headerPreset.SubText != null)
                {
                    // Same snapshot-and-remove filtering, checked against the sub text part.
                    foreach (var item in value.ToList())
                    {
                        if (!headerPreset.SubText.CanBeChanged(item.Key))
                        {
                            value.Remove(item.Key);
                        }
                    }
                    // Applies only the surviving keys to the sub text part.
                    headerPreset.SubText.SetProperty(value);
                }
            }
        }
        #region BindableProperty
        /// <summary>
        /// The change callback pushes the new text into the preset, and the defaultValueCreator
        /// reads the preset's current text back, so the bindable and the visible text stay in step.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Header), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateText = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Header header = (Header)bindable;
            return header.privateText;
        });

        /// <summary>
        /// Same push and read-back pairing as TextProperty, for the sub text part.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubTextProperty = BindableProperty.Create(nameof(SubText), typeof(string), typeof(Header), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateSubText = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Header header = (Header)bindable;
            return header.privateSubText;
        });

        /// <summary>
        /// The change callback also toggles icon visibility through privateMainIcon; the default
        /// comes from the icon's current ResourceUrl.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainIconProperty = BindableProperty.Create(nameof(MainIcon), typeof(string), typeof(Header), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateMainIcon = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Header header = (Header)bindable;
            return header.privateMainIcon;
        });

        /// <summary>
        /// No defaultValueCreator is given because the public property has no getter; the callback
        /// only forwards new lists for appending.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalAreaContentProperty = BindableProperty.Create(nameof(AdditionalAreaContent), typeof(List<ComponentBase>), typeof(Header), default(List<ComponentBase>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateAdditionalAreaContent = (List<ComponentBase>)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the new UnitSize to the additional area, with no read-back of the area's
        /// current size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalAreaUnitSizeProperty = BindableProperty.Create(nameof(AdditionalAreaUnitSize), typeof(UnitSize), typeof(Header), default(UnitSize), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateAdditionalAreaUnitSize = (UnitSize)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards new lists to the function area for appending.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FunctionAreaContentProperty = BindableProperty.Create(nameof(FunctionAreaContent), typeof(List<ComponentBase>), typeof(Header), default(List<ComponentBase>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateFunctionAreaContent = (List<ComponentBase>)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the new UnitSize to the function area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FunctionAreaUnitSizeProperty = BindableProperty.Create(nameof(FunctionAreaUnitSize), typeof(UnitSize), typeof(Header), default(UnitSize), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateFunctionAreaUnitSize = (UnitSize)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Each new component reaches privateSubHeaderContent, which adds it to the "SubHeader"
        /// layout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubHeaderContentProperty = BindableProperty.Create(nameof(SubHeaderContent), typeof(ComponentBase), typeof(Header), default(ComponentBase), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateSubHeaderContent = (ComponentBase)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the alignment to the "MainHeader" layout's LayoutParam.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainHeaderAlignmentProperty = BindableProperty.Create(nameof(MainHeaderAlignment), typeof(Aligns), typeof(Header), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateMainHeaderAlignment = (Aligns)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the alignment to the "SubHeader" layout's LayoutParam.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubHeaderAlignmentProperty = BindableProperty.Create(nameof(SubHeaderAlignment), typeof(Aligns), typeof(Header), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateSubHeaderAlignment = (Aligns)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the gap to the additional area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalAreaItemGapProperty = BindableProperty.Create(nameof(AdditionalAreaItemGap), typeof(int), typeof(Header), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateAdditionalAreaItemGap = (int)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the gap to the function area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FunctionAreaItemGapProperty = BindableProperty.Create(nameof(FunctionAreaItemGap), typeof(int), typeof(Header), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateFunctionAreaItemGap = (int)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the caller's dictionary unchanged; the filtering that mutates it happens in
        /// privateMainIconPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainIconPropertyMapProperty = BindableProperty.Create(nameof(MainIconPropertyMap), typeof(Dictionary<string, object>), typeof(Header), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateMainIconPropertyMap = (Dictionary<string, object>)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the dictionary to the main text filter and apply step.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextPropertyMapProperty = BindableProperty.Create(nameof(MainTextPropertyMap), typeof(Dictionary<string, object>), typeof(Header), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateMainTextPropertyMap = (Dictionary<string, object>)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// Forwards the dictionary to the sub text filter and apply step.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubTextPropertyMapProperty = BindableProperty.Create(nameof(SubTextPropertyMap), typeof(Dictionary<string, object>), typeof(Header), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateSubTextPropertyMap = (Dictionary<string, object>)newValue;
        }, defaultValueCreator: null);

        /// <summary>
        /// The callback only records the flag in the backing property; the resizing it controls
        /// happens in UpdateLayout. The defaultValueCreator makes the initial value true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ExpandBgWidthToUIAreaProperty = BindableProperty.Create(nameof(ExpandBgWidthToUIArea), typeof(bool), typeof(Header), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            Header header = (Header)bindable;
            header.privateExpandBgWidthToUIArea = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Header header = (Header)bindable;
            return header.privateExpandBgWidthToUIArea;
        });

        #endregion BindableProperty

        /// <summary>
        /// Called when Header is disposed.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        /// <since_tizen> Not supported yet.</since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // The base class's disposed flag stops a second Dispose from running base disposal
            // again.
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
            // The preset reference is dropped only after base disposal has run.
            headerPreset = null;
        }
        /// <summary>
        /// Update the layout when there are pending layout changes due to properties that were changed.
        /// </summary>
        /// <since_tizen> Not supported yet.</since_tizen>
        public override void UpdateLayout()
        {
            // Base layout runs first, then the background widths are set. For example, if the UI
            // area is 12 units wide and the header is 8, both backgrounds become 12 when
            // ExpandBgWidthToUIArea is true and 8 when it is false.
            base.UpdateLayout();
            if (ExpandBgWidthToUIArea)
            {
                if (headerPreset.MainHeaderBg != null)
                    headerPreset.MainHeaderBg.UnitSizeWidth = PolicyManager.Instance.UIAreaUnitSize.Width;
                if (headerPreset.SubHeaderBg != null)
                    headerPreset.SubHeaderBg.UnitSizeWidth = PolicyManager.Instance.UIAreaUnitSize.Width;
            }
            else
            {
                if (headerPreset.MainHeaderBg != null)
                    headerPreset.MainHeaderBg.UnitSizeWidth = UnitSizeWidth;
                if (headerPreset.SubHeaderBg != null)
                    headerPreset.SubHeaderBg.UnitSizeWidth = UnitSizeWidth;
            }
        }
        /// <summary>
        /// Called when accessibility High Contrast is changed.
        /// </summary>
        /// <param name="sender">The object that emit the event.</param>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        /// <since_tizen> Not supported yet.</since_tizen>
        protected override void OnHighContrastChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs from both constructors. It is the only place headerPreset is assigned, so it must
        /// finish before any bindable setter fires.
        /// </summary>
        private void Initialize()
        {
            // A failed as-cast leaves headerPreset null, which is then turned into an exception
            // rather than left for the setters to reach.
            headerPreset = preset as HeaderPreset;
            if (headerPreset == null)
            {
                throw new System.ArgumentNullException($"preset was wrong : {preset}");
            }
            // The header always fills its parent's width; in UpdateLayout, this width is the
            // UnitSizeWidth the backgrounds copy when expansion is off.
            LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
        }
    }
}
