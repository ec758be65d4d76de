/*
 * Runs a batch image conversion on a background task. Each candidate file is offered to
 * overridable approval hooks on the dispatcher thread, and the approved files are queued and then
 * loaded one by one through the serializer. An image_receiver transforms each loaded frame with a
 * frame job and streams it into a transmitter that writes the destination file. Approvals use the
 * blocking dispatcher Invoke, while progress, completion and outcome notifications use
 * AsyncInvoke. Cancellation is a volatile flag that the worker, receiver and callback handler poll
 * between steps, and StartProcessing must set the batch fields before any worker code reads them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using LORRONIX.ImageProcessor2.Interop;
using ReentrantTask = System.Threading.Tasks.Task;

namespace LORRONIX.ImageProcessor2
{
    /// <summary>
    /// Subclasses must supply source/destination approval and the two error handlers. Every other
    /// hook has a default that approves or does nothing.
    /// </summary>
    public abstract class AsyncBatchProcessor : CancelableOperation
    {
        // must be set from user interface thread
        protected SafeDispatcher dispatcher;
        IHDX4ImageProcessor2 image_processor;
        /// <summary>
        /// The serializer and storage manager are created once in the constructor and shared by all
        /// items of every batch this instance runs.
        /// </summary>
        protected IImageSerializer serializer;
        protected IStorageManager storage_manager;
        /// <summary>
        /// Batch-wide job that every received frame starts from. ApproveJobExecution can swap it
        /// for a single frame.
        /// </summary>
        private IFrameJob frame_job;

        private System.Threading.Tasks.Task batch_task;

        /// <summary>
        /// These two values are handed to the base constructor of every callback_handler.
        /// max_thread_count stays 0 until StartProcessing sets it.
        /// </summary>
        private uint max_thread_count;
        private uint callback_interval;

        /// <summary>
        /// Set per batch by StartProcessing. The default ApproveLoadingFrame uses it to decide
        /// whether frames after the first are loaded.
        /// </summary>
        ImageFileFormat destination_format;
        float compression_quality;

        /// <summary>
        /// Volatile because SignalCancelation writes it from another thread while the worker and
        /// library callbacks poll it. Nothing here resets it to false.
        /// </summary>
        volatile bool user_canceled;

        /// <summary>
        /// Written once, after the approval loop, so it reads the previous value (initially 0)
        /// while approvals are still running.
        /// </summary>
        volatile int approved_count;

        /// <summary>
        /// Updated by process_files and the receiver as work moves on, so HandleItemError is told
        /// which stage failed.
        /// </summary>
        private ProcessStage current_stage;
        public enum ProcessStage
        {
            Loading,
            Transforming,
            Saving
        }

        /// <summary>
        /// Holds a file after approval, with the values the approval hook may have changed.
        /// </summary>
        private struct ImageFileInfo
        {
            public Uri SourcePath;
            public ImageFileFormat SourceFormat;
            public IFrameJob FrameJob;
            public Uri DestinationPath;
            public ImageFileFormat DestinationFormat;
            public ImageFileInfo(Uri _SourcePath, ImageFileFormat _SourceFormat, IFrameJob _FrameJob, Uri _DestinationPath, ImageFileFormat _DestinationFormat)
            {
                SourcePath = _SourcePath;
                SourceFormat = _SourceFormat;
                FrameJob = _FrameJob;
                DestinationPath = _DestinationPath;
                DestinationFormat = _DestinationFormat;
            }
        }

        /// <summary>
        /// A null RelativeFolderPath puts the output directly in the destination folder. Context is
        /// handed unchanged to ApproveSourceAndDestination.
        /// </summary>
        public struct BatchItem
        {
            public Uri FilePath;
            public string RelativeFolderPath;
            public object Context;
            public BatchItem(Uri FilePath_, string RelativeFolderPath_ = null, object Context_ = null)
            {
                FilePath = FilePath_;
                RelativeFolderPath = RelativeFolderPath_;
                Context = Context_;
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread. Returning false drops the file. The refs arrive
        /// pre-filled with the format guessed from the path, the batch job, a destination path with
        /// the extension removed, and the batch format.
        /// </summary>
        protected abstract bool ApproveSourceAndDestination(Uri SourcePath, ref ImageFileFormat EstimatedSourceImageFormat, ref IFrameJob SuggestedJob, ref Uri DestinationPath, ref ImageFileFormat DestinationFormat, object Context);

        public int ApprovedCount { get { return approved_count; } }
        /// <summary>
        /// Every queued item is handled in order. The source is opened, ApproveLoading is asked,
        /// the file is loaded through a receiver, and the output is committed. A cancel deletes the
        /// partial output and propagates; any other failure deletes it and lets HandleItemError
        /// decide whether to continue.
        /// </summary>
        void process_files(System.Collections.Generic.Queue<ImageFileInfo> ApprovedFiles, Uri DestinationFolderPath)
        {
            // Captured up front because Dequeue shrinks Count during the loop.
            var total_count = ApprovedFiles.Count;
            for (int i = 0; i < total_count; ++i)
            {
                var the_file = ApprovedFiles.Dequeue();

                if (user_canceled) throw new System.Threading.Tasks.TaskCanceledException();
                // Opened outside the try, so a failure to open skips the per-item handlers and
                // ends the whole batch through StartProcessing's general catch.
                IConstStorage src_storage = storage_manager.OpenFileForReading(the_file.SourcePath.LocalPath, UInt32.MaxValue, UInt32.MaxValue, null);

                // This only becomes true in the inner finally when the output storage is still
                // held, that is, when it was opened but not committed. A committed file is
                // therefore never deleted.
                bool output_file_created = false;
                try
                {
                    current_stage = ProcessStage.Loading;
                    var file_size = WPFInterop.GetStorageSize(src_storage);
                    bool prio_raw = true;
                    bool load_metadata = true;
                    // A false answer skips the file silently, but overall progress is still
                    // reported for it.
                    if ((bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => ApproveLoading(the_file.SourcePath, the_file.SourceFormat, file_size, out load_metadata, ref prio_raw)), new object[0]))
                    {
                        // No Context is passed, so ApproveSaving always receives null as its
                        // context.
                        var receiver = new image_receiver(this, i, the_file.SourcePath, the_file.DestinationPath, the_file.DestinationFormat);
                        try
                        {
                            // The serializer calls back into the receiver for frame approval,
                            // frames and global info. Its own progress is reported as the Loading
                            // stage.
                            serializer.LoadFromStorage(src_storage, the_file.SourceFormat, load_metadata, receiver, null, new callback_handler(this, the_file.SourcePath, i, ProcessStage.Loading));
                            // The receiver returns quietly on cancel instead of throwing, so
                            // without this check a partly written file would be committed as
                            // complete.
                            if (user_canceled) throw new System.Threading.Tasks.TaskCanceledException();
                            // The transmitter is committed and released before the storage it writes
                            // into is committed and closed. Each reference is then nulled so the
                            // finally block neither releases nor closes it a second time.
                            if (receiver.Transmitter != null)
                            {
                                receiver.Transmitter.Commit();
                                Marshal.ReleaseComObject(receiver.Transmitter);
                                receiver.Transmitter = null;
                            }
                            if (receiver.OutputStorage != null)
                            {
                                receiver.OutputStorage.CommitAndClose();
                                receiver.OutputStorage = null;
                            }
                            // The loop variable i is shared across iterations and the posted
                            // lambda runs later, so it needs a per-iteration copy.
                            var item_number = i;
                            dispatcher.AsyncInvoke(() => FileItemCompleted?.Invoke(item_number, the_file.SourcePath, the_file.DestinationPath), null);
                        }
                        finally
                        {
                            // The success path nulls OutputStorage, so this is true only for an
                            // output that was opened and not committed. Closing it here without
                            // commit leaves a partial file for the catch blocks to delete.
                            output_file_created = (null != receiver.OutputStorage);
                            if (receiver.Transmitter != null) Marshal.ReleaseComObject(receiver.Transmitter);
                            if (output_file_created) receiver.OutputStorage.Close();
                        }
                    }
                }
                catch (System.Threading.Tasks.TaskCanceledException)
                {
                    // Rethrown so StartProcessing raises BatchCanceled for the whole batch.
                    if (output_file_created) File.Delete(the_file.DestinationPath.LocalPath);
                    throw;
                }
                catch (System.Exception exception)
                {
                    if (output_file_created) File.Delete(the_file.DestinationPath.LocalPath);
                    // HandleItemError returning true moves on to the next file. False breaks the
                    // loop, which skips the progress report for this item; process_files then
                    // returns normally and BatchSucceeded is still raised.
                    if (!(bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => HandleItemError(the_file.SourcePath, the_file.DestinationPath, current_stage, exception)), new object[0])) break;
                }
                finally
                {
                    // The source storage is closed on every path, including cancel and break.
                    src_storage.Close();
                }
                // Sent after every item, including skipped or failed ones. With 4 approved files
                // this reports 25, 50, 75 and 100.
                var overall_progress = (i + 1) * 100f / total_count;
                dispatcher.AsyncInvoke(() => BatchOverallProgressed?.Invoke(overall_progress), null);
            }
        }
        /// <summary>
        /// Adapts library progress and warning callbacks into the processor's events and hooks for
        /// one item and stage. Each method reports false once cancel is signaled.
        /// </summary>
        private class callback_handler : CommonCallbackHandler
        {
            private AsyncBatchProcessor batch_processor;
            private Uri path_info;
            private int item_number;
            private ProcessStage process_stage;
            /// <summary>
            /// PathInfo is null for the Transforming stage, as the receiver creates it.
            /// </summary>
            public callback_handler(AsyncBatchProcessor _batch_processor, Uri PathInfo, int _item_number, ProcessStage _process_stage)
                : base(_batch_processor.max_thread_count, _batch_processor.callback_interval)
            {
                batch_processor = _batch_processor;
                path_info = PathInfo;
                item_number = _item_number;
                process_stage = _process_stage;
            }

            /// <summary>
            /// Progress is posted without waiting. Returning false once canceled tells the library
            /// to stop.
            /// </summary>
            public override bool HandleProgress(float estimate_percent)
            {
                if (batch_processor.user_canceled) return false;
                batch_processor.dispatcher.AsyncInvoke(() => batch_processor.FileItemProgressed?.Invoke(item_number, path_info, process_stage, estimate_percent), null);
                return true;
            }

            /// <summary>
            /// Blocks until the virtual HandleWarning answers on the dispatcher thread.
            /// additional_info is not forwarded.
            /// </summary>
            public override bool HandleWarning(string warning_message, ResultCode warning_code, IParamsContainer additional_info)
            {
                if (batch_processor.user_canceled) return false;
                return (bool)batch_processor.dispatcher.Invoke(new WPFInterop.WarningHandler((string message, ResultCode code) => batch_processor.HandleWarning(item_number, path_info, process_stage, message, code)), new object[] { warning_message, warning_code });
            }
        }

        /// <summary>
        /// HandleItemError is called synchronously on the dispatcher thread; HandleBatchError is
        /// posted asynchronously after the batch has ended.
        /// </summary>
        protected abstract bool HandleItemError(Uri SourcePath, Uri DestinationPath, ProcessStage Stage, System.Exception Error);
        protected abstract void HandleBatchError(System.Exception Error);

        public delegate void StageProgressHandler(int ItemNumber, Uri PathInfo, ProcessStage Stage, float ProgressPercent);
        /// <summary>
        /// All events below are raised through AsyncInvoke, so handlers run on the dispatcher
        /// thread after the worker has moved on.
        /// </summary>
        public event StageProgressHandler FileItemProgressed;
        public event WPFInterop.ProgressHandler BatchOverallProgressed;
        public delegate void FileCompletionHandler(int ItemNumber, Uri SourcePath, Uri DestinationPath);
        public event FileCompletionHandler FileItemCompleted;
        public event WPFInterop.CompletionHandler BatchSucceeded;
        public event WPFInterop.CompletionHandler BatchCanceled;

        /// <summary>
        /// By default every warning is accepted and processing continues.
        /// </summary>
        protected virtual bool HandleWarning(int ItemNumber, Uri PathInfo, ProcessStage Stage, string Message, ResultCode WarningCode) { return true; }

        /// <summary>
        /// Only the dispatcher, the image processor, the two helpers it creates and the callback
        /// interval are set here. The batch settings wait for StartProcessing.
        /// </summary>
        public AsyncBatchProcessor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, uint msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;
            image_processor = ImageProcessor;
            serializer = ImageProcessor.CreateImageSerializer();
            storage_manager = ImageProcessor.CreateStorageManager();
            callback_interval = msCallbackInterval;
        }
        /// <summary>
        /// Stores the batch settings into fields that the worker and receivers read, then either
        /// starts a new task or chains after a previous operation's task.
        /// </summary>
        public void StartProcessing(CancelableOperation PreviousOperation, BatchItem[] FilePathCandidateList, IFrameJob FrameJob, Uri DestinationFolderPath, ImageFileFormat DestinationFormat, bool PreventFromEnteringSleep, float CompressionQuality, uint MaxThreadCount = 8)
        {
            frame_job = FrameJob;
            destination_format = DestinationFormat;
            compression_quality = CompressionQuality;
            max_thread_count = MaxThreadCount;

            Action processing_action = () =>
            {
                // The cast and the priority change sit outside the try, so an exception here ends
                // the task without raising any batch event.
                var thread_manager = (IBackgroundThreadManager)image_processor;
                thread_manager.SetThreadPriorityAsBackgroundWorker();
                uint sleepPreventionId = 0;
                // The returned id is needed to undo the sleep prevention in the finally block.
                if (PreventFromEnteringSleep) sleepPreventionId = thread_manager.PreventFromEnteringSleep();
                try
                {
                    // Lets a subclass replace or filter the candidate array before any approval is
                    // asked.
                    AsyncBeforeApprovalLoop(ref FilePathCandidateList);
                    var approved_list = new System.Collections.Generic.Queue<ImageFileInfo>();
                    for (int i = 0; i < FilePathCandidateList.Length; ++i)
                    {
                        var local_path = FilePathCandidateList[i].FilePath.LocalPath;
                        var estimated_source_format = WPFInterop.GetFormatFromPath(local_path);
                        var suggested_job = FrameJob;
                        // With destination C:\out and source C:\in\a.png, a null
                        // RelativeFolderPath gives C:\out\a and RelativeFolderPath "sub" gives
                        // C:\out\sub\a. The extension is dropped either way.
                        var suggested_dest_uri = (FilePathCandidateList[i].RelativeFolderPath == null) ? new System.Uri(System.IO.Path.Combine(DestinationFolderPath.LocalPath, System.IO.Path.GetFileNameWithoutExtension(local_path))) : new System.Uri(System.IO.Path.Combine(DestinationFolderPath.LocalPath, FilePathCandidateList[i].RelativeFolderPath, System.IO.Path.GetFileNameWithoutExtension(local_path)));
                        var dest_format = DestinationFormat;
                        // Invoke is synchronous, so the lambda reads the current i.
                        if ((bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => ApproveSourceAndDestination(FilePathCandidateList[i].FilePath, ref estimated_source_format, ref suggested_job, ref suggested_dest_uri, ref dest_format, FilePathCandidateList[i].Context)), new object[0]))
                        {
                            // Only approved files get their destination folder created, and it is
                            // created for the path as the hook may have changed it.
                            Directory.CreateDirectory(Path.GetDirectoryName(suggested_dest_uri.LocalPath));
                            approved_list.Enqueue(new ImageFileInfo(FilePathCandidateList[i].FilePath, estimated_source_format, suggested_job, suggested_dest_uri, dest_format));
                        }
                    }
                    approved_count = approved_list.Count;
                    process_files(approved_list, DestinationFolderPath);
                    // Also raised when no file was approved or when HandleItemError stopped the
                    // loop early.
                    dispatcher.AsyncInvoke(() => BatchSucceeded?.Invoke(), null);
                    return;
                }
                catch (COMException com_exc)
                {
                    // This one COM error code is treated as a cancel coming back from the library.
                    // It raises BatchCanceled, not HandleBatchError.
                    if (com_exc.ErrorCode != unchecked((int)0xA0000100)) // not canceled
                    {
                        dispatcher.AsyncInvoke(() => HandleBatchError(com_exc), null);
                    }
                    else
                    {
                        dispatcher.AsyncInvoke(() => BatchCanceled?.Invoke(), null);
                    }
                    return;
                }
                catch (System.Threading.Tasks.TaskCanceledException)
                {
                    // Reached from the explicit cancel checks in process_files, or from a declined
                    // alpha-loss warning if that exception propagates out of loading.
                    dispatcher.AsyncInvoke(() => BatchCanceled?.Invoke(), null);
                    return;
                }
                catch (System.Exception exception)
                {
                    dispatcher.AsyncInvoke(() => HandleBatchError(exception), null);
                    return;
                }
                finally
                {
                    // Undoes the sleep prevention and thread priority changes on every exit from
                    // the try.
                    if (PreventFromEnteringSleep) thread_manager.ResetSleepEnteringPrevention(sleepPreventionId);
                    thread_manager.ResetThreadPriorityToForeground();
                }
            };
            // The previous operation is told to cancel, and this batch runs once its task
            // finishes, whatever that task's outcome.
            if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
            {
                PreviousOperation.SignalCancelation();
                batch_task = PreviousOperation.CurrentTask.ContinueWith((ReentrantTask previous) => processing_action());
            }
            else
            {
                // A task is created and started here only when there is no previous operation, or
                // when that operation has no task.
                batch_task = new System.Threading.Tasks.Task(processing_action);
                batch_task.Start();
            }
        }
        protected virtual void AsyncBeforeApprovalLoop(ref BatchItem[] FilePathCandidateList) { }
        /// <summary>
        /// The default loads metadata and approves every file. PrioterizeRawLoader is passed in but
        /// not read back afterwards.
        /// </summary>
        protected virtual bool ApproveLoading(Uri SourcePath, ImageFileFormat SourceFileFormat, UInt64 FileSize, out bool LoadMetadata, ref bool PrioterizeRawLoader) { LoadMetadata = true; return true; }
        /// <summary>
        /// Only frame 0 is loaded unless the batch target is Gif or Tiff. A 3-frame source saved as
        /// Png keeps just its first frame.
        /// </summary>
        protected virtual bool ApproveLoadingFrame(Uri SourcePath, uint Index, uint Width, uint Height, PixelFormat HDX4PixelFormat, IImageMetadata ImageMetadata) { return destination_format == ImageFileFormat.Gif || destination_format == ImageFileFormat.Tiff || Index == 0; }
        protected virtual void AsyncBeforeJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame) { }
        /// <summary>
        /// Returning false skips the transform, but the frame still goes on to saving.
        /// </summary>
        protected virtual bool ApproveJobExecution(Uri SourcePath, uint Index, IImageFrame ImageFrame, IImageMetadata ImageMetadata, ref IFrameJob FrameJob) { return true; }
        protected virtual void AsyncAfterJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame) { }
        /// <summary>
        /// Asked only while no transmitter exists, so it normally runs once per file.
        /// GlobalMetadata is passed only for Gif. Changing CompressionRatio makes the receiver
        /// build new encoder params.
        /// </summary>
        protected virtual bool ApproveSaving(Uri SourcePath, ref Uri DestinationPath, ImageFileFormat DestinationFileFormat, ref float CompressionRatio, IImageMetadata GlobalMetadata, object Context) { return true; }
        /// <summary>
        /// Returning false drops this frame from the output. Setting BackgroundAlpha asks for alpha
        /// to be flattened onto that color when saving Jpeg.
        /// </summary>
        protected virtual bool ApproveSavingFrame(Uri SourcePath, Uri DestinationPath, uint Index, ref IImageMetadata TheMetadata, ref IImageFrame TheFrame, ref System.Nullable<System.Windows.Media.Color> BackgroundAlpha) { return true; }

        /// <summary>
        /// Handles one file's frames from load through transform to save. OutputStorage and
        /// Transmitter are public so process_files can commit or release them after loading ends.
        /// </summary>
        private class image_receiver : IImageReceiver
        {
            private AsyncBatchProcessor batch_processor;
            private Uri source_path;

            private Uri destination_path;
            object context;
            private ImageFileFormat destination_format;

            /// <summary>
            /// Set by ApproveFrame and used by the ReceiveFrame call that follows for the same
            /// frame.
            /// </summary>
            IImageMetadata last_metadata;
            /// <summary>
            /// Stays null if the global info has not arrived before the first save approval.
            /// </summary>
            IImageMetadata global_metadata = null;
            IParamsContainer compress_params = null;

            int item_number;
            ICallbackHandler save_handler;

            public IMutableStorage OutputStorage;
            public IImageTransmitter Transmitter;

            public image_receiver(AsyncBatchProcessor _batch_processor, int ItemNumber, Uri SourcePath, Uri DestinationPath, ImageFileFormat DestinationFormat, object Context = null)
            {
                batch_processor = _batch_processor;
                source_path = SourcePath;
                destination_path = DestinationPath;
                destination_format = DestinationFormat;
                item_number = ItemNumber;
                context = Context;
                // Quality params are built once per file, and only for Jpeg and Jpeg_xr.
                if (destination_format == ImageFileFormat.Jpeg || destination_format == ImageFileFormat.Jpeg_xr)
                {
                    compress_params = batch_processor.image_processor.CreateEmptyParamsContainer();
                    WPFInterop.EncodeCompressionQuality(compress_params, _batch_processor.compression_quality);
                }
            }


            /// <summary>
            /// Remembers the frame's metadata for ReceiveFrame, then asks ApproveLoadingFrame on
            /// the dispatcher thread.
            /// </summary>
            public bool ApproveFrame(uint Index, uint Width, uint Height, PixelFormat Format, IImageMetadata Metadata, IParamsContainer AdditionalInfo)
            {
                if (batch_processor.user_canceled) return false;
                last_metadata = Metadata;
                return (bool)batch_processor.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => batch_processor.ApproveLoadingFrame(source_path, Index, Width, Height, Format, Metadata)), new object[0]);
            }
            /// <summary>
            /// Each step checks for cancel and returns instead of throwing, leaving process_files
            /// to detect the cancel after loading.
            /// </summary>
            public void ReceiveFrame(uint Index, IImageFrame ImageFrame)
            {
                try
                {
                    if (batch_processor.user_canceled) return;
                    // A per-frame copy, so a job swapped by ApproveJobExecution affects only this
                    // frame.
                    IFrameJob the_job = batch_processor.frame_job;
                    batch_processor.current_stage = ProcessStage.Transforming;
                    if ((bool)batch_processor.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => batch_processor.ApproveJobExecution(source_path, Index, ImageFrame, last_metadata, ref the_job)), new object[0]))
                    {
                        if (batch_processor.user_canceled) return;
                        batch_processor.AsyncBeforeJobExecution(ref last_metadata, ref ImageFrame);
                        the_job.ExecuteInplace(ImageFrame, last_metadata, new callback_handler(batch_processor, null, item_number, ProcessStage.Transforming));
                        batch_processor.AsyncAfterJobExecution(ref last_metadata, ref ImageFrame);
                        if (batch_processor.user_canceled) return;
                    }
                    batch_processor.current_stage = ProcessStage.Saving;
                    // With quality 0.8, a Jpeg target gives 0.8 and a Png target gives 1.
                    float compress_ratio = (destination_format == ImageFileFormat.Jpeg || destination_format == ImageFileFormat.Jpeg_xr) ? batch_processor.compression_quality : 1f;
                    // The output is opened only while Transmitter is null. If ApproveSaving
                    // declines, Transmitter stays null and the same question is asked again for
                    // the next frame.
                    if (Transmitter == null && (bool)batch_processor.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => batch_processor.ApproveSaving(source_path, ref destination_path, destination_format, ref compress_ratio, (destination_format == ImageFileFormat.Gif) ? global_metadata : null, context)), new object[0]))
                    {
                        // If the hook leaves 0.8 unchanged, the prepared params are reused; if it
                        // changes it to 0.6, new Jpeg params are built. For other formats
                        // save_params stays as compress_params.
                        var save_params = compress_params; if (compress_ratio != batch_processor.compression_quality)
                        {
                            if (destination_format == ImageFileFormat.Jpeg || destination_format == ImageFileFormat.Jpeg_xr)
                            {
                                save_params = batch_processor.image_processor.CreateEmptyParamsContainer();
                                WPFInterop.EncodeCompressionQuality(save_params, compress_ratio);
                            }
                        }
                        OutputStorage = batch_processor.storage_manager.OpenFileForWriting(destination_path.LocalPath, UInt32.MaxValue, UInt32.MaxValue, null); // ownership transfered to the sink(Transmitter below)
                        if (batch_processor.user_canceled) return;
                        var stream = OutputStorage.UseStream();
                        // The stream reference is released straight away because only
                        // OutputStorage is kept for later commit or close.
                        try { stream.PutSize(0); }
                        finally { Marshal.ReleaseComObject(stream); }
                        // Kept so the alpha-loss warning below goes through the Saving-stage
                        // handler.
                        save_handler = new callback_handler(batch_processor, destination_path, item_number, ProcessStage.Saving);
                        Transmitter = batch_processor.serializer.SaveToStorage(OutputStorage, destination_format, save_params, save_handler); // ownership also transfered to Transfer below
                        if (batch_processor.user_canceled) return;
                    }
                    if (Transmitter != null)
                    {
                        Nullable<System.Windows.Media.Color> alpha_background = null;
                        if ((bool)batch_processor.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() => batch_processor.ApproveSavingFrame(source_path, destination_path, Index, ref last_metadata, ref ImageFrame, ref alpha_background)), new object[0]))
                        {
                            uint width, height, bitsPerPixel;
                            PixelFormat pixel_format;
                            ImageFrame.GetMetrics(out width, out height, out bitsPerPixel, out pixel_format);
                            // Applies only to plain Jpeg, only when the hook supplied a background
                            // color, and only when the frame has an alpha channel.
                            if (alpha_background != null && destination_format == ImageFileFormat.Jpeg && WPFInterop.HasAlphaChannel(pixel_format))
                            {
                                // The warning is declined either by HandleWarning or because
                                // cancel is already set, and either way the file is abandoned as
                                // canceled.
                                if (!save_handler.HandleWarning("warning: alpha channel loss", ResultCode.WarningAlphaLoss, null)) throw new System.Threading.Tasks.TaskCanceledException();
                                ImageFrame = WPFInterop.ReduceAlphaChannel(batch_processor.image_processor, ImageFrame, alpha_background.Value);
                            }
                            Transmitter.AddFrame(last_metadata, ImageFrame, null);
                        }
                        if (batch_processor.user_canceled) return;
                    }
                }
                finally { Marshal.ReleaseComObject(ImageFrame); } // must-release since ownership is always ours
            }

            /// <summary>
            /// Stores the metadata that a Gif save approval later receives as GlobalMetadata.
            /// </summary>
            public void ReceiveGlobalInfo(uint TotalFrameCount, IImageMetadata GlobalMetadata)
            {
                global_metadata = GlobalMetadata;
            }
        }

        /// <summary>
        /// A later StartProcessing reads this to chain its work after this batch.
        /// </summary>
        public ReentrantTask CurrentTask { get { return batch_task; } }

        // Cancel
        public void SignalCancelation() { user_canceled = true; }

        public IHDX4ImageProcessor2 TheImageProcessor { get { return image_processor; } }
    }
}
