/*
 * Runs a batch image conversion on a background task. The caller's file list is first filtered and
 * mapped to destination paths through overridable approval hooks, and then each approved file is
 * loaded through the serializer into a BatchImageReceiver, one file after another. Approval
 * questions and warnings go to the dispatcher's thread with Invoke and wait for a bool answer,
 * while progress, completion, cancellation and error reports are posted with AsyncInvoke and not
 * waited for. A volatile flag set by SignalCancelation is polled between files, after each load,
 * and inside the receiver and progress callbacks. StartProcessing begins the work and can cancel a
 * previous operation and chain this batch behind it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using LORRONIX.ImageProcessor2.Interop;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LORRONIX.ImageProcessor2
{
    public abstract partial class AsyncBatchProcessor : CancelableOperation
    {
        /// <summary>
        /// Moves calls to the thread that owns the user interface: Invoke is used wherever a bool
        /// is cast from its result, and AsyncInvoke wherever the code only posts a notification and
        /// carries on.
        /// </summary>
        protected SafeDispatcher dispatcher;

        /// <summary>
        /// Supplies the serializer, the storage manager and the parameter containers;
        /// StartProcessing also casts it to IBackgroundThreadManager to change thread priority and
        /// sleep behaviour.
        /// </summary>
        IHDX4ImageProcessor2 image_processor;
        /// <summary>
        /// Created once in the constructor and reused for every file of every batch run by this
        /// instance.
        /// </summary>
        protected IImageSerializer serializer;
        protected IStorageManager storage_manager;

        /// <summary>
        /// Job given to StartProcessing; each file's own job, possibly replaced by
        /// ApproveSourceAndDestination, travels in its Monitor instead.
        /// </summary>
        private IFrameJob job;
        private Task batchTask;

        /// <summary>
        /// Stored from StartProcessing, eight unless the caller passes another value.
        /// </summary>
        private uint max_thread_count;
        private uint ms_callback_interval; // How often does it need to call back to other thread to refresh it's user interface?

        /// <summary>
        /// Batch-wide output format; the default ApproveLoadingFrame reads it to decide whether
        /// frames after the first are kept.
        /// </summary>
        private ImageFileFormat DestinationFormat_;

        /// <summary>
        /// Quality value from StartProcessing; BatchImageReceiver encodes it into save parameters
        /// only for JPEG and JPEG XR output.
        /// </summary>
        private float TargetCompressionRatio;

        /// <summary>
        /// Volatile because SignalCancelation writes it from another thread while the task thread
        /// and the serializer callbacks poll it.
        /// </summary>
        volatile private bool m_bCancelationRequested; // This will be set into yes, if and only if user cancelled conversion by some means.

        /// <summary>
        /// Number of files that passed ApproveSourceAndDestination; written on the task thread
        /// after the approval loop and read through ApprovedCount.
        /// </summary>
        volatile private int approved_item_count;

        /// <summary>
        /// Passed to HandleItemError so the error handler learns which stage failed.
        /// </summary>
        private ProcessStage currentStage; // In which step are we processing? loading, transition, or saving?
        /// <summary>
        /// Backing fields for the events below; each is replaced as a whole by a compare-and-swap
        /// loop, and every invoker copies it to a local before the null check so a concurrent
        /// remove cannot null it between check and call.
        /// </summary>
        private StageProgressHandler _OnFileItemProgressed;
        private WPFInterop.ProgressHandler _OnBatchOverallProgressed;
        private FileCompletionHandler _OnFileItemCompleted;
        private WPFInterop.CompletionHandler _OnBatchSucceeded;
        private WPFInterop.CompletionHandler _OnBatchCanceled;

        /// <summary>
        /// Raised on the dispatcher thread from CallbackHandler.HandleProgress, with the stage that
        /// handler was created for.
        /// </summary>
        public delegate void StageProgressHandler(int ItemNumber, Uri PathInfo, ProcessStage Stage, float ProgressPercent);
        /// <summary>
        /// ItemNumber is the position in the approved queue, starting at 0, not the position in the
        /// candidate list.
        /// </summary>
        public delegate void FileCompletionHandler(int ItemNumber, Uri SourcePath, Uri DestinationPath);

        public enum ProcessStage : int
        {
            Loading = 0,
            Transforming = 1,
            Saving = 2,
        }

        /// <summary>
        /// Zero until the first approval loop of this instance finishes; it equals the count used
        /// as the divisor for overall progress.
        /// </summary>
        public int ApprovedCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return approved_item_count; } }

        /// <summary>
        /// Converts the approved files in queue order on the calling task thread: each file is
        /// opened, offered to ApproveLoading, loaded into a fresh BatchImageReceiver, its outputs
        /// committed, and then the overall percentage is posted. A failure inside the per-file try
        /// goes to HandleItemError, which decides whether to continue; cancellation, and exceptions
        /// raised outside that try, leave the method and reach the catch blocks in StartProcessing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMultithreadedConversionResult(Queue<Monitor> Monitors, Uri BatchSourcePath)
        {
            int ItemNumber = 0;
            // Read once before dequeuing starts, because Count shrinks as items are removed.
            int TotalNumberOfItems = Monitors.Count;
            while (ItemNumber < TotalNumberOfItems)
            {
                // The Monitor is a fresh local on each pass, so the lambdas below capture this
                // file's values and not a later one's.
                Monitor monitor = Monitors.Dequeue();

                // Cancellation is checked only between files and after loading. Throwing here,
                // before the input is opened, leaves the loop, and the exception travels up to the
                // task body, which raises BatchCanceled.
                if (m_bCancelationRequested)
                {
                    throw new TaskCanceledException();
                }

                // Opened before the try, so a failure to open is not sent to HandleItemError: it
                // leaves the loop and ends the whole batch through the catch blocks in
                // StartProcessing.
                IConstStorage StorageIn = storage_manager.OpenFileForReading(monitor.SourcePath.LocalPath, uint.MaxValue, uint.MaxValue, null);

                // Stays false unless the inner finally finds an output storage still open, meaning
                // the file did not finish; the catch blocks then delete the partial destination
                // file.
                bool UsingOutputStream = false;

                try
                {
                    currentStage = AsyncBatchProcessor.ProcessStage.Loading;
                    ulong file_size = WPFInterop.GetStorageSize(StorageIn);
                    bool prioritize_rawloader = true;
                    bool load_metadata = true;

                    // ApproveLoading runs on the dispatcher thread with the size of the opened
                    // input and may switch off metadata loading; a false answer skips the file
                    // without any error, yet the input is still closed and overall progress still
                    // advances.
                    if ((bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                    {
                        return ApproveLoading(monitor.SourcePath, monitor.SourceFileFormat, file_size, out load_metadata, ref prioritize_rawloader);
                    }), new object[] { }))
                    {
                        // One receiver per file; its StorageTemp and StorageMutableOut fields are
                        // checked and committed below.
                        BatchImageReceiver image_receiver = new BatchImageReceiver(this, ItemNumber, monitor.SourcePath, monitor.DestinationPath, monitor.DestinationFormat, null);

                        try
                        {
                            // Progress and warnings from this load reach the user interface
                            // through a CallbackHandler tagged with the item number and the
                            // Loading stage.
                            serializer.LoadFromStorage(StorageIn, monitor.SourceFileFormat, load_metadata, image_receiver,
                                null, new CallbackHandler(this, monitor.SourcePath, ItemNumber, AsyncBatchProcessor.ProcessStage.Loading));

                            // Checked again after loading so a cancellation during the load does
                            // not commit the output: the throw runs the inner finally, which
                            // closes the still-open storage, and the catch below then deletes the
                            // destination file.
                            if (m_bCancelationRequested)
                            {
                                throw new TaskCanceledException();
                            }

                            // The temporary transmitter is committed and released before the output
                            // storage is committed and closed. Each is set to null afterwards so the
                            // finally block does not release or close it a second time.
                            if (image_receiver.StorageTemp != null)
                            {
                                image_receiver.StorageTemp.Commit();
                                Marshal.ReleaseComObject(image_receiver.StorageTemp);
                                image_receiver.StorageTemp = null;
                            }

                            if (image_receiver.StorageMutableOut != null)
                            {
                                image_receiver.StorageMutableOut.CommitAndClose();
                                image_receiver.StorageMutableOut = null;
                            }

                            // Copied because ItemNumber keeps changing after this; the posted
                            // lambda may run after the increment and would otherwise report the
                            // next item's number.
                            int CompletedItemNumber = ItemNumber;
                            dispatcher.AsyncInvoke(new Action(() =>
                            {
                                FileCompletionHandler handler = _OnFileItemCompleted;
                                if (handler != null)
                                {
                                    handler(CompletedItemNumber, monitor.SourcePath, monitor.DestinationPath);
                                }
                            }), null);
                        }
                        finally
                        {
                            // Runs before the outer catch blocks, so they can see whether an
                            // output storage was left open; after a successful commit the field is
                            // null and this stays false.
                            UsingOutputStream = image_receiver.StorageMutableOut != null;
                            if (image_receiver.StorageTemp != null)
                            {
                                Marshal.ReleaseComObject(image_receiver.StorageTemp);
                            }
                            if (UsingOutputStream)
                            {
                                image_receiver.StorageMutableOut.Close();
                            }
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    // Transition operation cancelled.
                    // We won't collect errors now, since it will be come too confuse with it.
                    if (UsingOutputStream)
                    {
                        System.IO.File.Delete(monitor.DestinationPath.LocalPath);
                    }
                    // Rethrown so the loop stops and StartProcessing raises BatchCanceled; the
                    // outer finally still closes the input first.
                    throw;
                }
                catch (Exception e)
                {
                    // Deletes the partially written file, then asks HandleItemError on the
                    // dispatcher thread: true moves on to the next file, false breaks out of the
                    // loop. After a break the method returns normally, so StartProcessing raises
                    // BatchSucceeded, and no overall progress is posted for the failed item.
                    if (UsingOutputStream)
                    {
                        System.IO.File.Delete(monitor.DestinationPath.LocalPath);
                    }

                    // True - this error can be ignored, False - no retries. end this operation from here.
                    if (!(bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => { return HandleItemError(monitor.SourcePath, monitor.DestinationPath, currentStage, e); }), new object[] { }))
                    {
                        // No retries, on this item, neither on the following iteams. too. end this operation from here.
                        break;
                    }
                }
                finally
                {
                    // Closes the input on every outcome: success, skip, item error, break and
                    // cancellation.
                    StorageIn.Close();
                }

                float OverallProgress = (ItemNumber + 1) * 100.0f / TotalNumberOfItems;
                dispatcher.AsyncInvoke(new Action(() =>
                {
                    WPFInterop.ProgressHandler handler = _OnBatchOverallProgressed;
                    if (handler != null)
                    {
                        // Reported after each file, whether it succeeded, failed or was skipped.
                        // For example, with 4 files, the first file gives 1 * 100 / 4 = 25 and the
                        // last 100. The float multiply keeps this from truncating to whole steps.
                        handler(OverallProgress);
                    }
                }), null);

                ItemNumber++;
            }
        }

        /// <summary>
        /// Creates the serializer and storage manager once from the given processor and stores the
        /// callback interval, 200 unless given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncBatchProcessor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, uint msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;
            image_processor = ImageProcessor;
            serializer = ImageProcessor.CreateImageSerializer();
            storage_manager = ImageProcessor.CreateStorageManager();
            ms_callback_interval = msCallbackInterval;
        }

        /// <summary>
        /// One candidate file as handed to StartProcessing; Context is passed untouched to
        /// ApproveSourceAndDestination.
        /// </summary>
        public struct BatchItem
        {
            public Uri FilePath;
            /// <summary>
            /// When not null, it is inserted between the destination folder and the file name.
            /// </summary>
            public string RelativeFolderPath; // Subfolder name; Only used if we are converting tree. not a batch.
            public object Context; // Arbitrary object that could be used when needed.

            [MethodImpl(MethodImplOptions.NoInlining)]
            public BatchItem(Uri FilePath_, string RelativeFolderPath_ = null, object Context_ = null)
            {
                FilePath = FilePath_;
                RelativeFolderPath = RelativeFolderPath_;
                Context = Context_;
            }
        }

        /// <summary>
        /// Holds the per-file choices from ApproveSourceAndDestination, queued by StartProcessing
        /// and consumed in order by HandleMultithreadedConversionResult.
        /// </summary>
        private struct Monitor
        {
            public Uri SourcePath;
            public ImageFileFormat SourceFileFormat;
            public IFrameJob Job;
            public Uri DestinationPath;
            public ImageFileFormat DestinationFormat;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Monitor(Uri SourcePath_, ImageFileFormat SourceFileFormat_, IFrameJob Job_, Uri DestinationPath_, ImageFileFormat DestinationFormat_)
            {
                SourcePath = SourcePath_;
                SourceFileFormat = SourceFileFormat_;
                Job = Job_;
                DestinationPath = DestinationPath_;
                DestinationFormat = DestinationFormat_;
            }
        }


        /// <summary>
        /// Stores the batch settings in fields and starts the work on a task, returning at once;
        /// the task is exposed through CurrentTask. If a previous operation still has a task, it is
        /// asked to cancel and this batch is chained to run once that task ends, however it ends.
        /// The body builds the approved queue, converts it, and reports its outcome only through
        /// events, since each exception from the body is caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartProcessing(CancelableOperation PreviousOperation, AsyncBatchProcessor.BatchItem[] FilePathCandidateList, IFrameJob FrameJob, Uri DestinationFolderPath, ImageFileFormat DestinationFormat, Boolean PreventFromEnteringSleep, float CompressionQuality, uint MaxThreadCount = 8)
        {
            job = FrameJob;
            DestinationFormat_ = DestinationFormat;
            TargetCompressionRatio = CompressionQuality;
            max_thread_count = MaxThreadCount;

            Action process = () =>
            {
                // This cast requires the image processor to implement IBackgroundThreadManager.
                IBackgroundThreadManager thread_manager = (IBackgroundThreadManager)image_processor;
                thread_manager.SetThreadPriorityAsBackgroundWorker();
                // Holds whatever PreventFromEnteringSleep returns so the finally can hand it back
                // unchanged.
                uint previous_state = 0;
                if (PreventFromEnteringSleep)
                {
                    previous_state = thread_manager.PreventFromEnteringSleep();
                }

                try
                {
                    // Runs on the task thread, not through the dispatcher; an override may replace
                    // or filter the array through the ref parameter before any approval is asked.
                    AsyncBeforeApprovalLoop(ref FilePathCandidateList);


                    Queue<Monitor> monitors = new Queue<Monitor>();
                    int ItemNumber = 0;

                    // Rejected candidates are dropped without any report, so later item numbers
                    // count only approved files.
                    while (ItemNumber < FilePathCandidateList.Length)
                    {
                        string SourceName = FilePathCandidateList[ItemNumber].FilePath.LocalPath;
                        ImageFileFormat TheFormat = WPFInterop.GetFormatFromPath(SourceName);
                        IFrameJob TheJob = FrameJob;
                        string TargetFileNameWithoutExtenson = System.IO.Path.GetFileNameWithoutExtension(SourceName);
                        // The default target has no extension. For example, destination C:\Out,
                        // relative folder a\b and source C:\In\photo.raw give C:\Out\a\b\photo;
                        // without a relative folder the result is C:\Out\photo.
                        Uri TheTargetPath = (FilePathCandidateList[ItemNumber].RelativeFolderPath != null) ?
                            new System.Uri(System.IO.Path.Combine(DestinationFolderPath.LocalPath, FilePathCandidateList[ItemNumber].RelativeFolderPath, TargetFileNameWithoutExtenson)) :
                            new System.Uri(System.IO.Path.Combine(DestinationFolderPath.LocalPath, TargetFileNameWithoutExtenson));
                        ImageFileFormat TargetFormat = DestinationFormat;
                        // The lambda reads ItemNumber when it runs, which gives the right item
                        // because the bool result is taken from Invoke before the increment. The
                        // override may change the format, job, target path and output format
                        // through the ref locals.
                        if ((bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                        {
                            return ApproveSourceAndDestination(
                                FilePathCandidateList[ItemNumber].FilePath, ref TheFormat, ref TheJob, ref TheTargetPath, ref TargetFormat, FilePathCandidateList[ItemNumber].Context);
                        }), new object[] { }))
                        {
                            // Now they are ready. One file at a time. create a container folder if necessary.
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(TheTargetPath.LocalPath));

                            // Uses the values as the override left them; the target's folder has
                            // just been created, for approved files only.
                            monitors.Enqueue(new Monitor(FilePathCandidateList[ItemNumber].FilePath, TheFormat, TheJob, TheTargetPath, TargetFormat));
                        }

                        ItemNumber++;
                    }

                    // From here on ApprovedCount reflects this batch and not an earlier one.
                    approved_item_count = monitors.Count;

                    // Returns normally both when every file is done and when HandleItemError stops
                    // the batch; both paths lead to BatchSucceeded.
                    HandleMultithreadedConversionResult(monitors, DestinationFolderPath);

                    dispatcher.AsyncInvoke(new Action(() =>
                    {
                        WPFInterop.CompletionHandler handler = _OnBatchSucceeded;
                        if (handler != null)
                        {
                            handler();
                        }
                    }), null);
                }
                catch (COMException e)
                {
                    // A COMException with this one error code ends the batch as canceled, without
                    // HandleBatchError. Every other COM error is reported like any other exception.
                    if (e.ErrorCode != AsyncJobExecutor.CanceledErrorCode)
                    {
                        // Posted without waiting, so HandleBatchError may run on the dispatcher
                        // thread after this task has already reached its finally block.
                        dispatcher.AsyncInvoke(new Action(() =>
                        {
                            HandleBatchError(e);
                        }), null);
                    }
                    else
                    {
                        dispatcher.AsyncInvoke(new Action(() =>
                        {
                            WPFInterop.CompletionHandler handler = _OnBatchCanceled;
                            if (handler != null)
                            {
                                handler();
                            }
                        }), null);
                    }
                }
                catch (TaskCanceledException)
                {
                    // We assume that it is cancelled by a host window itself.
                    dispatcher.AsyncInvoke(new Action(() =>
                    {
                        WPFInterop.CompletionHandler handler = _OnBatchCanceled;
                        if (handler != null)
                        {
                            handler();
                        }
                    }), null);
                }
                catch (Exception e)
                {
                    // Any other failure ends the batch here, including a failure to open an input
                    // file or to create a target folder.
                    dispatcher.AsyncInvoke(new Action(() =>
                    {
                        HandleBatchError(e);
                    }), null);
                }
                finally
                {
                    // Undoes the sleep prevention with the saved state and resets the thread
                    // priority on every exit path of the body.
                    if (PreventFromEnteringSleep)
                    {
                        thread_manager.ResetSleepEnteringPrevention(previous_state);
                    }
                    thread_manager.ResetThreadPriorityToForeground();
                }
            };

            // A previous operation without a task is treated like none. SignalCancelation only
            // raises its flag; ContinueWith then waits for its task to finish before this body
            // runs.
            if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
            {
                PreviousOperation.SignalCancelation();
                batchTask = PreviousOperation.CurrentTask.ContinueWith((task) => { process(); });
            }
            else
            {
                // The task is stored before it is started, so CurrentTask is already set when the
                // work begins.
                batchTask = new Task(process);
                batchTask.Start();
            }
        }


        /// <summary>
        /// Default does nothing; called once per batch on the task thread before the approval loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AsyncBeforeApprovalLoop(ref AsyncBatchProcessor.BatchItem[] FilePathCandidateList)
        {
        }

        /// <summary>
        /// Default accepts every file and loads metadata, leaving the raw-loader preference as the
        /// caller set it, which is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ApproveLoading(Uri SourcePath, ImageFileFormat SourceFileFormat, ulong FileSize, out bool LoadMetadata, ref bool PrioterizeRawLoader)
        {
            LoadMetadata = true;
            return true;
        }

        /// <summary>
        /// Default keeps every frame when the batch output is GIF or TIFF, which can hold many
        /// frames, and only frame 0 otherwise; a five-frame source going to JPEG keeps just index
        /// 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ApproveLoadingFrame(Uri SourcePath, uint Index, uint Width, uint Height, PixelFormat HDX4PixelFormat, IImageMetadata ImageMetadata)
        {
            return (DestinationFormat_ == ImageFileFormat.Gif || DestinationFormat_ == ImageFileFormat.Tiff || Index == 0u);
        }

        /// <summary>
        /// Default does nothing; the ref parameters let an override replace the metadata or the
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AsyncBeforeJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame)
        {
        }

        /// <summary>
        /// Default approves; an override may refuse, or replace the job through the ref parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ApproveJobExecution(Uri SourcePath, uint Index, IImageFrame ImageFrame, IImageMetadata ImageMetadata, ref IFrameJob FrameJob)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AsyncAfterJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame)
        {
        }


        /// <summary>
        /// Default approves; an override may change the destination path and the compression value
        /// through the ref parameters, and sees the global metadata and the item's context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ApproveSaving(Uri SourcePath, ref Uri DestinationPath, ImageFileFormat DestinationFileFormat, ref float CompressionRatio,
            IImageMetadata GlobalMetadata, object Context)
        {
            return true;
        }

        /// <summary>
        /// Default approves each frame; BackgroundAlpha is a nullable color that an override may
        /// set or clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ApproveSavingFrame(Uri SourcePath , Uri DestinationPath, uint Index, ref IImageMetadata TheMetadata, ref IImageFrame TheFrame, ref System.Windows.Media.Color? BackgroundAlpha)
        {
            return true;
        }

        /// <summary>
        /// Called once per candidate on the dispatcher thread; false drops the file before it is
        /// opened. The ref values start as the format guessed from the path, the batch job, an
        /// extensionless target path and the batch format, and whatever the override leaves in them
        /// is stored in that file's Monitor.
        /// </summary>
        protected abstract bool ApproveSourceAndDestination(Uri SourcePath, ref ImageFileFormat EstimatedSourceImageFormat,
                ref IFrameJob SuggestedJob, ref Uri DestinationPath, ref ImageFileFormat DestinationFormat, object Context);


        /// <summary>
        /// Null until StartProcessing is first called.
        /// </summary>
        public Task CurrentTask { [MethodImpl(MethodImplOptions.NoInlining)] get { return batchTask; } }

        /// <summary>
        /// Only raises the volatile flag; work stops at the next check, between files, after a
        /// load, or in a receiver or progress callback, not at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignalCancelation()
        {
            m_bCancelationRequested = true;
        }

        public IHDX4ImageProcessor2 TheImageProcessor { [MethodImpl(MethodImplOptions.NoInlining)] get { return image_processor; } }

        /// <summary>
        /// Each accessor builds a new delegate from the current one and publishes it with
        /// Interlocked.CompareExchange, retrying if another thread changed the field in between, so
        /// concurrent subscriptions are not lost and no lock is taken.
        /// </summary>
        public event StageProgressHandler FileItemProgressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                StageProgressHandler _OnFileItemProgressed_, OnFileItemProgressedPrevious, OnFileItemProgressedNew;
                do
                {
                    OnFileItemProgressedPrevious = _OnFileItemProgressed;
                    OnFileItemProgressedNew = (StageProgressHandler)Delegate.Combine(OnFileItemProgressedPrevious, value);
                    _OnFileItemProgressed_ = Interlocked.CompareExchange<StageProgressHandler>(ref _OnFileItemProgressed, OnFileItemProgressedNew, OnFileItemProgressedPrevious);
                } while (_OnFileItemProgressed_ != OnFileItemProgressedPrevious);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                StageProgressHandler _OnFileItemProgressed_, OnFileItemProgressedPrevious, OnFileItemProgressedNew;
                do
                {
                    OnFileItemProgressedPrevious = _OnFileItemProgressed;
                    OnFileItemProgressedNew = (StageProgressHandler)Delegate.Remove(OnFileItemProgressedPrevious, value);
                    _OnFileItemProgressed_ = Interlocked.CompareExchange<StageProgressHandler>(ref _OnFileItemProgressed, OnFileItemProgressedNew, OnFileItemProgressedPrevious);
                } while (_OnFileItemProgressed_ != OnFileItemProgressedPrevious);
            }
        }


        /// <summary>
        /// Raised on the dispatcher thread after every file with the overall percentage; uses the
        /// same compare-and-swap accessors as FileItemProgressed.
        /// </summary>
        public event WPFInterop.ProgressHandler BatchOverallProgressed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WPFInterop.ProgressHandler _OnBatchOverallProgressed_, OnBatchOverallProgressedPrevious, OnBatchOverallProgressedNew;
                do
                {
                    OnBatchOverallProgressedPrevious = _OnBatchOverallProgressed;
                    OnBatchOverallProgressedNew = (WPFInterop.ProgressHandler)Delegate.Combine(OnBatchOverallProgressedPrevious, value);
                    _OnBatchOverallProgressed_ = Interlocked.CompareExchange<WPFInterop.ProgressHandler>(ref _OnBatchOverallProgressed, OnBatchOverallProgressedNew, OnBatchOverallProgressedPrevious);
                } while (_OnBatchOverallProgressed_ != OnBatchOverallProgressedPrevious);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WPFInterop.ProgressHandler _OnBatchOverallProgressed_, OnBatchOverallProgressedPrevious, OnBatchOverallProgressedNew;
                do
                {
                    OnBatchOverallProgressedPrevious = _OnBatchOverallProgressed;
                    OnBatchOverallProgressedNew = (WPFInterop.ProgressHandler)Delegate.Remove(OnBatchOverallProgressedPrevious, value);
                    _OnBatchOverallProgressed_ = Interlocked.CompareExchange<WPFInterop.ProgressHandler>(ref _OnBatchOverallProgressed, OnBatchOverallProgressedNew, OnBatchOverallProgressedPrevious);
                } while (_OnBatchOverallProgressed_ != OnBatchOverallProgressedPrevious);
            }
        }
        /// <summary>
        /// Raised on the dispatcher thread once a file's outputs have been committed.
        /// </summary>
        public event FileCompletionHandler FileItemCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                FileCompletionHandler _OnFileItemCompleted_, OnFileItemCompletedPrevious, OnFileItemCompletedNew;
                do
                {
                    OnFileItemCompletedPrevious = _OnFileItemCompleted;
                    OnFileItemCompletedNew = (FileCompletionHandler)Delegate.Combine(OnFileItemCompletedPrevious, value);
                    _OnFileItemCompleted_ = Interlocked.CompareExchange<FileCompletionHandler>(ref _OnFileItemCompleted, OnFileItemCompletedNew, OnFileItemCompletedPrevious);
                } while (_OnFileItemCompleted_ != OnFileItemCompletedPrevious);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                FileCompletionHandler _OnFileItemCompleted_, OnFileItemCompletedPrevious, OnFileItemCompletedNew;
                do
                {
                    OnFileItemCompletedPrevious = _OnFileItemCompleted;
                    OnFileItemCompletedNew = (FileCompletionHandler)Delegate.Remove(OnFileItemCompletedPrevious, value);
                    _OnFileItemCompleted_ = Interlocked.CompareExchange<FileCompletionHandler>(ref _OnFileItemCompleted, OnFileItemCompletedNew, OnFileItemCompletedPrevious);
                } while (_OnFileItemCompleted_ != OnFileItemCompletedPrevious);
            }
        }

        /// <summary>
        /// Raised when the approval and conversion loops both return, including when
        /// HandleItemError stopped the batch early.
        /// </summary>
        public event WPFInterop.CompletionHandler BatchSucceeded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WPFInterop.CompletionHandler _OnBatchSucceeded_, OnBatchSucceededPrevious, OnBatchSucceededNew;
                do
                {
                    OnBatchSucceededPrevious = _OnBatchSucceeded;
                    OnBatchSucceededNew = (WPFInterop.CompletionHandler)Delegate.Combine(OnBatchSucceededPrevious, value);
                    _OnBatchSucceeded_ = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref _OnBatchSucceeded, OnBatchSucceededNew, OnBatchSucceededPrevious);
                } while (_OnBatchSucceeded_ != OnBatchSucceededPrevious);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WPFInterop.CompletionHandler _OnBatchSucceeded_, OnBatchSucceededPrevious, OnBatchSucceededNew;
                do
                {
                    OnBatchSucceededPrevious = _OnBatchSucceeded;
                    OnBatchSucceededNew = (WPFInterop.CompletionHandler)Delegate.Remove(OnBatchSucceededPrevious, value);
                    _OnBatchSucceeded_ = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref _OnBatchSucceeded, OnBatchSucceededNew, OnBatchSucceededPrevious);
                } while (_OnBatchSucceeded_ != OnBatchSucceededPrevious);
            }
        }

        /// <summary>
        /// Raised for a TaskCanceledException or for a COMException carrying
        /// AsyncJobExecutor.CanceledErrorCode.
        /// </summary>
        public event WPFInterop.CompletionHandler BatchCanceled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                WPFInterop.CompletionHandler _OnBatchCanceled_, OnBatchCanceledPrevious, OnBatchCanceledNew;
                do
                {
                    OnBatchCanceledPrevious = _OnBatchCanceled;
                    OnBatchCanceledNew = (WPFInterop.CompletionHandler)Delegate.Combine(OnBatchCanceledPrevious, value);
                    _OnBatchCanceled_ = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref _OnBatchCanceled, OnBatchCanceledNew, OnBatchCanceledPrevious);
                } while (_OnBatchCanceled_ != OnBatchCanceledPrevious);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                WPFInterop.CompletionHandler _OnBatchCanceled_, OnBatchCanceledPrevious, OnBatchCanceledNew;
                do
                {
                    OnBatchCanceledPrevious = _OnBatchCanceled;
                    OnBatchCanceledNew = (WPFInterop.CompletionHandler)Delegate.Remove(OnBatchCanceledPrevious, value);
                    _OnBatchCanceled_ = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref _OnBatchCanceled, OnBatchCanceledNew, OnBatchCanceledPrevious);
                } while (_OnBatchCanceled_ != OnBatchCanceledPrevious);
            }
        }

        /// <summary>
        /// Default accepts every warning; reached through CallbackHandler on the dispatcher thread
        /// with that handler's item number and stage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool HandleWarning(int ItemNumber, Uri PathInfo, ProcessStage Stage, string Message, ResultCode WarningCode)
        {
            return true;
        }

        /// <summary>
        /// Called on the dispatcher thread after a file fails and its partial output is deleted;
        /// true continues with the next file, false ends the conversion loop.
        /// </summary>
        protected abstract bool HandleItemError(Uri SourcePath, Uri DestinationPath, ProcessStage Stage, Exception Error);

        /// <summary>
        /// Posted to the dispatcher thread when the batch ends with an error that is not treated as
        /// a cancellation.
        /// </summary>
        protected abstract void HandleBatchError(Exception Error);

        private partial class CallbackHandler : ComCallbacks.CallbackHandlerBase
        {
            /// <summary>
            /// These fields tie each callback to one file and one stage.
            /// </summary>
            private AsyncBatchProcessor processor;
            private Uri path;
            private int item_number;
            private AsyncBatchProcessor.ProcessStage stage;

            /// <summary>
            /// Returns false as soon as cancellation is requested, without posting progress;
            /// otherwise posts the percentage to FileItemProgressed and returns true without
            /// waiting.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool HandleProgress(float ProgressPercent)
            {
                if (processor.m_bCancelationRequested)
                {
                    return false;
                }

                processor.dispatcher.AsyncInvoke(new Action(() =>
                {
                    StageProgressHandler handler = processor._OnFileItemProgressed;
                    if (handler != null)
                    {
                        handler(item_number, path, stage, ProgressPercent);
                    }
                }), null);
                return true;
            }

            /// <summary>
            /// Unlike progress, warnings are answered synchronously: the dispatcher runs
            /// DispatchWarning and its bool becomes the return value; a requested cancellation
            /// returns false before asking.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params)
            {
                if (processor.m_bCancelationRequested)
                {
                    return false;
                }
                return (bool)processor.dispatcher.Invoke(new WPFInterop.WarningHandler(DispatchWarning), new object[] { Message, WarningCode });
            }

            /// <summary>
            /// Matches the two-argument shape of WPFInterop.WarningHandler and adds the stored item
            /// number, path and stage.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool DispatchWarning(string Message, ResultCode WarningCode)
            {
                return processor.HandleWarning(item_number, path, stage, Message, WarningCode);
            }
        }

        private partial class BatchImageReceiver : IImageReceiver
        {
            private AsyncBatchProcessor processor;
            private Uri source_path;
            private Uri destination_path;
            private object context;
            private ImageFileFormat destination_format;
            /// <summary>
            /// Each call overwrites these, so they hold the latest metadata the serializer
            /// delivered.
            /// </summary>
            private IImageMetadata frame_metadata;
            private IImageMetadata global_metadata;
            private IParamsContainer save_params;
            private int item_number;
            private object output_state;
            /// <summary>
            /// Public so HandleMultithreadedConversionResult can commit and close them and then set
            /// them to null; a value still present afterwards means the file did not finish.
            /// </summary>
            public IMutableStorage StorageMutableOut;
            public IImageTransmitter StorageTemp;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public BatchImageReceiver(AsyncBatchProcessor Processor, int ItemNumber, Uri SourcePath, Uri DestinationPath, ImageFileFormat DestinationFormat, object Context = null)
            {
                processor = Processor;
                source_path = SourcePath;
                destination_path = DestinationPath;
                destination_format = DestinationFormat;
                item_number = ItemNumber;
                context = Context;

                // Save parameters carrying the batch quality are prepared only for JPEG and JPEG
                // XR; for other formats save_params stays null.
                if (destination_format == ImageFileFormat.Jpeg || destination_format == ImageFileFormat.Jpeg_xr)
                {
                    save_params = processor.image_processor.CreateEmptyParamsContainer();
                    WPFInterop.EncodeCompressionQuality(save_params, processor.TargetCompressionRatio);
                }
            }

            /// <summary>
            /// Refuses without asking once cancellation is requested. The frame metadata is stored
            /// before the dispatcher answers, so it holds the last offered frame even when that
            /// frame is refused.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool ApproveFrame(uint Index, uint Width, uint Height, PixelFormat HDX4PixelFormat, IImageMetadata ImageMetadata, IParamsContainer Params)
            {
                if (processor.m_bCancelationRequested)
                {
                    return false;
                }

                frame_metadata = ImageMetadata;
                return (bool)processor.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                {
                    return processor.ApproveLoadingFrame(source_path, Index, Width, Height, HDX4PixelFormat, ImageMetadata);
                }), new object[] { });
            }

            /// <summary>
            /// Keeps the global metadata; FrameCount is not stored here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ReceiveGlobalInfo(uint FrameCount, IImageMetadata ImageMetadata)
            {
                global_metadata = ImageMetadata;
            }
        }
    }
}
