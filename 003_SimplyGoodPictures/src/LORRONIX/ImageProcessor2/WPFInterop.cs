/*
 * Bridges LORRONIX imaging COM objects and WPF. It maps pixel formats and file extensions in both
 * directions, sizes and truncates storage streams, and turns LORRONIX frames into
 * WriteableBitmaps. Bitmaps are built in two stages. First, CreateLockedBitmap allocates a
 * WriteableBitmap and locks it, on the dispatcher thread when CreateWBitmap or CreateThumbnail
 * call it. Then the calling thread copies frame pixels straight into the back buffer through
 * LockedWBitmap.BufferPtr and Stride, and UnlockForGui marks the whole area dirty and unlocks it.
 * Frames whose format WPF lacks are converted with ToWPFCompatibleHDX4Format before copying, and
 * oversized frames are shrunk to fit a caller-given byte budget.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LORRONIX.ImageProcessor2
{
    using Interop;

    /// <summary>
    /// Implements all the glue that allows LORRONIX to talk to WPF.
    /// </summary>
    public class WPFInterop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong GetStorageSize(IConstStorage ConstStorage)
        {
            // UseStream hands back a COM stream that is cast to the read interface; the finally
            // block releases it whether GetSize returns or throws.
            var sourceStream = (IInputStream)ConstStorage.UseStream();

            try
            {
                return sourceStream.GetSize();
            }
            finally
            {
                Marshal.ReleaseComObject(sourceStream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong GetStorageSize(IMutableStorage MutableStorage)
        {
            // Same as the read-only overload, but the mutable storage's stream is cast to the
            // read-write interface.
            var sourceStream = (IInputOutputStream)MutableStorage.UseStream();

            try
            {
                return sourceStream.GetSize();
            }
            finally
            {
                Marshal.ReleaseComObject(sourceStream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TruncateStorage(IMutableStorage MutableStorage)
        {
            var sourceStream = (IInputOutputStream)MutableStorage.UseStream();

            try
            {
                // A size of zero empties the storage; the stream is released afterwards even if
                // PutSize fails.
                sourceStream.PutSize(0);
            }
            finally
            {
                Marshal.ReleaseComObject(sourceStream);
            }
        }

        /// <summary>
        /// The maximum bitmap byte size used for previews: 128 MB in 64 bit processes, 16 MB otherwise.
        /// </summary>
        public static uint DefaultMaxBitmapSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Environment.Is64BitProcess ? 134217728u : 16777216u;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncodeCompressionQuality(IParamsContainer EncodingParams, float CompressionRatio)
        {
            string ratioLimited;

            // Ratios of 0.999 and above store an empty string instead of a value. Below that, the
            // ratio is written as "0." followed by its first three decimal digits, truncated: 0.75
            // gives 7, then 75 % 10 = 5, then 750 % 10 = 0, so "0.750".
            if (CompressionRatio < 0.999f)
            {
                ratioLimited = "0." + ((int)(CompressionRatio * 10f) % 10).ToString() +
                               ((int)(CompressionRatio * 100f) % 10).ToString() +
                               ((int)(CompressionRatio * 1000f) % 10).ToString();
            }
            else
            {
                ratioLimited = "";
            }

            EncodingParams.SetValue("CompressionQuality", ratioLimited);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PixelFormat ToHDX4Format(System.Windows.Media.PixelFormat format)
        {
            // Each WPF format maps to the LORRONIX format with the same channel layout; any format
            // not listed here throws.
            if (format == PixelFormats.Bgr24) { return PixelFormat.BGR24; }
            if (format == PixelFormats.Bgra32) { return PixelFormat.BGRA32; }
            if (format == PixelFormats.BlackWhite) { return PixelFormat.BW1; }
            if (format == PixelFormats.Gray8) { return PixelFormat.BW8; }
            if (format == PixelFormats.Gray16) { return PixelFormat.BW16; }
            if (format == PixelFormats.Rgb24) { return PixelFormat.RGB24; }
            if (format == PixelFormats.Rgb48) { return PixelFormat.RGB48; }
            if (format == PixelFormats.Rgba64) { return PixelFormat.RGBA64; }
            // Bgr32 has no own counterpart in this table and is mapped to BGRA32, so its fourth
            // byte is read as alpha.
            if (format == PixelFormats.Bgr32) { return PixelFormat.BGRA32; }

            throw new InvalidOperationException("The WPF pixel format is not currently supported.");
        }

        /// <summary>
        /// No System.Drawing dependency is required to convert between WPF formats and LORRONIX formats.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.PixelFormat? ToWPFFormat(PixelFormat lorronix_format)
        {
            // Returns null rather than throwing for unlisted formats, so callers can test HasValue
            // and convert first; BGR48, ARGB32 and the other reordered variants end up here.
            switch (lorronix_format)
            {
                case PixelFormat.BGR24: return PixelFormats.Bgr24;
                case PixelFormat.BGRA32: return PixelFormats.Bgra32;
                case PixelFormat.BW1: return PixelFormats.BlackWhite;
                case PixelFormat.BW8: return PixelFormats.Gray8;
                case PixelFormat.BW16: return PixelFormats.Gray16;
                case PixelFormat.RGB24: return PixelFormats.Rgb24;
                case PixelFormat.RGB48: return PixelFormats.Rgb48;
                case PixelFormat.RGBA64: return PixelFormats.Rgba64;
                default: return null;
            }
        }

        /// <summary>
        /// Returns the given format if WPF supports it, otherwise the nearest LORRONIX format that WPF supports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PixelFormat ToWPFCompatibleHDX4Format(PixelFormat lorronix_format)
        {
            // Formats WPF can already show pass through unchanged.
            if (ToWPFFormat(lorronix_format).HasValue)
            {
                return lorronix_format;
            }

            // Otherwise the format is mapped to one with the same depth and channels but an order
            // WPF supports, e.g. BGR48 becomes RGB48 and ARGB32 becomes BGRA32.
            switch (lorronix_format)
            {
                case PixelFormat.BGR48: return PixelFormat.RGB48;
                case PixelFormat.BGRA64: return PixelFormat.RGBA64;
                case PixelFormat.ARGB32: return PixelFormat.BGRA32;
                case PixelFormat.ARGB64: return PixelFormat.RGBA64;
                case PixelFormat.RGBA32: return PixelFormat.BGRA32;
            }

            // Any other format, having no WPF-compatible neighbour in this table, throws.
            throw new InvalidOperationException("The WPF pixel format is not currently supported.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LockedWBitmap CreateLockedBitmap(BitmapParameters e)
        {
            try
            {
                // The pixel buffer argument is null, so WPF allocates the back buffer itself.
                // CreateWBitmap and CreateThumbnail run this through Dispatcher.Invoke;
                // CopyContent calls it on its own thread.
                var result = new WriteableBitmap(e.Width, e.Height,
                                                 e.DpiX, e.DpiY,
                                                 e.Format, null);

                // The wrapper reads BackBuffer and BackBufferStride before Lock; Lock then keeps
                // the buffer reserved for writing until UnlockForGui.
                var TheLockedBitmap = new LockedWBitmap(result);
                result.Lock();

                return TheLockedBitmap;
            }
            catch (Exception)
            {
                // A failed allocation forces a garbage collection before the same exception is
                // rethrown, so memory held by unreachable objects can be reclaimed before any
                // later attempt.
                GC.Collect();
                throw;
            }
        }

        /// <summary>
        /// Packs the arguments of CreateLockedBitmap into one value so they can travel through
        /// Dispatcher.Invoke's object array. Frame is stored but CreateLockedBitmap does not read
        /// it.
        /// </summary>
        private struct BitmapParameters
        {
            public IImageFrame Frame;
            public int Width, Height;
            public double DpiX, DpiY;
            public System.Windows.Media.PixelFormat Format;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public BitmapParameters(IImageFrame frame, int width, int height, double dpiX, double dpiY, System.Windows.Media.PixelFormat format)
            {
                Frame = frame;
                Width = width;
                Height = height;
                DpiX = dpiX;
                DpiY = dpiY;
                Format = format;
            }
        }

        /// <summary>
        /// A WriteableBitmap that stays locked for writing until it is handed over to the GUI.
        /// </summary>
        public class LockedWBitmap
        {
            /// <summary>
            /// Address of the locked back buffer; writes through it only count while the bitmap
            /// stays locked, that is until UnlockForGui runs.
            /// </summary>
            public nint BufferPtr
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return bufferPtr; }
            }

            /// <summary>
            /// Bytes per row of the back buffer, which can exceed width times bytes per pixel;
            /// callers size their copies as Stride times height.
            /// </summary>
            public int Stride
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return stride; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public System.Windows.Media.Imaging.WriteableBitmap UnlockForGui()
            {
                // This will unlock the memory mapped GPU-accessible WriteableBitmap. 
                if (bitmap != null)
                {
                    // Marking the full bitmap dirty makes WPF pick up every pixel written through
                    // BufferPtr once it is unlocked.
                    bitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight));
                    bitmap.Unlock();
                }

                // The field is cleared, so a second call skips the unlock and returns null.
                var result = bitmap;
                bitmap = null;
                return result;
            }

            private System.Windows.Media.Imaging.WriteableBitmap bitmap;

            private nint bufferPtr;

            private int stride;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LockedWBitmap(System.Windows.Media.Imaging.WriteableBitmap _bitmap)
            {
                bitmap = _bitmap;
                bufferPtr = _bitmap.BackBuffer;
                stride = _bitmap.BackBufferStride;
            }
        }

        public delegate bool ApproveDelegate();

        /// <summary>
        /// The CompletionHandler identifies a function that lets the application know
        /// when an operation has completed.
        /// </summary>
        public delegate void CompletionHandler();

        /// <summary>
        /// Lets CreateLockedBitmap be passed to Dispatcher.Invoke, which runs it on the dispatcher
        /// thread and returns its result as object.
        /// </summary>
        private delegate LockedWBitmap CreateBitmapDelegate(BitmapParameters data);

        /// <summary>
        /// ProgressHandler is a function that lets the application know
        /// how far along an unsynchronized operation has progressed.
        /// </summary>
        public delegate void ProgressHandler(float ProgressPercent);

        public delegate bool WarningHandler(string Message, ResultCode WarningCode);

        /// <summary>
        /// Horizontal and vertical dots per inch of a frame; CreateThumbnail treats a zero on
        /// either axis as unknown.
        /// </summary>
        public struct Resolution
        {
            public double DpiX, DpiY;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Resolution(double dpiX, double dpiY)
            {
                DpiX = dpiX;
                DpiY = dpiY;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasAlphaChannel(PixelFormat Format)
        {
            // Lists the six LORRONIX formats with alpha; ReduceAlphaChannel returns frames of any
            // other format as they are.
            return Format == PixelFormat.ARGB32 ||
                   Format == PixelFormat.ARGB64 ||
                   Format == PixelFormat.BGRA32 ||
                   Format == PixelFormat.BGRA64 ||
                   Format == PixelFormat.RGBA32 ||
                   Format == PixelFormat.RGBA64;
        }

        /// <summary>
        /// Replaces the alpha channel of a frame by blending it onto the given background color.
        /// Frames without an alpha channel are returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IImageFrame ReduceAlphaChannel(IHDX4ImageProcessor2 ImageProcessor, IImageFrame TheFrame, System.Windows.Media.Color BackgroundColor)
        {
            uint frameWidth, frameHeight;
            PixelFormat pixelFormat;

            TheFrame.GetMetrics(out frameWidth, out frameHeight, out _, out pixelFormat);

            if (!HasAlphaChannel(pixelFormat))
            {
                return TheFrame;
            }

            // Builds a job with one ChannelFilter transform. Its attributes are set before the
            // transform's Commit, and the transform is committed before the job.
            var jobComposer = (IJobComposer)ImageProcessor.CreateJobComposer();
            var attributeComposer = jobComposer.AddTransform("ChannelFilter", null);

            attributeComposer.SetAttribute("Format", "BGR8");

            // The background is written as six hex digits in R, G, B order: R=255, G=128, B=0
            // gives "FF-80-00" from BitConverter, then "FF8000" once the dashes are removed.
            var backgroundHex = BitConverter.ToString(new byte[] { BackgroundColor.R, BackgroundColor.G, BackgroundColor.B }).Replace("-", "");
            attributeComposer.SetAttribute("BG", backgroundHex);
            attributeComposer.Commit();

            var job = (IFrameJob)jobComposer.Commit();
            // The result is a new BGR24 frame of the same size that ExecuteClone writes into, and
            // the silent handler answers every callback with true.
            var result = ImageProcessor.CreateImageFrame(frameWidth, frameHeight, PixelFormat.BGR24);
            job.ExecuteClone(TheFrame, null, result, null, new SilentCallbackHandler());

            return result;
        }

        /// <summary>
        /// Callback handler that accepts every progress report and warning without showing
        /// anything.
        /// </summary>
        private class SilentCallbackHandler : CallbackHandlerBase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SilentCallbackHandler() : base(1u, 1000u) { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool HandleProgress(float v) => true;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool HandleWarning(string warning, ResultCode code, IParamsContainer _) => true;
        }

        /// <summary>
        /// Creates a locked WriteableBitmap on the dispatcher thread and copies the frame into it.
        /// Frames larger than MaxByteSize are scaled down proportionally first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LockedWBitmap CreateWBitmap(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IImageFrame ImageFrame, Resolution FrameResolution, ulong MaxByteSize)
        {
            uint frameWidth, frameHeight, bitsPerPixel;
            PixelFormat pixelFormat;
            double dpiX, dpiY;
            IImageFrame sourceImage;

            ulong originalSize;
            System.Windows.Media.PixelFormat? wpfFormat;

            LockedWBitmap result;

            ImageFrame.GetMetrics(out frameWidth, out frameHeight, out bitsPerPixel, out pixelFormat);

            dpiX = FrameResolution.DpiX;
            dpiY = FrameResolution.DpiY;

            // Byte size of the frame: 32 bits per pixel at 8000 by 6000 gives 192,000,000 bytes.
            // The ulong cast keeps the product from overflowing uint.
            originalSize = (ulong)bitsPerPixel * frameWidth * frameHeight / 8;

            if (originalSize > MaxByteSize)
            {
                // Area grows with the square of the side, so each side is multiplied by the square
                // root of the byte ratio. With a 16,777,216-byte limit and the 192,000,000 above,
                // scale is about 0.2956, giving about 2364 by 1773.
                var scale = Math.Sqrt((double)MaxByteSize / originalSize);

                frameWidth = (uint)(frameWidth * scale);
                frameHeight = (uint)(frameHeight * scale);

                // The thumbnail is sized by the longer side, and its real metrics are read back
                // because its size and format can differ from the estimate.
                sourceImage = ImageProcessor.CreateThumbnail(ImageFrame, Math.Max(frameWidth, frameHeight), true, null);
                sourceImage.GetMetrics(out frameWidth, out frameHeight, out bitsPerPixel, out pixelFormat);

                // DPI is scaled with the pixel counts so the bitmap keeps the same physical size.
                dpiX *= scale;
                dpiY *= scale;
            }
            else
            {
                sourceImage = ImageFrame;
            }

            wpfFormat = ToWPFFormat(pixelFormat);

            // Unsupported formats are converted on a clone of the caller's frame, which leaves it
            // untouched. A thumbnail made above is owned here and is converted in place.
            if (!wpfFormat.HasValue)
            {
                if (sourceImage == ImageFrame) sourceImage = sourceImage.Clone(null);
                pixelFormat = ToWPFCompatibleHDX4Format(pixelFormat);
                ((IFrameInternals)sourceImage).ConvertFormatTo(pixelFormat, null);
                wpfFormat = ToWPFFormat(pixelFormat);
            }

            // The WriteableBitmap is created on the dispatcher thread. Only the pixel copy below
            // runs on the calling thread, writing into the already locked back buffer.
            result = (LockedWBitmap)Dispatcher.Invoke(new CreateBitmapDelegate(CreateLockedBitmap),
                new object[] { new BitmapParameters(sourceImage, (int)frameWidth, (int)frameHeight, dpiX, dpiY, wpfFormat.Value) });

            // The buffer size is stride times rows, and the stride is passed so each row lands at
            // the bitmap's own row spacing.
            sourceImage.CopyToBuffer(result.BufferPtr, (nuint)((ulong)result.Stride * frameHeight), (uint)result.Stride, null);

            // Only frames made here, the thumbnail or the clone, are released; the caller's frame
            // stays owned by the caller.
            if (sourceImage != ImageFrame)
            {
                Marshal.ReleaseComObject(sourceImage);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LockedWBitmap CreateThumbnail(SafeDispatcher dispatcher,
            IHDX4ImageProcessor2 imageProcessor,
            IImageFrame imageFrame,
            Resolution resolution,
            uint thumbnailSize)
        {
            LockedWBitmap result;
            IImageFrame thumbnail;

            uint frameWidth, frameHeight;

            PixelFormat lorronix_format;
            System.Windows.Media.PixelFormat? wpfFormat;

            // Unlike CreateWBitmap, this always makes a thumbnail and owns it, so it is converted
            // in place without cloning and released at the end.
            thumbnail = imageProcessor.CreateThumbnail(imageFrame, thumbnailSize, true, null);
            thumbnail.GetMetrics(out frameWidth, out frameHeight, out _, out lorronix_format);

            wpfFormat = ToWPFFormat(lorronix_format);

            if (!wpfFormat.HasValue)
            {
                lorronix_format = ToWPFCompatibleHDX4Format(lorronix_format);
                ((IFrameInternals)thumbnail).ConvertFormatTo(lorronix_format, null);
                wpfFormat = ToWPFFormat(lorronix_format);
            }

            // DpiY becomes thumbnailSize and DpiX that times the X/Y DPI ratio: DpiX 300 and DpiY
            // 150 with a 256 thumbnail give 512 and 256. A zero DPI on either axis keeps the ratio
            // at 1.
            double aspectXY = 1;

            if (resolution.DpiX != 0 && resolution.DpiY != 0)
            {
                aspectXY = resolution.DpiX / resolution.DpiY;
            }

            result = (LockedWBitmap)dispatcher.Invoke(new CreateBitmapDelegate(CreateLockedBitmap),
                new object[] { new BitmapParameters(thumbnail, (int)frameWidth, (int)frameHeight, aspectXY * thumbnailSize, thumbnailSize, wpfFormat.Value) });

            thumbnail.CopyToBuffer(result.BufferPtr, (nuint)((ulong)result.Stride * frameHeight), (uint)result.Stride, null);

            Marshal.ReleaseComObject(thumbnail);

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IImageMetadata CalculateHistogram(IHDX4ImageProcessor2 ImageProcessor, IImageFrame ImageFrame, ICallbackHandler CallbackHandler)
        {
            var composer = (IJobComposer)ImageProcessor.CreateJobComposer();

            // A job with just the MetadataFilter transform; executed in place, it fills the fresh
            // metadata object that is returned.
            composer.AddTransform("MetadataFilter", null).Commit();

            var newMetadata = (IImageMetadata)ImageProcessor.CreateEmptyImageMetadata();
            ((IFrameJob)composer.Commit()).ExecuteInplace(ImageFrame, newMetadata, CallbackHandler);

            return newMetadata;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetAllFormatExtensions(ImageFileFormat FileFormat)
        {
            // Lists every extension for the format; any format without an entry here throws.
            switch (FileFormat)
            {
                case ImageFileFormat.Bmp: return new[] { ".bmp", ".dib" };
                case ImageFileFormat.Icon: return new[] { ".ico" };
                case ImageFileFormat.Jpeg: return new[] { ".jpg", ".jpeg", ".jpe", ".atd" };
                case ImageFileFormat.Gif: return new[] { ".gif" };
                case ImageFileFormat.Png: return new[] { ".png" };
                case ImageFileFormat.Tiff: return new[] { ".tiff", ".tif" };
                case ImageFileFormat.Jpeg_xr: return new[] { ".wdp", ".jxr", ".hdp" };
                case ImageFileFormat.Raw: return new[] { ".hdr", ".dng", ".exr", ".kdc", ".cr2", ".erf", ".mef", ".mrw", 
                                                         ".nef", ".nrw", ".orf", ".pef", ".raf", ".rw2", ".srw", ".x3f", 
                                                         ".3fr", ".arw", ".srf", ".sr2", ".bay" };
            }

            throw new InvalidOperationException("You must specify one of the supported formats.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SuggestAlternateLoader(string FilePath)
        {
            // The extension starts at the last dot, and a path with no dot or ending in a dot
            // gives false. A dot in a folder name with no later dot yields text containing a
            // slash, which matches no case.
            var dotIndex = FilePath.LastIndexOf('.');

            if (dotIndex == -1 || dotIndex + 1 >= FilePath.Length)
            {
                return false;
            }

            var extension = FilePath.Substring(dotIndex).ToLower();

            // Nine of the raw extensions, compared in lower case, so "photo.NEF" gives true; the
            // other raw extensions give false.
            switch (extension)
            {
                case ".nef":
                case ".erf":
                case ".bay":
                case ".arw":
                case ".rw2":
                case ".srw":
                case ".sr2":
                case ".raf":
                case ".3fr":
                    return true;
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageFileFormat GetFormatFromPath(string FilePath)
        {
            // Uses the same extension extraction as SuggestAlternateLoader; anything not listed,
            // including a missing extension, is Unknown.
            var dotIndex = FilePath.LastIndexOf('.');

            if (dotIndex == -1 || dotIndex + 1 >= FilePath.Length)
            {
                return ImageFileFormat.Unknown;
            }

            var extension = FilePath.Substring(dotIndex).ToLower();

            switch (extension)
            {
                case ".bmp":
                    return ImageFileFormat.Bmp;

                case ".ico":
                    return ImageFileFormat.Icon;

                case ".jpg":
                case ".jpeg":
                    return ImageFileFormat.Jpeg;

                case ".png":
                    return ImageFileFormat.Png;

                case ".gif":
                    return ImageFileFormat.Gif;

                case ".tiff":
                case ".tif":
                    return ImageFileFormat.Tiff;

                case ".wdp":
                case ".jxr":
                case ".hdp":
                    return ImageFileFormat.Jpeg_xr;

                case ".hdr":
                case ".dng":
                case ".exr":
                case ".kdc":
                case ".cr2":
                case ".erf":
                case ".mef":
                case ".mrw":
                case ".nef":
                case ".nrw":
                case ".orf":
                case ".pef":
                case ".raf":
                case ".rw2":
                case ".srw":
                case ".x3f":
                case ".3fr":
                case ".arw":
                case ".srf":
                case ".sr2":
                case ".bay":
                    return ImageFileFormat.Raw;

                default:
                    return ImageFileFormat.Unknown;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExtension(ImageFileFormat FileFormat)
        {
            // One extension per format; Icon, Raw and any other unlisted format get an empty
            // string.
            switch (FileFormat)
            {
                case ImageFileFormat.Bmp: return ".bmp";
                case ImageFileFormat.Jpeg: return ".jpg";
                case ImageFileFormat.Png: return ".png";
                case ImageFileFormat.Gif: return ".gif";
                case ImageFileFormat.Tiff: return ".tiff";
                case ImageFileFormat.Jpeg_xr: return ".jxr";
            }

            return "";
        }

        /// <summary>
        /// Copies a frame into a WriteableBitmap, recreating the bitmap if it is missing or its size or format differs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyContent(IImageFrame Source, Resolution SourceResolution, ref WriteableBitmap Destination, ulong MaxByteSize)
        {
            uint frameWidth, frameHeight;
            PixelFormat pixelFormat;

            Source.GetMetrics(out frameWidth, out frameHeight, out _, out pixelFormat);

            // The bitmap is recreated when it is missing or its dimensions or format differ.
            // ToWPFFormat(...).Value throws if the frame's format has no WPF equivalent.
            if (Destination == null || (int)frameWidth != Destination.PixelWidth || (int)frameHeight != Destination.PixelHeight || ToWPFFormat(pixelFormat) != Destination.Format)
            {
                // The new bitmap is created locked on the calling thread and unlocked at once,
                // then locked again below for the copy. Because Destination is passed by ref, the
                // caller receives the replacement.
                Destination = CreateLockedBitmap(new BitmapParameters(Source, (int)frameWidth, (int)frameHeight,
                                    SourceResolution.DpiX, SourceResolution.DpiY, ToWPFFormat(pixelFormat).Value)).UnlockForGui();
            }

            // Lock, copy, mark dirty and unlock run in this order so WPF only redraws after the
            // back buffer holds the full frame.
            Destination.Lock();
            Source.CopyToBuffer(Destination.BackBuffer, (nuint)((ulong)Destination.BackBufferStride * frameHeight),
                                (uint)Destination.BackBufferStride, null);
            Destination.AddDirtyRect(new System.Windows.Int32Rect(0, 0, (int)frameWidth, (int)frameHeight));
            Destination.Unlock();
        }
    }
}
