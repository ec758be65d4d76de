/*
 * Reads metadata and thumbnails for a list of image files on a background task and reports each
 * result, and the end of the run, through events raised on the dispatcher thread.
 * ExtractMetaThumbnails queues a run; UpdateTask makes two passes over the files, and
 * ExtractThumbnails does the per-file work and error handling. A run that starts while another is
 * queued is chained after it, so runs never overlap on the shared serializer and storage manager.
 * The volatile UserCanceled flag is shared between the UI side (SignalCancelation, error approval)
 * and the worker, which checks it between steps and through ProgressHandler.
 */
using System;
using System.Collections.Generic;
using LORRONIX.ImageProcessor2.Interop;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using LORRONIX.Tools;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using SyreFen;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Threading;

namespace LORRONIX.ImageProcessor2
{
   public abstract partial class AsyncMetaThumbnailExtractor : CancelableOperation
   {
      /// <summary>
      /// Used to marshal every event invocation and error query from the worker task back to the
      /// dispatcher thread.
      /// </summary>
      protected SafeDispatcher                dispatcher;
      private IHDX4ImageProcessor2            TheProcessor;
      /// <summary>
      /// Created once in the constructor and reused by every run, which is why runs are chained
      /// rather than started in parallel.
      /// </summary>
      protected IImageSerializer              serializer;
      protected IStorageManager               storage_manager;
      /// <summary>
      /// Holds the last task in the chain; each new run is appended to it.
      /// </summary>
      private Task                            ExtractionTask;
      /// <summary>
      /// Volatile because it is written on the dispatcher thread and read on the worker task
      /// between steps.
      /// </summary>
      private volatile bool                   UserCanceled;

      #region Event-Handler

      public delegate void                    ExtractionEndHandler(object Tag);
      /// <summary>
      /// Backing fields for the events below; they are read at the moment a posted callback runs,
      /// so a handler removed after posting is not called.
      /// </summary>
      private ThumbnailExtractedHandler       ThumbnailExtractedHandlers;
      private MetadataExtractedHandler        MetadataExtractedHandlers;
      private ExtractionEndHandler            ExtractionCompletedHandlers;
      private ExtractionEndHandler            ExtractionCanceledHandlers;

      #endregion

      [MethodImpl(MethodImplOptions.NoInlining)]
      public AsyncMetaThumbnailExtractor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor)
      {
         // The processor is stored before the factory calls so that TheImageProcessor is usable by
         // derived code once construction completes.
         TheProcessor = ImageProcessor;
         dispatcher = Dispatcher;
         serializer = ImageProcessor.CreateImageSerializer();
         storage_manager = ImageProcessor.CreateStorageManager();
      }

      private partial class ProgressHandler : IImageProcessor2ProgressCallback
      {
         /// <summary>
         /// Lets the processor's callbacks see the extractor's cancel flag.
         /// </summary>
         private AsyncMetaThumbnailExtractor Owner;

         [MethodImpl(MethodImplOptions.NoInlining)]
         public override bool HandleProgress(float Progress)
         {
            // Returns false once cancellation is requested, true otherwise, so a long extraction
            // learns of a cancel without waiting for the next check in ExtractThumbnails.
            if (Owner.UserCanceled)
            {
               return false;
            }
            return true;
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         public override bool HandleWarning(string WarningText,
            ResultCode WarningReason, IParamsContainer DetailInfo)
         {
            if (Owner.UserCanceled)
            {
               return false;
            }
            return true;
         }
      } // class ProgressHandler

      /// <summary>
      /// Per-file state for one run; a flag set to true means that kind of data is no longer
      /// wanted, either because no handler exists or because it was already delivered.
      /// </summary>
      private struct WBitmapExtractionResult
      {
         public Uri FilePath;
         public bool HasMetadata;
         public bool HasThumbnail;
      } // struct WBitmap Extraction Result

