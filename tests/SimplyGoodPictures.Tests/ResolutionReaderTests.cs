/*
 * Feeds tag sets to ResolutionReader through a TagMetadata that replays them into the listener,
 * and checks the dots per inch it reports, including the 96 default.
 */
using System;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    public class ResolutionReaderTests
    {
        /// <summary>
        /// ResolutionUnit 2 means inches and 3 means centimetres, as in EXIF. 720/10 gives 72, and
        /// a 0/0 Y takes X's 72. When both are 0/0 the reader falls back to 96. 100 per centimetre
        /// times 2.54 gives 254.
        /// </summary>
        [Theory]
        [InlineData(300u, 1u, 150u, 1u, (ushort)2, 300.0, 150.0)]
        [InlineData(720u, 10u, 0u, 0u, (ushort)2, 72.0, 72.0)]
        [InlineData(0u, 0u, 0u, 0u, (ushort)2, 96.0, 96.0)]
        [InlineData(100u, 1u, 100u, 1u, (ushort)3, 254.0, 254.0)]
        public void Resolution_ComesFromTheResolutionTags(uint xNumerator, uint xDenominator, uint yNumerator, uint yDenominator, ushort unit, double dpiX, double dpiY)
        {
            var metadata = new TagMetadata(listener =>
            {
                listener.OnStringTag("Model", "Camera");
                listener.OnURationalTag("XResolution", new URational { Numerator = xNumerator, Denominator = xDenominator });
                listener.OnURationalTag("YResolution", new URational { Numerator = yNumerator, Denominator = yDenominator });
                listener.OnUShortTag("ResolutionUnit", unit);
            });

            var resolution = new ResolutionReader(metadata).Resolution;

            Assert.Equal(dpiX, resolution.DpiX, 6);
            Assert.Equal(dpiY, resolution.DpiY, 6);
        }

        [Fact]
        public void Resolution_IsTheWpfDefaultWithoutMetadata()
        {
            // A null metadata object is accepted and gives the 96 DPI default.
            var resolution = new ResolutionReader(null).Resolution;

            Assert.Equal(96.0, resolution.DpiX);
            Assert.Equal(96.0, resolution.DpiY);
        }

        private class TagMetadata : IImageMetadata
        {
            private readonly Action<ITagListener> tags;

            public TagMetadata(Action<ITagListener> tags) => this.tags = tags;

            public void GetAllData(ITagListener Listener) => tags(Listener);
        }
    }
}
