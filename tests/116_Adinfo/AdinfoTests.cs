/*
 * Checks that GetUuid replaces a stored UUID of the wrong length with a new one, writes the new
 * value followed by a newline, and returns the same value on the next call. The file path is the
 * one chosen with or without a running application.
 */
using System;
using System.IO;
using Xunit;
using AdinfoApi = Tizen.TV.Service.Adinfo.Adinfo;

namespace Tests.P116
{
    public class AdinfoTests
    {
        [Fact]
        public void GetUuidKeepsOneIdAndRenewsAFileOfTheWrongLength()
        {
            // With no application running, the UUID is kept in the relative path the code names.
            var app = Tizen.Applications.Application.Current;
            string uuidFile = app == null ? "tmp/dummy.uuid" : app.ApplicationInfo.SharedTrustedPath + "uuid";
            // Creates the folder first so that the write below cannot fail on a missing directory.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(uuidFile)));
            // Five characters and a newline is not the length of a UUID.
            File.WriteAllText(uuidFile, "short\n");

            string first = AdinfoApi.GetUuid();
            // The "D" format is 36 characters: hex digits in groups separated by hyphens.
            Assert.True(Guid.TryParseExact(first, "D", out _));
            Assert.Equal(first + "\n", File.ReadAllText(uuidFile));
            Assert.Equal(first, AdinfoApi.GetUuid());
        }
    }
}