      /// <summary>
      /// Extracts thumbnails asynchronous on another thread.
      /// </summary>
      /// <param name="Tag">An object which can be used to identify extraction operations</param>
      /// <param name="FilePathList">Collection of pictures to extract</param>
      /// <param name="MaxWidthHeight">Maximum thumbnail size</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void ExtractMetaThumbnails(object Tag,
         Uri[] FilePathList, uint MaxWidthHeight, bool HasBackgroundPriority = true)
      {
         // Cleared here, before the run is queued, so a cancel from an earlier run does not stop
         // this one.
         UserCanceled = false;

         // Handler presence is captured now; handlers added after this call do not cause extra
         // extraction in this run.
         bool has_event_meta = (MetadataExtractedHandlers != null);
         bool has_event_thums = (ThumbnailExtractedHandlers != null);

         if (!(has_event_thums || has_event_meta))
         {
            // With no metadata or thumbnail handler, no run would deliver any result, so the call
            // is refused.
            throw new InvalidOperationException();
         }

         Action extraction = delegate ()
         {
            UpdateTask(Tag, FilePathList, MaxWidthHeight, HasBackgroundPriority,
               has_event_meta, has_event_thums);
         };

         // The first call starts a task; later calls use ContinueWith, which runs after the
         // previous task ends, whether it completed, faulted or was canceled.
         if(ExtractionTask == null)
         {
            ExtractionTask = new Task(extraction);
            ExtractionTask.Start();
         }
         else
         {
            // Task-chain
            ExtractionTask = ExtractionTask.ContinueWith((e) =>
            {
               extraction();
            });
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private bool ExtractThumbnails(object Tag, WBitmapExtractionResult[] Items,
         ProgressHandler ProgHandler, uint MaxWidthHeight, bool FirstPass)
      {
         // Items is an array of structs, so assigning Items[index].HasMetadata changes the array
         // element itself and the change is visible to the next pass.
         for (int index = 0; index < Items.Length; index++)
         {
            try
            {
               // Cancel is checked before the file, after the extraction call and after posting
               // results, and each stop posts exactly one end event before returning false.
               if (UserCanceled)
               {
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     HandleExtractionEnd(Tag);
                  }), null);
                  return false;
               }

               IImageMetadata meta = null;
               bool extract_meta = !Items[index].HasMetadata;
               bool extract_thum = !Items[index].HasThumbnail;
               // An empty metadata container is made only when metadata is still wanted; otherwise
               // null is passed to the serializer.
               if (extract_meta)
               {
                  meta = TheImageProcessor.CreateEmptyImageMetadata();
               }

               Uri file_path = Items[index].FilePath;

               IImageFrame image = null;
               if (extract_meta || extract_thum)
               {
                  image = serializer.ExtractThumbnailFromFile(file_path.LocalPath, TheImageProcessor,
                     storage_manager, meta, ProgHandler, MaxWidthHeight, FirstPass, null);

                  if (UserCanceled)
                  {
                     dispatcher.AsyncInvoke(new Action(delegate ()
                     {
                        HandleExtractionEnd(Tag);
                     }), null);
                     return false;
                  }
               }

               // Metadata counts as delivered only if it holds at least one entry; an empty result
               // leaves the flag false so the second pass tries again.
               if (extract_meta && meta.CountData() > 0)
               {
                  Items[index].HasMetadata = true;
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     MetadataExtractedHandlers?.Invoke(Tag, file_path, meta);
                  }), null);
               }
               if (extract_thum && image != null)
               {
                  Items[index].HasThumbnail = true;

                  // Converts the frame to a WriteableBitmap at 96 by 96 DPI on the worker;
                  // UnlockForGui is deferred to the posted callback so it runs on the dispatcher
                  // thread.
                  WPFInterop.LockedWBitmap Thumb = WPFInterop.CreateWBitmap(dispatcher,
                     TheImageProcessor, image, new WPFInterop.Resolution(96, 96), 16UL * 1024 * 1024);

                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     ThumbnailExtractedHandlers?.Invoke(Tag, file_path, Thumb.UnlockForGui());
                  }), null);
               }
               if (UserCanceled)
               {
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     HandleExtractionEnd(Tag);
                  }), null);
                  return false;
               }
            }
            catch (COMException e)
            {
               // This error code ends the pass at once. It does not ask the handler; the end event
               // posted for it reports the stop.
               if (e.ErrorCode == AsyncJobExecutor.CanceledErrorCode)
               {
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     HandleExtractionEnd(Tag);
                  }), null);
                  return false;
               }

               // Invoke blocks the worker until the derived HandleExtractionError answers on the
               // dispatcher thread; true skips this file and goes on with the next, false stops
               // the run.
               if (!(bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                  HandleExtractionError(Tag, (uint)index, Items[index].FilePath, e)), new object[0]))
               {
                  // Setting the flag makes HandleExtractionEnd raise ExtractionCanceled instead of
                  // ExtractionCompleted, and makes any later callback return false.
                  this.UserCanceled = true;
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     HandleExtractionEnd(Tag);
                  }), null);
                  return false;
               }
            }
            catch (Exception e)
            {
               // Every other exception takes the same approve-or-stop path as a COMException with
               // a different code.
               if (!(bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                  HandleExtractionError(Tag, (uint)index, Items[index].FilePath, e)), new object[0]))
               {
                  this.UserCanceled = true;
                  dispatcher.AsyncInvoke(new Action(delegate ()
                  {
                     HandleExtractionEnd(Tag);
                  }), null);
                  return false;
               }
            }
         }

         // Reached only when every item was visited without a stop; UpdateTask uses this to decide
         // whether to post the completion event.
         return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void UpdateTask(object Tag, Uri[] FilePathList, uint MaxWidthHeight,
         bool HasBackgroundPriority, bool HasMetadataHandler, bool HasThumbnailHandler)
      {
         // The same processor object is cast to IBackgroundThreadManager to lower and later
         // restore the priority of the worker thread.
         IBackgroundThreadManager threadManager = null;
         if (HasBackgroundPriority)
         {
            threadManager = (IBackgroundThreadManager)TheImageProcessor;
            threadManager.SetThreadPriorityAsBackgroundWorker();
         }

         try
         {
            // One handler instance serves both passes.
            ProgressHandler prog_handler = new ProgressHandler(this, 2u);

            WBitmapExtractionResult[] results = new WBitmapExtractionResult[FilePathList.Length];

            for (int index = 0; index < results.Length; index++)
            {
               results[index].FilePath = FilePathList[index];
               // A kind with no handler is marked done up front. Example: only ThumbnailExtracted
               // is subscribed, so HasMetadata is true for every item and no metadata container is
               // ever made.
               results[index].HasMetadata = !HasMetadataHandler;
               results[index].HasThumbnail = !HasThumbnailHandler;
            }

            // Pass one calls the serializer with FirstPass true; a false result means the pass
            // already posted the end event, so nothing more is posted here.
            if (!ExtractThumbnails(Tag, results, prog_handler, MaxWidthHeight, true))
            {
               return;
            }

            // Pass two revisits only items whose flags are still false, calling the serializer
            // with FirstPass false.
            if (ExtractThumbnails(Tag, results, prog_handler, MaxWidthHeight, false))
            {
               // Call at last
               dispatcher.AsyncInvoke(new Action(delegate ()
               {
                  HandleExtractionEnd(Tag);
               }), null);
            }
         }
         finally
         {
            // Restored in finally so an exception from either pass does not leave the thread at
            // background priority.
            if (threadManager != null)
            {
               threadManager.ResetThreadPriorityToForeground();
            }
         }
      }

      public delegate void MetadataExtractedHandler(object Tag, Uri FilePath, IImageMetadata Metadata);
      public delegate void ThumbnailExtractedHandler(object Tag, Uri FilePath, WriteableBitmap Thumbnail);

      public event ThumbnailExtractedHandler  ThumbnailExtracted
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         add
         {
            // Lock-free add: read the field, combine, and swap in the result only if the field
            // still holds what was read. Example: two threads both read A; one swaps in A+X, the
            // other's CompareExchange then returns A+X, not A, so it loops and builds A+X+Y.
            ThumbnailExtractedHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ThumbnailExtractedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ThumbnailExtractedHandler)Delegate.Combine(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ThumbnailExtractedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         remove
         {
            // Same compare-and-swap loop as add, with Delegate.Remove; removing a handler that is
            // not subscribed leaves the list unchanged.
            ThumbnailExtractedHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ThumbnailExtractedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ThumbnailExtractedHandler)Delegate.Remove(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ThumbnailExtractedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }
      }

      public event MetadataExtractedHandler   MetadataExtracted
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         add
         {
            MetadataExtractedHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.MetadataExtractedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (MetadataExtractedHandler)Delegate.Combine(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.MetadataExtractedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         remove
         {
            MetadataExtractedHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.MetadataExtractedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (MetadataExtractedHandler)Delegate.Remove(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.MetadataExtractedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void HandleExtractionEnd(object e)
      {
         // The field is copied into a local so the null check and the call use the same delegate
         // even if a subscriber changes it meanwhile.
         ExtractionEndHandler handlers;

         if (UserCanceled)
         {
            handlers = this.ExtractionCanceledHandlers;
         }
         else
         {
            handlers = this.ExtractionCompletedHandlers;
         }

         if (handlers != null)
         {
            handlers(e);
         }
      }

      public event
         ExtractionEndHandler ExtractionCompleted
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         add
         {
            ExtractionEndHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ExtractionCompletedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ExtractionEndHandler)Delegate.Combine(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ExtractionCompletedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         remove
         {
            ExtractionEndHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ExtractionCompletedHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ExtractionEndHandler)Delegate.Remove(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ExtractionCompletedHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }
      }

      public event
         ExtractionEndHandler ExtractionCanceled
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         add
         {
            ExtractionEndHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ExtractionCanceledHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ExtractionEndHandler)Delegate.Combine(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ExtractionCanceledHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }

         [MethodImpl(MethodImplOptions.NoInlining)]
         remove
         {
            ExtractionEndHandler prev_hand, new_hand, comp_hand;

            prev_hand = this.ExtractionCanceledHandlers;

            do
            {
               comp_hand = prev_hand;

               new_hand = (ExtractionEndHandler)Delegate.Remove(comp_hand, value);

               prev_hand = System.Threading.Interlocked.CompareExchange(ref this.ExtractionCanceledHandlers,
                  new_hand, comp_hand);
            }
            while (prev_hand != comp_hand);
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SignalCancelation()
      {
         // Only sets the flag; the worker stops at its next check or when a progress or warning
         // callback returns false, and then posts ExtractionCanceled.
         UserCanceled = true;
      }

      public IHDX4ImageProcessor2 TheImageProcessor
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            return TheProcessor;
         }
      }

      /// <summary>
      /// The last task in the chain, so it ends only after every run queued before it has ended.
      /// </summary>
      public Task CurrentTask
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            return ExtractionTask;
         }
      }


      /// <summary>
      /// Called on the dispatcher thread for each failed file with its index in the run's list;
      /// return true to continue with the next file or false to cancel the run.
      /// </summary>
      protected abstract bool HandleExtractionError(object Tag,
         uint Index, Uri FilePath, Exception Error);
   } // class AsyncMetaThumbnailExtractor
} // namespace LORRONIX.ImageProcessor2
