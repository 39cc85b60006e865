// Stand-in for NUI's one-line text input (Tizen.NUI.BaseComponents.TextField): keeps its text and
// settings (read back); setting Text raises TextChanged, and text longer than MaxLength is cut to
// it and raises MaxLengthReached. Its input method context is its own.
using System;

namespace Tizen.NUI.BaseComponents
{
    public class TextField : View
    {
        public class TextChangedEventArgs : EventArgs
        {
            public TextField TextField { get; set; }
        }

        public class MaxLengthReachedEventArgs : EventArgs
        {
            public TextField TextField { get; set; }
        }

        private readonly InputMethodContext _inputMethodContext = new InputMethodContext();
        private string _text = "";

        public TextField()
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<MaxLengthReachedEventArgs> MaxLengthReached;

        public string Text
        {
            get => _text;
            set
            {
                string text = value ?? "";
                bool cut = MaxLength > 0 && text.Length > MaxLength;
                if (cut)
                {
                    text = text.Substring(0, MaxLength);
                }
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs { TextField = this });
                if (cut)
                {
                    MaxLengthReached?.Invoke(this, new MaxLengthReachedEventArgs { TextField = this });
                }
            }
        }

        public int MaxLength { get; set; } = 50;

        public string PlaceholderText { get; set; } = "";

        /// <summary>
        /// The placeholder's settings (text, colour, point size, ...) as a property map.
        /// </summary>
        public PropertyMap Placeholder { get; set; } = new PropertyMap();

        /// <summary>
        /// The cursor's place in the text, kept within it.
        /// </summary>
        public int PrimaryCursorPosition
        {
            get => System.Math.Min(_primaryCursorPosition, Text.Length);
            set => _primaryCursorPosition = System.Math.Clamp(value, 0, Text.Length);
        }

        private int _primaryCursorPosition;

        public bool EnableGrabHandle { get; set; } = true;

        /// <summary>
        /// The characters the field accepts and rejects (SetInputFilter).
        /// </summary>
        public Text.InputFilter InputFilter { get; private set; }

        public void SetInputFilter(Text.InputFilter inputFilter) => InputFilter = inputFilter;

        public string PlaceholderTextFocused { get; set; } = "";

        public string TranslatablePlaceholderText { get; set; }

        public Color PlaceholderTextColor { get; set; }

        public Color TextColor { get; set; } = new Color(0, 0, 0, 1);

        public string FontFamily { get; set; } = "";

        public float PointSize { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Begin;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Top;

        public bool Ellipsis { get; set; } = true;

        public bool EnableCursorBlink { get; set; } = true;

        public int CursorWidth { get; set; } = 1;

        public Color PrimaryCursorColor { get; set; }

        public Color SecondaryCursorColor { get; set; }

        public bool EnableSelection { get; set; }

        public bool MatchSystemLanguageDirection { get; set; }

        public PropertyMap InputMethodSettings { get; set; } = new PropertyMap();

        public PropertyMap HiddenInputSettings { get; set; } = new PropertyMap();

        public InputMethodContext GetInputMethodContext() => _inputMethodContext;
    }
}
