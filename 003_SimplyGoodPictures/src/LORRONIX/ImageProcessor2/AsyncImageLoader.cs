namespace LORRONIX.ImageProcessor2
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Windows.Media.Imaging;
    using LORRONIX.ImageProcessor2.Interop;

    /// <summary>
    /// Represents the base class of an asynchronous image loader.
    /// </summary>
    public abstract partial class AsyncImageLoader : CancelableOperation
    {
        /// <summary>
        /// The dispatcher to invoke UI functions on.
        /// </summary>
        protected SafeDispatcher dispatcher;

        /// <summary>
        /// The image processor.
        /// </summary>
        private readonly IHDX4ImageProcessor2 imageProcessor;

        /// <summary>
        /// The image serializer.
        /// </summary>
        protected readonly IImageSerializer serializer;

        /// <summary>
        /// The image file format (only valid, if a specific launch method was given).
        /// </summary>
        private readonly ImageFileFormat imageFileFormat;

        /// <summary>
        /// The image storage.
        /// </summary>
        private readonly IConstStorage imageStorage;

        /// <summary>
        /// Tells, whether image metadata should be decoded.
        /// </summary>
        private readonly bool decodeMetadata;

        /// <summary>
        /// Tells, whether cancellation is pending or not.
        /// </summary>
        private volatile bool cancellationPending;

        /// <summary>
        /// Holds, if available, the lower 32 bits of the storage size.
        /// </summary>
        private volatile uint inputStorageSizeLow;

        /// <summary>
        /// Holds, if available, the upper 32 bits of the storage size.
        /// </summary>
        private volatile uint inputStorageSizeHigh;

        /// <summary>
        /// The callback handler.
        /// </summary>
        protected readonly ICallbackHandler handler;

        /// <summary>
        /// Holds the associated task.
        /// </summary>
        private Task associatedTask;

        /// <summary>
        /// Indicates whether we were launched by path, or not.
        /// </summary>
        private bool launchedByPath;

        /// <summary>
        /// The storage manager.
        /// </summary>
        private IStorageManager storageManager;

        /// <summary>
        /// The URI identifying a path.
        /// </summary>
        private Uri resourceIdentifier;

        /// <summary>
        /// The maximum byte size for bitmaps I can create.
        /// </summary>
        private UInt64 maxByteSizeForBitmaps;

        /// <summary>
        /// Handles progress reports.
        /// </summary>
        public event WPFInterop.ProgressHandler LoadingProgressed;

        /// <summary>
        /// Handles a loading success.
        /// </summary>
        public event WPFInterop.CompletionHandler LoadingSucceeded;

        /// <summary>
        /// Handles a loading canceled.
        /// </summary>
        public event WPFInterop.CompletionHandler LoadingCanceled;

        /// <summary>
        /// Gets the current task.
        /// </summary>
        public Task CurrentTask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                return this.associatedTask;
            }
        }

        /// <summary>
        /// Handles an error.
        /// </summary>
        /// <param name="Error">The error in question.</param>
        protected abstract void HandleError(Exception Error);

        /// <summary>
        /// Approves the given image.
        /// </summary>
        protected abstract ApprovalOptions Approve(UInt32 Idx, UInt32 Width, UInt32 Height, PixelFormat HDX4PixelFormat, System.Windows.Media.PixelFormat? WPFPixelFormat, IImageMetadata Metadata, out UInt32 ThumbnailSize);

        /// <summary>
        /// Receives an output image.
        /// Tells how to create the output image.
        /// </summary>
        protected abstract void ReceiveFrame(UInt32 Idx, IImageMetadata Metadata, IImageFrame ImageFrame, WriteableBitmap Bitmap, WriteableBitmap Thumbnail);

        /// <summary>
        /// Instantiates the loader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public AsyncImageLoader(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IImageSerializer Serializer, ImageFileFormat ImageFileFormat, IConstStorage Storage, bool DecodeMetadata = true, UInt64 MaxBitmapSize = 0, UInt32 MaxInternalThreads = 2, UInt32 msCallbackInterval = 200)
        {
            this.dispatcher = Dispatcher;
            this.imageProcessor = ImageProcessor;
            this.serializer = Serializer;
            this.imageFileFormat = ImageFileFormat;
            this.imageStorage = Storage;
            this.decodeMetadata = DecodeMetadata;
            this.handler = new LoaderCallbackHandler(this, MaxInternalThreads, msCallbackInterval);
            // A MaxBitmapSize of 0 selects WPFInterop.DefaultMaxBitmapSize.
            this.maxByteSizeForBitmaps = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        /// <summary>
        /// Instantiates the loader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public AsyncImageLoader(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, Uri ResourceIdentifier, bool DecodeMetadata = true, UInt64 MaxBitmapSize = 0, UInt32 MaxInternalThreads = 2, UInt32 msCallbackInterval = 200)
        {
            this.dispatcher = Dispatcher;
            this.imageProcessor = ImageProcessor;
            this.serializer = (IImageSerializer)ImageProcessor.CreateImageSerializer();
            // The file format is derived from the local path of the URI. It is ignored when raw
            // loading is preferred.
            this.imageFileFormat = WPFInterop.GetFormatFromPath(ResourceIdentifier.LocalPath);
            // The handler is created before the storage is opened because the URL branch passes it
            // to OpenURLForReading.
            this.handler = new LoaderCallbackHandler(this, MaxInternalThreads, msCallbackInterval);
            this.storageManager = (IStorageManager)ImageProcessor.CreateStorageManager();
            this.resourceIdentifier = ResourceIdentifier;

            // File URIs open a local storage. Every other URI opens a URL storage, which receives
            // the callback handler, so progress and warnings can flow during the download.
            if (ResourceIdentifier.IsFile)
            {
                this.imageStorage = this.storageManager.OpenFileForReading(ResourceIdentifier.LocalPath, uint.MaxValue, uint.MaxValue, null);
            }
            else
            {
                this.imageStorage = this.storageManager.OpenURLForReading(ResourceIdentifier.AbsoluteUri, this.handler, uint.MaxValue, uint.MaxValue, null);
            }

            // This marks the storage as owned by this instance. The load action closes it on every
            // path that reaches the storage.
            this.launchedByPath = true;
            this.decodeMetadata = DecodeMetadata;
            this.maxByteSizeForBitmaps = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        /// <summary>
        /// Gets the image processor.
        /// </summary>
        public IHDX4ImageProcessor2 TheImageProcessor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                return this.imageProcessor;
            }
        }

        /// <summary>
        /// Holds an image processor callback handler that indirectly calls the methods of the containing class.
        /// </summary>
        private partial class LoaderCallbackHandler : CallbackHandlerBase
        {
            /// <summary>
            /// The containing instance.
            /// </summary>
            private readonly AsyncImageLoader loader;

            /// <summary>
            /// Handles progress.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public override bool HandleProgress(float Progress)
            {
                // Once cancellation is pending, this handler returns false and posts no further
                // progress.
                if (this.loader.cancellationPending)
                {
                    return false;
                }

#pragma warning disable 4014

                // Progress is posted without waiting, so the load thread never blocks on the
                // interface. The event is read into a local on the dispatcher so that it is not
                // null when invoked.
                this.loader.dispatcher.AsyncInvoke(new Action(() =>
                {
                    var ProgressEvent = this.loader.LoadingProgressed;

                    if (ProgressEvent != null)
                    {
                        ProgressEvent(Progress);
                    }
                }), null);

#pragma warning restore 4014

                return true;
            }

            /// <summary>
            /// Handles warnings.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params)
            {
                if (this.loader.cancellationPending)
                {
                    return false;
                }

                // Warnings use a synchronous Invoke because the load thread needs the interface's
                // answer before it continues.
                return (bool)this.loader.dispatcher.Invoke((WPFInterop.WarningHandler)this.HandleWarningOnDispatcher, new object[] { Message, WarningCode });
            }

            /// <summary>
            /// Forwards a warning to the containing instance and signals cancellation if it is not accepted.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            private bool HandleWarningOnDispatcher(string Message, ResultCode WarningCode)
            {
                // The flag is checked again on the dispatcher because cancellation may have been
                // signaled while this call was queued.
                if (this.loader.cancellationPending)
                {
                    return false;
                }

                var proceed = this.loader.HandleWarning(Message, WarningCode);

                if (!proceed)
                {
                    // A rejected warning sets the shared cancellation flag. After that, progress
                    // and warning handlers return false and the completion event reports a
                    // cancellation.
                    this.loader.cancellationPending = true;
                }

                return proceed;
            }
        }

        /// <summary>
        /// Holds an image receiver that indirectly calls the methods of the containing class.
        /// </summary>
        private partial class ImageReceiver : IImageReceiver
        {
            /// <summary>
            /// The containing instance.
            /// </summary>
            private readonly AsyncImageLoader loader;

            /// <summary>
            /// The approval options.
            /// </summary>
            private ApprovalOptions approval;

            /// <summary>
            /// The image metadata to pass (if any).
            /// </summary>
            private IImageMetadata metadata;

            /// <summary>
            /// Holds the requested thumbnail size.
            /// </summary>
            private UInt32 thumbnailSize;

            /// <summary>
            /// Instantiates the callback receiver.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public ImageReceiver(AsyncImageLoader Loader)
            {
                this.loader = Loader;
            }

            /// <summary>
            /// Approves the given image.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public bool ApproveFrame(UInt32 Idx, UInt32 Width, UInt32 Height, LORRONIX.ImageProcessor2.Interop.PixelFormat Format, IImageMetadata Metadata, IParamsContainer Params)
            {
                // This is reset before each frame, so an Approve that leaves the out value at 0
                // does not keep the previous frame's thumbnail size.
                this.thumbnailSize = 0;

                ApprovalDelegate Approval = () => this.loader.Approve(Idx, Width, Height, Format, WPFInterop.ToWPFFormat(Format), Metadata, out this.thumbnailSize);
                // The load thread blocks until the interface has approved or rejected the frame.
                // ApprovalOptions.None rejects it.
                this.approval = (ApprovalOptions)this.loader.dispatcher.Invoke(Approval, new object[0]);

                // Frame metadata is kept, and any extra metadata forwarded, only for approved
                // frames.
                if (this.approval != ApprovalOptions.None)
                {
                    this.metadata = Metadata;

                    if (Params != null)
                    {
                        var UnknownMetadata = Params.GetReference("metadata") as IImageMetadata;

                        if (UnknownMetadata != null)
                        {
                            // Extra metadata is posted without waiting. It may reach the interface
                            // after the frame has been approved.
                            this.loader.dispatcher.AsyncInvoke(new Action(() => this.loader.ReceiveUnknownMetadata(UnknownMetadata)), null);
                        }
                    }
                }

                return this.approval != ApprovalOptions.None;
            }

            /// <summary>
            /// Handles global image informations.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]

            public void ReceiveGlobalInfo(uint FrameCount, IImageMetadata GlobalMetadata)
            {
                // Global information reaches the interface only when metadata decoding was
                // requested. The Invoke waits until the interface has handled it.
                if (this.loader.decodeMetadata)
                {
                    this.loader.dispatcher.Invoke(new Action(() => this.loader.ReceiveGlobalInfo(FrameCount, GlobalMetadata)));
                }
            }

            /// <summary>
            /// Represents the approval method delgate.
            /// </summary>
            private delegate ApprovalOptions ApprovalDelegate();
        }

        /// <summary>
        /// Signals that cancellation is pending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void SignalCancelation() => this.cancellationPending = true;

        /// <summary>
        /// Raises the cancellation event if cancellation is pending, the success event otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void RaiseCompletionEvent()
        {
            // The event is chosen by the flag at the time this runs on the dispatcher. A load that
            // finished after cancellation was signaled is therefore reported as canceled, not as
            // succeeded.
            if (this.cancellationPending)
            {
                var Canceled = this.LoadingCanceled;

                if (Canceled != null)
                {
                    Canceled();
                }
            }
            else
            {
                var Succeeded = this.LoadingSucceeded;

                if (Succeeded != null)
                {
                    Succeeded();
                }
            }
        }

        /// <summary>
        /// Asynchronously loads a file, starting after a possible previous task has finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void StartLoading(CancelableOperation PreviousOperation, bool PrioterizeRawLoader)
        {
            // Each loader runs at most one load. Calling StartLoading a second time throws, even
            // after the first task has finished.
            if (this.associatedTask != null)
            {
                throw new InvalidOperationException();
            }

            // Every path through this action ends in one of three ways: a completion event, a
            // HandleError call, or a silently dropped error for one specific COM error code. When
            // the storage was opened by this instance, it is closed on every path.
            Action LoadAction = () =>
            {
                try
                {
                    // This check runs before any storage access. A load that was canceled while it
                    // waited for a previous task still raises LoadingCanceled through
                    // RaiseCompletionEvent.
                    if (cancellationPending)
                    {
                        this.dispatcher.AsyncInvoke(new Action(this.RaiseCompletionEvent), null);

                        return;
                    }

                    // Try to obtain the storage size. Not all storage managers might return a valid result...

                    try
                    {
                        var Size = WPFInterop.GetStorageSize(this.imageStorage);

                        // The 64-bit size is split into two volatile 32-bit halves because C# does
                        // not allow volatile on a 64-bit field. InputStorageSize joins them again.
                        // For example, 0x1_0000_0010 is stored as Low = 0x10 and High = 0x1.
                        this.inputStorageSizeLow = (UInt32)(Size & UInt32.MaxValue);
                        this.inputStorageSizeHigh = (UInt32)(Size >> 32 & UInt32.MaxValue);
                    }
                    catch (COMException SizeError)
                    {
                        // This error code is treated as a cancellation only while cancellation is
                        // pending. In that case the storage is closed and the completion event
                        // reports it as canceled. With any other code, or without a pending
                        // cancellation, the size stays unknown and the load goes on.
                        if (SizeError.ErrorCode == -1610612480 && cancellationPending)
                        {
                            if (this.launchedByPath)
                            {
                                this.imageStorage.Close();
                            }

                            this.dispatcher.AsyncInvoke(new Action(this.RaiseCompletionEvent), null);

                            return;
                        }
                    }

                    // The flag is checked again because the size query can take time, for example
                    // on a URL storage, and cancellation may have been signaled meanwhile.
                    if (cancellationPending)
                    {
                        this.dispatcher.AsyncInvoke(new Action(this.RaiseCompletionEvent), null);

                        return;
                    }

                    IParamsContainer loadParameters = null;

                    // When raw loading is preferred, the format is passed as Unknown and the
                    // parameter container asks for the raw driver. In that case the format derived
                    // from the path or given to the constructor is ignored.
                    if (PrioterizeRawLoader)
                    {
                        loadParameters = (IParamsContainer)this.imageProcessor.CreateEmptyParamsContainer();
                        loadParameters.SetValue("driverpreference", "AllowRaw");
                    }

                    this.serializer.LoadFromStorage(this.imageStorage, PrioterizeRawLoader ? ImageFileFormat.Unknown : this.imageFileFormat, this.decodeMetadata, new ImageReceiver(this), loadParameters, this.handler);

                    // Only storages opened by the path constructor are closed here. A storage
                    // passed to the other constructor stays open for its owner.
                    if (this.launchedByPath)
                    {
                        this.imageStorage.Close();
                    }

                    this.dispatcher.AsyncInvoke(new Action(this.RaiseCompletionEvent), null);
                }
                catch (COMException e)
                {
                    if (this.launchedByPath)
                    {
                        this.imageStorage.Close();
                    }

                    // COM errors with this code end the load without calling HandleError; the
                    // completion event reports the stop.
                    if (e.ErrorCode != AsyncJobExecutor.CanceledErrorCode)
                    {
                        this.dispatcher.AsyncInvoke(new Action(() => this.HandleError(e)), null);
                    }
                    else
                    {
                        this.dispatcher.AsyncInvoke(new Action(this.RaiseCompletionEvent), null);
                    }
                }
                catch (Exception e)
                {
                    if (this.launchedByPath)
                    {
                        this.imageStorage.Close();
                    }

                    this.dispatcher.AsyncInvoke(new Action(() => this.HandleError(e)), null);
                }
            };

            // A new load waits for the previous operation's task. The previous operation is told
            // to cancel first so that it finishes sooner. The continuation runs LoadAction however
            // that task ended, whether it succeeded, faulted or was canceled.
            if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
            {
                PreviousOperation.SignalCancelation();
                // The stored task is the continuation, so a later loader chained to this one waits
                // for this load as well as the earlier one.
                this.associatedTask = PreviousOperation.CurrentTask.ContinueWith(_ => LoadAction());
            }
            else
            {
                // Without a running previous task, the load starts at once on the thread pool.
                this.associatedTask = new Task(LoadAction);
                this.associatedTask.Start();
            }
        }

        /// <summary>
        /// Called once unknown image data was decodable.
        /// </summary>
        /// <param name="UnknownMetadata">The metadata in question.</param>
        protected virtual void ReceiveUnknownMetadata(IImageMetadata UnknownMetadata)
        {

        }

        /// <summary>
        /// Called if a warning has occurred whilst executing.
        /// </summary>
        protected virtual bool HandleWarning(string Message, ResultCode WarningCode)
        {
            return true;
        }

        /// <summary>
        /// Called if global image information is available.
        /// </summary>
        protected virtual void ReceiveGlobalInfo(uint FrameCount, IImageMetadata GlobalMetadata)
        {

        }

        /// <summary>
        /// Gets the storage size (available after loading has completed).
        /// </summary>
        public UInt64 InputStorageSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            get
            {
                // This rebuilds the size from the two halves written by the load task. Both stay 0
                // until the size query in StartLoading has succeeded.
                return ((UInt64)this.inputStorageSizeLow) | (((UInt64)this.inputStorageSizeHigh) << 32);
            }
        }

        /// <summary>
        /// Called asynchronously before receiving an image.
        /// </summary>
        protected virtual void AsyncBeforeReceive(UInt32 Idx, ref IImageFrame ImageFrame, ref IImageMetadata Metadata)
        {

        }
    }
}
