// Stand-in for NUI's multi-line text input (Tizen.NUI.BaseComponents.TextEditor): keeps its text and
// settings (read back); setting Text raises TextChanged. Its input method context is its own.
using System;

namespace Tizen.NUI.BaseComponents
{
    public class TextEditor : View
    {
        public class TextChangedEventArgs : EventArgs
        {
            public TextEditor TextEditor { get; set; }
        }

        private readonly InputMethodContext _inputMethodContext = new InputMethodContext();
        private string _text = "";

        public TextEditor()
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs { TextEditor = this });
            }
        }

        public Vector4 TextColor { get; set; } = new Vector4(0, 0, 0, 1);

        public string TranslatablePlaceholderText { get; set; }

        public string PlaceholderText { get; set; } = "";

        /// <summary>
        /// The placeholder's settings (text, colour, point size, ...) as a property map.
        /// </summary>
        public PropertyMap Placeholder { get; set; } = new PropertyMap();

        public int MaxLength { get; set; } = int.MaxValue;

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
        /// The characters the editor accepts and rejects (SetInputFilter).
        /// </summary>
        public Text.InputFilter InputFilter { get; private set; }

        public void SetInputFilter(Text.InputFilter inputFilter) => InputFilter = inputFilter;

        public Color PlaceholderTextColor { get; set; }

        public string FontFamily { get; set; } = "";

        public float PointSize { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Begin;

        public bool EnableCursorBlink { get; set; } = true;

        public int CursorWidth { get; set; } = 1;

        public Color PrimaryCursorColor { get; set; }

        public Color SecondaryCursorColor { get; set; }

        public bool MatchSystemLanguageDirection { get; set; }

        public InputMethodContext GetInputMethodContext() => _inputMethodContext;
    }
}
