/*
 * Sets a MediaItem's MetaData to a TagMetadata that replays a fixed list of tags into the
 * listener, then reads the facts the item derives from them. The item points at a temporary
 * 1234-byte file, so the size comes from the file and not from any tag. A new file and item are
 * made for each test, and Dispose deletes the file afterwards.
 */
using System;
using System.IO;
using LORRONIX.ImageProcessor2.Interop;
using SimplyGoodPictures.DataTypes;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// The photo facts an image item derives from the engine's metadata tags when its metadata is
    /// set, as the loader sets it.
    /// </summary>
    public class MediaItemTests : IDisposable
    {
        readonly string path = Path.GetTempFileName();
        readonly MediaItem item = new MediaItem();

        public MediaItemTests()
        {
            // GetTempFileName has already created an empty file; filling it gives MetaSize a known
            // value.
            File.WriteAllBytes(path, new byte[1234]);
            item.File = new Uri(path);
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void Metadata_GivesSizeResolutionCaptureDateAndCamera()
        {
            item.MetaData = new TagMetadata(listener =>
            {
                listener.OnDateTimeTag("DateTimeOriginal", new DateTime(2019, 7, 14, 10, 30, 0));
                listener.OnStringTag("Model", "Camera X");
                listener.OnUShortTag("PixelXDimension", 4000);
                // The width arrives as a ushort tag and the height as a uint tag, and both feed
                // the 4000x3000 string.
                listener.OnUIntTag("PixelYDimension", 3000);
            });

            Assert.Equal(1234L, item.MetaSize);
            Assert.Equal("4000x3000", item.MetaResolutionString);
            Assert.Equal(new DateTime(2019, 7, 14, 10, 30, 0), item.MetaCaptured);
            Assert.Contains("2019", item.MetaCapturedString);
            Assert.Equal("Camera X", item.MetaCameraString);
        }

        [Fact]
        public void MissingTags_LeaveTheirFactsEmpty()
        {
            item.MetaData = new TagMetadata(listener =>
            {
                // Make alone yields no camera string, and a width without a height yields no
                // resolution.
                listener.OnStringTag("Make", "Maker");
                listener.OnUIntTag("PixelXDimension", 4000);
            });

            Assert.Null(item.MetaResolutionString);
            Assert.Null(item.MetaCapturedString);
            Assert.Null(item.MetaCameraString);
            Assert.Null(item.MetaGeoLatitude);
        }

        /// <summary>
        /// Degrees, minutes and seconds become decimal degrees; the reference, before or after
        /// its coordinate, makes south and west negative.
        /// </summary>
        [Fact]
        public void GpsPosition_IsSignedDecimalDegrees()
        {
            item.MetaData = new TagMetadata(listener =>
            {
                // The latitude reference comes before its coordinate and the longitude reference
                // after it, so both orders are covered.
                listener.OnStringTag("GPSLatitudeRef", "S");
                listener.OnURationalArrayTag("GPSLatitude", Dms(33, 52, 1200));
                listener.OnURationalArrayTag("GPSLongitude", Dms(151, 12, 3600));
                listener.OnStringTag("GPSLongitudeRef", "W");
            });

            // 33 + 52/60 + 12/3600 = 33.87 and 151 + 12/60 + 36/3600 = 151.21. Each is negated for
            // S and W and compared to six decimal places.
            Assert.Equal(-33.87, (double)item.MetaGeoLatitude, 6);
            Assert.Equal(-151.21, (double)item.MetaGeoLongitude, 6);
        }

        /// <summary>
        /// The seconds part has denominator 100, so 1200 means 12 seconds.
        /// </summary>
        static URational[] Dms(uint degrees, uint minutes, uint hundredthSeconds)
        {
            return new[]
            {
                new URational { Numerator = degrees, Denominator = 1 },
                new URational { Numerator = minutes, Denominator = 1 },
                new URational { Numerator = hundredthSeconds, Denominator = 100 }
            };
        }

        /// <summary>
        /// GetAllData simply invokes the stored action with the listener it is given, so each test
        /// lists exactly the tags the item sees.
        /// </summary>
        class TagMetadata : IImageMetadata
        {
            readonly Action<ITagListener> tags;

            public TagMetadata(Action<ITagListener> tags)
            {
                this.tags = tags;
            }

            public void GetAllData(ITagListener Listener)
            {
                tags(Listener);
            }
        }
    }
}
