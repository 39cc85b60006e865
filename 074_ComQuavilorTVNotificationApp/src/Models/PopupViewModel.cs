/*
 * Holds a popup's title, message and ordered buttons, each button pairing its text with an
 * optional click action; the list is created on the first AddButton and dropped again by Clear.
 */
using System;
using System.Collections.Generic;

namespace Com.Quavilor.TV.NotificationApp.Models
{
    public class PopupViewModel
    {
        private string title;
        private string message;

        public List<Button> buttons;

        public string Title { get => title; set => title = value; }
        public string Message { get => message; set => message = value; }

        public void Clear()
        {
            Title = null;
            Message = null;
            buttons?.Clear();
            buttons = null;
        }

        /// <summary>
        /// 0 both before any AddButton and after Clear.
        /// </summary>
        public int ButtonCount { get => buttons == null ? 0 : buttons.Count; }

        public void AddButton(string buttonText, Action clickedAction = null)
        {
            if (this.buttons == null)
            {
                this.buttons = new List<Button>();
            }
            Button button = new Button(buttonText, clickedAction);
            this.buttons.Add(button);
        }

        public Button GetButton(int index)
        {
            if (buttons == null)
            {
                return null;
            } else if (index >= buttons.Count)
            {
                return null;
            }
            // An index past the end is checked above and returns null. A negative index such as -1
            // makes the list throw, which is caught here, so it also returns null.
            try
            {
                return this.buttons[index];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public class Button
        {
            public string Text { get; }

            public Action ClickAction { get; }

            public Button(string text, Action clickAction)
            {
                Text = text;
                ClickAction = clickAction;
            }
        }
    }
}
