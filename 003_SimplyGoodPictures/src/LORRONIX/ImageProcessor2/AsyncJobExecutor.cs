/*
 * Runs an image-processing frame job on a background task and delivers its results through a
 * dispatcher, along with progress, warnings, success, cancellation and errors. A job starts
 * through StartInplaceExecution, where the job changes the source frame itself, or
 * StartExternExecution, where the job writes into a new frame sized by a trial run. Each start
 * signals any previous operation to cancel and chains behind its task. After the job,
 * ReceiveArguments builds the requested bitmap and thumbnail, passes them to ReceiveResult on the
 * dispatcher, then queues RaiseCompletion. The volatile cancelRequested flag is shared by the
 * worker, the callback handler and dispatcher code, and RaiseCompletion clears it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using LORRONIX.ImageProcessor2.Interop;

namespace LORRONIX.ImageProcessor2
{
	public abstract partial class AsyncJobExecutor : CancelableOperation
	{
		/// <summary>
		/// COM error code that both start methods treat as a requested stop: it leads to
		/// RaiseCompletion rather than HandleError.
		/// </summary>
		internal const int CanceledErrorCode = unchecked((int)0xA0000200);

		protected SafeDispatcher dispatcher;
		private readonly IHDX4ImageProcessor2 ImageProcessor;

		private readonly IFrameJob FrameJob;
		private readonly IImageFrame FrameObject;
		private readonly IImageMetadata Metadata;

		/// <summary>
		/// Passed to every FrameJob call; it routes the job's progress and warning callbacks back
		/// through this executor's flag and events.
		/// </summary>
		protected ICallbackHandler handler;
		/// <summary>
		/// Set by SignalCancelation or by a refused warning, and read from worker, job-callback and
		/// dispatcher threads, hence volatile; RaiseCompletion and the error paths reset it so the
		/// executor can run again.
		/// </summary>
		private volatile bool cancelRequested;

		/// <summary>
		/// True only when the bitmap constructor created FrameObject; StartExternExecution releases
		/// that frame and clears this.
		/// </summary>
		private bool ownsFrameObject;

		/// <summary>
		/// Task of the latest start, exposed as CurrentTask so a following operation can chain
		/// behind it.
		/// </summary>
		private Task queueingTask;
		/// <summary>
		/// A value of 0 passed to either constructor becomes WPFInterop.DefaultMaxBitmapSize.
		/// </summary>
		private ulong MaxBitmapSize;

		private WPFInterop.ProgressHandler TransformationProgressedEvent;
		private WPFInterop.CompletionHandler TransformationSucceededEvent;
		private WPFInterop.CompletionHandler TransformationCanceledEvent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AsyncJobExecutor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IFrameJob FrameJob, IImageFrame FrameObject, IImageMetadata Metadata = null, ulong MaxBitmapSize = 0, uint MaxInternalThreads = 16, uint msCallbackInterval = 200)
		{
			this.FrameObject = FrameObject;
			this.Metadata = Metadata;

			this.handler = new ICHandler(this, MaxInternalThreads, msCallbackInterval);
			this.dispatcher = Dispatcher;

			this.ImageProcessor = ImageProcessor;

			this.FrameJob = FrameJob;

			this.MaxBitmapSize = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AsyncJobExecutor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IFrameJob FrameJob, System.Windows.Media.Imaging.WriteableBitmap Bitmap, IImageMetadata Metadata = null, ulong MaxBitmapSize = 0, uint MaxInternalThreads = 16, uint msCallbackInterval = 200)
		{
			this.handler = new ICHandler(this, MaxInternalThreads, msCallbackInterval);
			this.dispatcher = Dispatcher;

			this.ImageProcessor = ImageProcessor;

			// Lock keeps BackBuffer valid while the frame is created over it; the byte size is
			// stride times height in ulong, e.g. stride 16000 by 3000 rows gives 48,000,000
			// without int overflow.
			Bitmap.Lock();
			try
			{
				this.FrameObject = ImageProcessor.CreateImageFrameFromBuffer((UIntPtr)((ulong)Bitmap.BackBufferStride * (uint)Bitmap.PixelHeight), Bitmap.BackBuffer, (uint)Bitmap.BackBufferStride, (uint)Bitmap.PixelWidth, (uint)Bitmap.PixelHeight, WPFInterop.ToHDX4Format(Bitmap.Format));
				this.ownsFrameObject = true;
			}
			finally
			{
				Bitmap.Unlock();
			}
			this.FrameJob = FrameJob;

			this.Metadata = Metadata;

			this.MaxBitmapSize = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
		}

		public Task CurrentTask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return queueingTask; }
		}

		/// <summary>
		/// Runs on the dispatcher and fires exactly one of the canceled or succeeded events, chosen
		/// by the flag, then clears the flag for the next run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseCompletion()
		{
			if (cancelRequested)
			{
				if (TransformationCanceledEvent != null)
				{
					TransformationCanceledEvent();
				}
			}
			else
			{
				WPFInterop.CompletionHandler succeeded = TransformationSucceededEvent;
				if (succeeded != null)
				{
					succeeded();
				}
			}
			cancelRequested = false;
		}

		/// <summary>
		/// Runs on the worker thread after the job. The full bitmap is built on a separate task
		/// while the thumbnail is built here, then this waits for the bitmap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReceiveArguments(ApprovalOptions Approval, uint ThumbnailSize, IImageFrame Frame, IImageMetadata FrameMetadata)
		{
			if (cancelRequested)
			{
				dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
				return;
			}

			AsyncBeforeReceive(ref FrameMetadata, ref Frame);

			Frame.GetMetrics(out uint Width, out uint Height, out uint BitsPerPixel, out PixelFormat Format);

			WPFInterop.Resolution FrameResolution = new ResolutionReader(FrameMetadata).Resolution;

			/* Convert image IImageFrame into WriteableBitmap for WPF user control */
			Task<WPFInterop.LockedWBitmap> bitmapTask = new Task<WPFInterop.LockedWBitmap>(() =>
			{
				if ((Approval & ApprovalOptions.Bitmap) != 0)
				{
					return WPFInterop.CreateWBitmap(dispatcher, ImageProcessor, Frame, FrameResolution, MaxBitmapSize);
				}
				return null;
			});
			bitmapTask.Start();

			WPFInterop.LockedWBitmap Thumbnail = null;
			if ((Approval & ApprovalOptions.Thumbnail) != 0)
			{
				Thumbnail = WPFInterop.CreateThumbnail(dispatcher, ImageProcessor, Frame, FrameResolution, ThumbnailSize);
			}

			// Blocks until the bitmap task ends; a failure there surfaces as an AggregateException
			// and reaches the caller's general catch.
			WPFInterop.LockedWBitmap FrameBitmap = bitmapTask.Result;

			// Synchronous Invoke, so ReceiveResult has returned before completion is queued; the
			// flag is checked again because a cancel may arrive during conversion.
			dispatcher.Invoke(() =>
			{
				if (!cancelRequested)
				{
					ReceiveResult(FrameMetadata, (Approval & ApprovalOptions.Frame) != 0 ? Frame : null, FrameBitmap != null ? FrameBitmap.UnlockForGui() : null, Thumbnail != null ? Thumbnail.UnlockForGui() : null);
				}
			});

			// Queued even after a cancel during conversion, in which case the canceled event fires
			// instead of succeeded.
			dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
		}

		/// <summary>
		/// Called on the dispatcher with null for each part whose ApprovalOptions flag was not
		/// requested.
		/// </summary>
		protected abstract void ReceiveResult(IImageMetadata Metadata, IImageFrame ImageFrame, System.Windows.Media.Imaging.WriteableBitmap Bitmap, System.Windows.Media.Imaging.WriteableBitmap Thumbnail);

		protected abstract void HandleError(Exception Error);

		/// <summary>
		/// With a running previous operation, it is told to cancel and this operation continues
		/// after its task whether that task succeeded, faulted or was canceled; otherwise a new
		/// task starts at once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QueuePreviousTask(CancelableOperation PreviousOperation, Action Operation)
		{
			if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
			{
				PreviousOperation.SignalCancelation();
				this.queueingTask = PreviousOperation.CurrentTask.ContinueWith(x => Operation());
			}
			else
			{
				this.queueingTask = new Task(Operation);
				this.queueingTask.Start();
			}
		}


		/// <summary>
		/// The job changes FrameObject and Metadata in place, and those same objects are then
		/// converted and delivered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartInplaceExecution(CancelableOperation PreviousOperation, uint ThumbnailSize, ApprovalOptions Approval = ApprovalOptions.Everything)
		{
			Action operation = () =>
			{
				try
				{
					// A cancel that arrived before the task ran skips the job but still raises
					// completion, so listeners get the canceled event.
					if (cancelRequested)
					{
						dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
						return;
					}

					FrameJob.ExecuteInplace(FrameObject, Metadata, handler);

					ReceiveArguments(Approval, ThumbnailSize, FrameObject, Metadata);
				}
				catch (COMException err)
				{
					// A COM failure carrying the cancel code is a requested stop, so it is
					// reported as a completion, not as an error.
					if (err.ErrorCode != CanceledErrorCode)
					{
						dispatcher.AsyncInvoke(new Action(() => HandleError(err)), null);
						// RaiseCompletion is not queued on the error path, so the flag is cleared
						// here instead.
						cancelRequested = false;
					}
					else
					{
						dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
					}
				}
				catch (Exception err)
				{
					dispatcher.AsyncInvoke(new Action(() => HandleError(err)), null);
					cancelRequested = false;
				}
			};

			this.QueuePreviousTask(PreviousOperation, operation);
		}

		/// <summary>
		/// TestExecute reports the output size and format, a frame of that shape and empty metadata
		/// are created, and the job clones its result into them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartExternExecution(CancelableOperation PreviousOperation, uint ThumbnailSize, ApprovalOptions Approval = ApprovalOptions.Everything)
		{
			Action operation = () =>
			{
				IImageFrame frame = null;
				try
				{
					if (cancelRequested)
					{
						dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
						return;
					}

					FrameJob.TestExecute(FrameObject, Metadata, out uint Width, out uint Height, out PixelFormat Format);

					frame = ImageProcessor.CreateImageFrame(Width, Height, Format);

					var destinationMetadata = ImageProcessor.CreateEmptyImageMetadata();

					FrameJob.ExecuteClone(FrameObject, Metadata, frame, destinationMetadata, handler);

					ReceiveArguments(Approval, ThumbnailSize, frame, destinationMetadata);

					// An approved frame was handed to ReceiveResult, so clearing the local keeps
					// the finally block from releasing it; an unapproved frame is released there.
					if ((Approval & ApprovalOptions.Frame) != 0)
					{
						frame = null;
					}
				}
				catch (COMException err)
				{
					if (err.ErrorCode != CanceledErrorCode)
					{
						dispatcher.AsyncInvoke(new Action(() => HandleError(err)), null);
						cancelRequested = false;
						// Rethrowing faults this task after the error is posted; an operation
						// chained behind it still runs.
						throw;
					}
					dispatcher.AsyncInvoke(new Action(RaiseCompletion), null);
				}
				catch (Exception err)
				{
					dispatcher.AsyncInvoke(new Action(() => HandleError(err)), null);
					cancelRequested = false;
				}
				finally
				{
					if (frame != null) Marshal.ReleaseComObject(frame);
					// Only the bitmap constructor sets ownsFrameObject. The frame wrapping the
					// bitmap's buffer is released once the job has used it, and only once.
					if (ownsFrameObject) Marshal.ReleaseComObject(FrameObject);
					ownsFrameObject = false;
				}
			};

			this.QueuePreviousTask(PreviousOperation, operation);
		}

		/// <summary>
		/// Only sets the flag; the worker checks it before the job and during delivery, and the
		/// callback handler then returns false to the job.
		/// </summary>
		public void SignalCancelation()
		{
			cancelRequested = true;
		}
		public IHDX4ImageProcessor2 TheImageProcessor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ImageProcessor; }
		}

		/// <summary>
		/// Hook on the worker thread before conversion; an override may replace the frame or
		/// metadata through the ref parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void AsyncBeforeReceive(ref IImageMetadata Metadata, ref IImageFrame ImageFrame)
		{

		}

		/// <summary>
		/// Runs on the dispatcher; returning false sets the cancel flag. The default lets every
		/// warning pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool HandleWarning(string Message, ResultCode WarningCode)
		{
			return true;
		}

		/// <summary>
		/// Lock-free add and remove: the compare-exchange loop retries when another thread changed
		/// the field between the read and the swap, so no subscription is lost. The two completion
		/// events below follow the same pattern.
		/// </summary>
		public event WPFInterop.ProgressHandler TransformationProgressed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				WPFInterop.ProgressHandler oldHandler;
				WPFInterop.ProgressHandler currentHandler = TransformationProgressedEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.ProgressHandler newHandler = (WPFInterop.ProgressHandler)Delegate.Combine(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationProgressedEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				WPFInterop.ProgressHandler oldHandler;
				WPFInterop.ProgressHandler currentHandler = TransformationProgressedEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.ProgressHandler newHandler = (WPFInterop.ProgressHandler)Delegate.Remove(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationProgressedEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}

		public event WPFInterop.CompletionHandler TransformationSucceeded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				WPFInterop.CompletionHandler oldHandler;
				WPFInterop.CompletionHandler currentHandler = TransformationSucceededEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.CompletionHandler newHandler = (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationSucceededEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				WPFInterop.CompletionHandler oldHandler;
				WPFInterop.CompletionHandler currentHandler = TransformationSucceededEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.CompletionHandler newHandler = (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationSucceededEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}

		public event WPFInterop.CompletionHandler TransformationCanceled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				WPFInterop.CompletionHandler oldHandler;
				WPFInterop.CompletionHandler currentHandler = TransformationCanceledEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.CompletionHandler newHandler = (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationCanceledEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				WPFInterop.CompletionHandler oldHandler;
				WPFInterop.CompletionHandler currentHandler = TransformationCanceledEvent;
				do
				{
					oldHandler = currentHandler;
					WPFInterop.CompletionHandler newHandler = (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value);
					currentHandler = Interlocked.CompareExchange(ref TransformationCanceledEvent, newHandler, oldHandler);
				} while (currentHandler != oldHandler);
			}
		}

		private partial class ICHandler : CallbackHandlerBase
		{
			/// <summary>
			/// Executor whose cancel flag, events and dispatcher this handler uses.
			/// </summary>
			private AsyncJobExecutor executor;

			/// <summary>
			/// Called from the job; the blocking Invoke lets the dispatcher-side decision return to
			/// the job synchronously, and a pending cancel answers false without a dispatcher round
			/// trip.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Container)
			{
				if (executor.cancelRequested)
				{
					return false;
				}

				return (bool)executor.dispatcher.Invoke(new WPFInterop.WarningHandler(OnWarning), new object[] { Message, WarningCode });
			}

			/// <summary>
			/// Progress is posted asynchronously so the job is not held up by the UI; returns false
			/// once cancellation is requested.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool HandleProgress(float ProgressPercent)
			{
				if (!executor.cancelRequested)
				{
					executor.dispatcher.AsyncInvoke(new Action(() =>
					{
						if (executor.TransformationProgressedEvent != null)
						{
							executor.TransformationProgressedEvent(ProgressPercent);
						}
					}), null);
					return true;
				}
				return false;
			}

			/// <summary>
			/// Runs on the dispatcher; the flag is checked again because a cancel may arrive while
			/// this call is queued, and a refusal sets it so later callbacks and completion report
			/// cancellation.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool OnWarning(string Message, ResultCode WarningCode)
			{
				if (executor.cancelRequested)
				{
					return false;
				}

				bool proceed = executor.HandleWarning(Message, WarningCode);
				if (!proceed)
				{
					executor.cancelRequested = true;
				}
				return proceed;
			}
		}
	}
}
