/*
 * Checks that PictureErrorCode.ThrowIfFailed returns quietly for PICTURE_ERROR_NONE and otherwise
 * throws InvalidOperationException. The message is the caller's text, " : ", the code's name and a
 * period.
 */
using System;
using Tizen.TV.Multimedia;
using Xunit;

namespace Tests.P110
{
    public class UnipictureTests
    {
        [Fact]
        public void NativeStatusOtherThanNoneIsRaisedWithItsName()
        {
            PictureErrorCode.PICTURE_ERROR_NONE.ThrowIfFailed("decode");

            var failed = Assert.Throws<InvalidOperationException>(() => PictureErrorCode.PICTURE_ERROR_PARSE.ThrowIfFailed("parse error"));
            Assert.Equal("parse error : PICTURE_ERROR_PARSE.", failed.Message);
        }
    }
}
