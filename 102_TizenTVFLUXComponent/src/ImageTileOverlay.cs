/*
 * Wraps a preset text tile (MainInfo) in an image tile so that its main text, description and
 * image can be set as bindable properties. Each BindableProperty writes through a private property
 * into MainInfo and reads back from it, so the text tile holds the values and the overlay stores
 * no copy. The tile's width is pushed onto MainInfo before every base layout pass and again
 * whenever MainInfo becomes visible. The visibility handler is attached in the constructor and
 * detached on explicit disposal, both only when MainInfo exists.
 */
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ImageTileOverlay Class, it shows an image and text.
    /// </summary>
    public class ImageTileOverlay : ImageTileBase
    {
        /// <summary>
        /// Setting MainText pushes the value into MainInfo through privateMainText; the
        /// defaultValueCreator reads MainInfo's current text, so a value never set on the overlay
        /// still reports what the text tile shows.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextProperty = BindableProperty.Create(
            nameof(MainText), typeof(string), typeof(ImageTileOverlay), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var self = (ImageTileOverlay)bindable;
                self.privateMainText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var self = (ImageTileOverlay)bindable;
                return self.privateMainText;
            });

        /// <summary>
        /// Same write-through pattern as MainTextProperty, but through privateSubText1, which only
        /// reaches single-line and double-line text tiles.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1Property = BindableProperty.Create(
            nameof(SubText1), typeof(string), typeof(ImageTileOverlay), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var self = (ImageTileOverlay)bindable;
                self.privateSubText1 = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var self = (ImageTileOverlay)bindable;
                return self.privateSubText1;
            });

        /// <summary>
        /// Same write-through pattern; the URL is stored in MainInfo's MainImageResourceURL, not in
        /// a field of the overlay.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty SubImageResourceURLProperty = BindableProperty.Create(
            nameof(SubImageResourceURL), typeof(string), typeof(ImageTileOverlay), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var self = (ImageTileOverlay)bindable;
                self.privateSubImageResourceURL = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var self = (ImageTileOverlay)bindable;
                return self.privateSubImageResourceURL;
            });

        /// <summary>
        /// Construct ImageTileOverlay with the given preset.
        /// </summary>
        public ImageTileOverlay(string preset = "C_ImageTileOverlay_01") : base(preset)
        {
            // With no MainInfo in the preset no handler is attached, and Dispose checks the same
            // condition before detaching.
            if (imageTilePreset.MainInfo != null)
            {
                imageTilePreset.MainInfo.VisibilityChanged += OnMainInfoVisibilityChanged;
            }
        }
        /// <summary>
        /// Update the layout Manually.
        /// </summary>
        public override void UpdateLayout()
        {
            // A layout pass is skipped only when the direction is unchanged and the size is not
            // positive; for example, a width of 0 with an unchanged direction returns here, while
            // a direction change still lays out even at width 0.
            if (currentDirection == UIDirection && (SizeWidth <= 0 || SizeHeight <= 0))
            {
                return;
            }
            // MainInfo's width must be set before base.UpdateLayout so that the base pass lays out
            // the text tile at the tile's current width.
            this.UpdateTextTileWidth();
            base.UpdateLayout();
        }

        /// <summary>
        /// Method for dispose internally created object.
        /// </summary>
        /// <param name="type">DisposeTypes, Dispose or Finalizer</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            // The handler is detached only on explicit disposal; the finalizer path goes straight
            // to base.Dispose.
            if (type == DisposeTypes.Explicit)
            {
               if (imageTilePreset.MainInfo != null)
               {
                   imageTilePreset.MainInfo.VisibilityChanged -= OnMainInfoVisibilityChanged;
               }
            }
            base.Dispose(type);
        }

        /// <summary>
        /// Gets or sets the MainText which is used for main text of the view port info tiles
        /// </summary>
        public string MainText
        {
            get
            {
                return (string)GetValue(MainTextProperty);
            }
            set
            {
                SetValue(MainTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SubText1 which is used for Description of the view port info tiles
        /// </summary>
        public string SubText1
        {
            get
            {
                return (string)GetValue(SubText1Property);
            }
            set
            {
                SetValue(SubText1Property, value);
            }
        }

        /// <summary>
        /// Gets or sets the SubImageResourceURL which is used for image of the image box
        /// </summary>
        public string SubImageResourceURL
        {
            get
            {
                return (string)GetValue(SubImageResourceURLProperty);
            }
            set
            {
                SetValue(SubImageResourceURLProperty, value);
            }
        }
        private void UpdateTextTileWidth()
        {
            if (imageTilePreset.MainInfo != null)
            {
                // Only the width is matched; MainInfo's height is left as the preset set it.
                imageTilePreset.MainInfo.SizeWidth = SizeWidth;
            }
        }
        private void OnMainInfoVisibilityChanged(object sender, View.VisibilityChangedEventArgs e)
        {
            // Only a change to visible acts, and only when AdditionalArea exists; hiding MainInfo
            // changes nothing here.
            if (e.Visibility)
            {
                if (imageTilePreset.AdditionalArea != null)
                {
                    this.UpdateTextTileWidth();
                    // AdditionalArea is laid out again after MainInfo's width is updated, so it
                    // uses the new width.
                    imageTilePreset.AdditionalArea.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// With no MainInfo, writes are dropped and reads return null.
        /// </summary>
        private string privateMainText
        {
            get => imageTilePreset.MainInfo?.MainTextBase;
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainTextBase = value;
                }
            }
        }

        private string privateSubText1
        {
            get
            {
                // Only TextTileSingleLine and TextTileDoubleLine carry SubText1; any other
                // MainInfo type, or none, reads as null.
                if (imageTilePreset.MainInfo is TextTileSingleLine singleLine)
                {
                    return singleLine.SubText1;
                }
                else if (imageTilePreset.MainInfo is TextTileDoubleLine doubleLine)
                {
                    return doubleLine.SubText1;
                }
                return null;
            }
            // For any other MainInfo type, or none, the value is silently dropped.
            set
            {
                if (imageTilePreset.MainInfo is TextTileSingleLine singleLine)
                {
                    singleLine.SubText1 = value;
                    return;
                }
                else if (imageTilePreset.MainInfo is TextTileDoubleLine doubleLine)
                {
                    doubleLine.SubText1 = value;
                }
            }
        }

        /// <summary>
        /// Reads return null and writes are dropped when there is no MainInfo.
        /// </summary>
        private string privateSubImageResourceURL
        {
            get => imageTilePreset.MainInfo?.MainImageResourceURL;
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainImageResourceURL = value;
                }
            }
        }
    }
}
