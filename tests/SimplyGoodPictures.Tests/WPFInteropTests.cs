/*
 * Checks how WPFInterop maps file paths and extensions to ImageFileFormat values and which raw
 * files it routes to another loader. It also checks how a compression ratio is written into an
 * IParamsContainer, which RecordingParams records.
 */
using System;
using System.Collections.Generic;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    public class WPFInteropTests
    {
        /// <summary>
        /// Only the text after the last dot of the file name counts, in any case. No dot, a
        /// trailing dot or a dot in a folder name all give Unknown.
        /// </summary>
        [Theory]
        [InlineData(@"C:\Photos\holiday.JPG", ImageFileFormat.Jpeg)]
        [InlineData("/photos/shot.NEF", ImageFileFormat.Raw)]
        [InlineData("/photos/notes.txt", ImageFileFormat.Unknown)]
        [InlineData("/photos/noextension", ImageFileFormat.Unknown)]
        [InlineData("/photos/trailingdot.", ImageFileFormat.Unknown)]
        [InlineData("/photos.v2/noextension", ImageFileFormat.Unknown)]
        public void GetFormatFromPath_ReadsTheExtensionCaseInsensitively(string path, ImageFileFormat expected)
        {
            Assert.Equal(expected, WPFInterop.GetFormatFromPath(path));
        }

        [Theory]
        [InlineData(ImageFileFormat.Bmp)]
        [InlineData(ImageFileFormat.Jpeg)]
        [InlineData(ImageFileFormat.Png)]
        [InlineData(ImageFileFormat.Gif)]
        [InlineData(ImageFileFormat.Tiff)]
        [InlineData(ImageFileFormat.Jpeg_xr)]
        public void GetExtension_GivesASaveExtensionThatLoadsBackAsTheSameFormat(ImageFileFormat format)
        {
            // The save extension must be among the format's load extensions and must map back to
            // the same format.
            var extension = WPFInterop.GetExtension(format);

            Assert.Contains(extension, WPFInterop.GetAllFormatExtensions(format));
            Assert.Equal(format, WPFInterop.GetFormatFromPath("/out/picture" + extension));
        }

        [Fact]
        public void GetExtension_IsEmptyForAFormatThatIsNotSaved()
        {
            Assert.Equal("", WPFInterop.GetExtension(ImageFileFormat.Raw));
        }

        [Fact]
        public void GetAllFormatExtensions_RefusesUnknown()
        {
            // Unknown has no extension list and throws instead of returning an empty one.
            Assert.Throws<InvalidOperationException>(() => WPFInterop.GetAllFormatExtensions(ImageFileFormat.Unknown));
        }

        /// <summary>
        /// NEF qualifies but CR2 does not, and a bare name without a dot never does.
        /// </summary>
        [Theory]
        [InlineData("/photos/shot.NEF", true)]
        [InlineData("/photos/shot.cr2", false)]
        [InlineData("/photos/nef", false)]
        public void SuggestAlternateLoader_OnlyForTheRawFormatsItNames(string path, bool expected)
        {
            Assert.Equal(expected, WPFInterop.SuggestAlternateLoader(path));
        }

        /// <summary>
        /// The value is cut to three digits, not rounded, so 0.7569 gives 0.756. 0.05 keeps its
        /// trailing zeros as 0.050, and 0.999, the top value, is written as an empty string.
        /// </summary>
        [Theory]
        [InlineData(0.7569f, "0.756")]
        [InlineData(0.05f, "0.050")]
        [InlineData(0.999f, "")]
        public void EncodeCompressionQuality_TruncatesToThreeDigitsAndLeavesTheTopEmpty(float ratio, string expected)
        {
            var parameters = new RecordingParams();

            WPFInterop.EncodeCompressionQuality(parameters, ratio);

            Assert.Equal(expected, parameters.Values["CompressionQuality"]);
        }

        private class RecordingParams : IParamsContainer
        {
            /// <summary>
            /// SetValue overwrites, so Values holds the last value for each name. GetReference
            /// returns null.
            /// </summary>
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            public void SetValue(string Name, string Value) => Values[Name] = Value;

            public object GetReference(string Name) => null;
        }
    }
}
