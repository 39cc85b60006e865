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
