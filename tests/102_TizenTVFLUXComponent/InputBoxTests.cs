/*
 * Checks an input box. Text set on its field is reported once through TextChanged. An arrow key
 * held on the focused field counts as a long press in the shared repeat-key manager until the key
 * is released.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    [Collection("NUI focus")] // these tests move the one window's focus, so they run one at a time
    public class InputBoxTests
    {
        [Fact]
        public void TextTypedInTheBoxIsReported()
        {
            var box = new InputBox(true);
            var texts = new List<string>();
            box.TextChanged += (s, text) => texts.Add(text);

            box.TextField.Text = "abc";

            Assert.Equal(new[] { "abc" }, texts);
        }

        [Fact]
        public void AnArrowHeldOnTheBoxIsALongPressUntilItsRelease()
        {
            var box = new InputBox(true);
            Window.Instance.GetDefaultLayer().Add(box);
            FocusManager.Instance.SetCurrentFocusView(box.TextField);

            Window.Instance.FeedKey(new Key("Down", Key.StateType.Down));
            Assert.False(RepeatKeyManager.Instance.LongPressed);
            // A second Down with no Up in between is a repeat, and that is what marks the long
            // press.
            Window.Instance.FeedKey(new Key("Down", Key.StateType.Down));
            Assert.True(RepeatKeyManager.Instance.LongPressed);
            Assert.Equal("Down", RepeatKeyManager.Instance.KeyPressedName);
            Window.Instance.FeedKey(new Key("Down", Key.StateType.Up));
            // The release clears the flag in the shared manager. Otherwise the long press would
            // carry over to the next key.
            Assert.False(RepeatKeyManager.Instance.LongPressed);

            box.Unparent();
        }
    }
}
