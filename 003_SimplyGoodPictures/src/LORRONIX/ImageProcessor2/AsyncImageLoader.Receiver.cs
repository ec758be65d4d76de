namespace LORRONIX.ImageProcessor2
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using LORRONIX.ImageProcessor2.Interop;

    public abstract partial class AsyncImageLoader
    {
        private partial class LoaderCallbackHandler
        {
            /// <summary>
            /// Instantiates the callback handler.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public LoaderCallbackHandler(AsyncImageLoader Loader, UInt32 MaxInternalThreads, UInt32 msCallbackInterval)
                : base(MaxInternalThreads, msCallbackInterval)
            {
                this.loader = Loader;
            }
        }

        private partial class ImageReceiver
        {
            /// <summary>
            /// Receives an approved frame, builds the approved bitmaps and hands them to the loader.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public void ReceiveFrame(UInt32 Idx, IImageFrame ImageFrame)
            {
                var Approval = this.approval;
                var Metadata = this.metadata;
                var FrameKept = false;

                try
                {
                    if (this.loader.cancellationPending)
                    {
                        return;
                    }

                    // Derived classes may replace the frame or metadata; the bitmaps are built from
                    // whatever this hook leaves.
                    this.loader.AsyncBeforeReceive(Idx, ref ImageFrame, ref Metadata);

                    var FrameResolution = new ResolutionReader(Metadata).Resolution;
                    WPFInterop.LockedWBitmap Bitmap = null;
                    WPFInterop.LockedWBitmap Thumbnail = null;

                    if ((Approval & ApprovalOptions.Bitmap) != 0)
                    {
                        Bitmap = WPFInterop.CreateWBitmap(this.loader.dispatcher, this.loader.imageProcessor, ImageFrame, FrameResolution, this.loader.maxByteSizeForBitmaps);
                    }

                    if ((Approval & ApprovalOptions.Thumbnail) != 0)
                    {
                        Thumbnail = WPFInterop.CreateThumbnail(this.loader.dispatcher, this.loader.imageProcessor, ImageFrame, FrameResolution, this.thumbnailSize);
                    }

                    var Frame = (Approval & ApprovalOptions.Frame) != 0 ? ImageFrame : null;

                    // The bitmaps are unlocked on the dispatcher thread, which owns them. The load
                    // thread waits until the loader has taken the frame.
                    this.loader.dispatcher.Invoke(new Action(() => this.loader.ReceiveFrame(Idx, Metadata, Frame,
                        Bitmap != null ? Bitmap.UnlockForGui() : null, Thumbnail != null ? Thumbnail.UnlockForGui() : null)));

                    FrameKept = Frame != null;
                }
                finally
                {
                    // The engine hands the frame over, so it is released unless the loader took it.
                    if (!FrameKept)
                    {
                        Marshal.ReleaseComObject(ImageFrame);
                    }
                }
            }
        }
    }
}
