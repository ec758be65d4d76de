/*
 * Writes a sequence of image frames to a storage target on a chain of background tasks and reports
 * progress, warnings, errors and the outcome back through a dispatcher. The calls must come in
 * order: StartSaving creates the first task, then SendFrame or SendBitmap add frames, then Finish
 * writes them. Each of these calls appends a continuation to CurrentTask, so the steps run one
 * after another and share FramesQueue and the storage without locks. Any step that finds the
 * previous task canceled or faulted throws again, so one failure stops every later step. A
 * volatile cancel flag is checked between steps; CheckCanceled closes owned storage, posts
 * SavingCanceled and ends the chain.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LORRONIX.ImageProcessor2.Interop;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using PixelFormat = LORRONIX.ImageProcessor2.Interop.PixelFormat;


namespace LORRONIX.ImageProcessor2
{
	public abstract partial class AsyncImageSaver : CancelableOperation
	{
		
		/// <summary>
		/// Every call into HandleError and into the public events goes through this dispatcher, so
		/// handlers never run on the saving task's thread.
		/// </summary>
		protected SafeDispatcher dispatcher;
		private IHDX4ImageProcessor2 imageProcessor;
		private IImageSerializer imageSerializer;
		private ImageFileFormat fileFormat;
		private float compressionRatio;
		private IMutableStorage storage;
		private IImageMetadata globalMetadata;
		/// <summary>
		/// Set by SignalCancelation, by OnWarning or by a declined alpha warning, and read on the
		/// worker thread, so it is volatile.
		/// </summary>
		private volatile bool canceled;
		/// <summary>
		/// When true the saver opened the storage itself and closes it on cancel or error, or
		/// commits it on success; a caller-supplied storage is never closed here.
		/// </summary>
		private bool ownsStorage;
		private uint maxInternalThreads;

		private uint msCallbackInterval;
		protected ICallbackHandler handler;
		/// <summary>
		/// Holds the last task in the chain; each public call replaces it with a continuation of
		/// itself, and null means StartSaving has not run.
		/// </summary>
		private Task TheCurrentTask;
		/// <summary>
		/// Frames wait here until Finish; nothing is dequeued before that, so the count only grows
		/// while frames are being sent.
		/// </summary>
		private Queue<PendingFrame> FramesQueue;
		private FrameTransmissionHandler m_FrameTransmitted;
		private WPFInterop.ProgressHandler m_SavingProgressed;
		private WPFInterop.CompletionHandler m_SavingSucceeded;
		private WPFInterop.CompletionHandler m_SavingCanceled;

		/// <summary>
		/// Called through the dispatcher after owned storage has been closed; the exception comes
		/// from whichever step failed.
		/// </summary>
		protected abstract void HandleError(Exception Error);
		
		public Task CurrentTask { get => TheCurrentTask; }
		
		/// <summary>
		/// The caller supplies and keeps ownership of the storage, and ownsStorage stays false.
		/// </summary>
		public AsyncImageSaver(SafeDispatcher Dispatcher,
			IHDX4ImageProcessor2 ImageProcessor, IImageSerializer ImageSerializer, ImageFileFormat ImageFileFormat,
			float CompressionRatio, IMutableStorage DataStorage, uint MaxInternalThreads = 2,
			uint msCallbackInterval = 200, IImageMetadata GlobalMetadata = null)
		{
			dispatcher = Dispatcher;
			
			imageProcessor = ImageProcessor;
			imageSerializer = ImageSerializer;
			fileFormat = ImageFileFormat;
			compressionRatio = CompressionRatio;
			storage = DataStorage;
			maxInternalThreads = MaxInternalThreads;
			FramesQueue = new Queue<PendingFrame>();
			this.msCallbackInterval = msCallbackInterval;
			globalMetadata = GlobalMetadata;
		}

		
		/// <summary>
		/// Opens the file at FilePath for writing and owns it, takes the serializer from the
		/// processor, picks the file format from the path, and uses two internal threads.
		/// </summary>
		public AsyncImageSaver(SafeDispatcher Dispatcher,
			IHDX4ImageProcessor2 ImageProcessor,
			float CompressionRatio, Uri FilePath, uint msCallbackInterval = 200,
			IImageMetadata GlobalMetadata = null)
		{
			this.ownsStorage = true;
			this.maxInternalThreads = 2;
			storage = ((IStorageManager)ImageProcessor.CreateStorageManager()).OpenFileForWriting(FilePath.LocalPath, uint.MaxValue, uint.MaxValue, null);
			dispatcher = Dispatcher;
			
			imageProcessor = ImageProcessor;
			imageSerializer = ImageProcessor.CreateImageSerializer();
			fileFormat = WPFInterop.GetFormatFromPath(FilePath.LocalPath);
			compressionRatio = CompressionRatio;
			FramesQueue = new Queue<PendingFrame>();
			this.msCallbackInterval = msCallbackInterval;
			globalMetadata = GlobalMetadata;
		}
				
		private void OnSavingCanceled()
		{
			if (m_SavingCanceled != null)
			{
				m_SavingCanceled();
			}
		}

		/// <summary>
		/// The delegate is copied to a local first, so a handler removed on another thread between
		/// the null test and the call cannot cause a null call.
		/// </summary>
		private void OnSavingSucceeded()
		{
			WPFInterop.CompletionHandler savingSucceeded = this.m_SavingSucceeded;
			if (savingSucceeded == null)
			{
				return;
			}
			savingSucceeded();
		}

		private void OnFrameTransmitted(uint Index, IImageFrame ImageFrame, IImageMetadata Metadata)
		{
			FrameTransmissionHandler frameTransmitted = this.m_FrameTransmitted;
			if (frameTransmitted == null)
			{
				return;
			}
			frameTransmitted(Index, ImageFrame, Metadata);
		}

		/// <summary>
		/// Does nothing until cancel is requested; after that each call closes owned storage, posts
		/// SavingCanceled and throws, which marks the current task faulted so later continuations
		/// stop.
		/// </summary>
		private void CheckCanceled()
		{
			if (!this.canceled)
			{
				return;
			}
			if (this.ownsStorage)
			{
				this.storage.Close();
			}
			this.dispatcher.AsyncInvoke(new Action(this.OnSavingCanceled), null);
			throw new TaskCanceledException();
		}
		
		/// <summary>
		/// Can be called only once per instance; calling it again throws because CurrentTask is
		/// already set.
		/// </summary>
		public void StartSaving(CancelableOperation PreviousOperation, IImageMetadata GlobalMetadata = null)
		{
			if (this.TheCurrentTask != null)
			{
				throw new InvalidOperationException("The passed operation was not yet started or has been run already");
			}
			// Creates the callback session used by the serializer and empties the storage before
			// any frame is written.
			Action startAction = delegate
			{
				this.CheckCanceled();
				try
				{
					this.handler = new CallbackSessionSingleFrame(this, this.maxInternalThreads, this.msCallbackInterval);
					WPFInterop.TruncateStorage(this.storage);
				}
				catch (COMException ex)
				{
					if (this.ownsStorage)
					{
						this.storage.Close();
					}
					// A COM error carrying the canceled code ends this step quietly after the
					// storage is closed; other COM errors are reported and rethrown.
					if (ex.ErrorCode != AsyncJobExecutor.CanceledErrorCode)
					{
						this.dispatcher.AsyncInvoke(new Action(delegate
						{
							this.HandleError(ex);
						}), null);
						throw;
					}
					return;
				}
				catch (Exception ex)
				{
					if (this.ownsStorage)
					{
						this.storage.Close();
					}
					this.dispatcher.AsyncInvoke(new Action(delegate
					{
						this.HandleError(ex);
					}), null);
					throw ex;
				}
				this.CheckCanceled();
			};
			// With no earlier operation, or one that never started, the first step runs at once on
			// a new task.
			if (PreviousOperation == null || PreviousOperation.CurrentTask == null)
			{
				this.TheCurrentTask = new Task(startAction);
				this.TheCurrentTask.Start();
				return;
			}
			// The earlier operation is asked to cancel, and this start waits for its task to end
			// whatever the outcome, so two savers never write at the same time.
			PreviousOperation.SignalCancelation();
			this.TheCurrentTask = PreviousOperation.CurrentTask.ContinueWith(delegate (Task e)
			{
				startAction();
			});
		}
		
		public void SignalCancelation()
		{
			this.canceled = true;
		}
		
		/// <summary>
		/// Queues an existing frame without copying it; the frame must stay valid until Finish has
		/// written it.
		/// </summary>
		public void SendFrame(IImageFrame ImageFrame, IImageMetadata Metadata, Color? AlphaBackground = null)
		{
			if (this.TheCurrentTask == null)
			{
				throw new InvalidOperationException("Operation object not yet started");
			}
			this.TheCurrentTask = this.TheCurrentTask.ContinueWith(delegate (Task e)
			{
				// A failed or canceled earlier step makes this step fail too, carrying the stop
				// along the chain.
				if (e.IsCanceled || e.IsFaulted)
				{
					throw new TaskCanceledException();
				}
				this.CheckCanceled();
				try
				{
					this.FramesQueue.Enqueue(new PendingFrame(ImageFrame, Metadata, AlphaBackground));
				}
				catch (Exception ex)
				{
					if (this.ownsStorage)
					{
						this.storage.Close();
					}
					this.dispatcher.AsyncInvoke(new Action(delegate
					{
						this.HandleError(ex);
					}), null);
					throw ex;
				}
				// The index is the frame's position in the queue; the third frame sent gives Count
				// 3 and index 2.
				uint frameIndex = (uint)(this.FramesQueue.Count - 1);
				this.CheckCanceled();
				this.dispatcher.AsyncInvoke(new Action(delegate
				{
					this.OnFrameTransmitted(frameIndex, ImageFrame, Metadata);
				}), null);
			});
		}

		
		/// <summary>
		/// Wraps the bitmap's back buffer as a frame, so the bitmap stays locked from this call
		/// until the queued step has finished with it.
		/// </summary>
		public void SendBitmap(WriteableBitmap Bitmap, IImageMetadata Metadata, Color? AlphaBackground = null)
		{
			if (this.TheCurrentTask == null)
			{
				throw new InvalidOperationException("Operation object not yet started");
			}
			// The four-argument TimeSpan constructor reads days, hours, minutes and seconds, so
			// the lock wait here is 400 seconds.
			if (!Bitmap.TryLock(new Duration(new TimeSpan(0, 0, 0, 400))))
			{
				throw new TimeoutException("The bitmap could not be locked");
			}
			try
			{
				// These values are read now, on the bitmap's owning thread, because the
				// continuation runs on a worker thread that cannot touch the bitmap.
				uint width = (uint)Bitmap.PixelWidth;
				uint height = (uint)Bitmap.PixelHeight;
				uint stride = (uint)Bitmap.BackBufferStride;
				IntPtr backBuffer = Bitmap.BackBuffer;
				System.Windows.Media.PixelFormat bitmapFormat = Bitmap.Format;
				this.TheCurrentTask = this.TheCurrentTask.ContinueWith(delegate (Task e)
				{
					if (e.IsCanceled || e.IsFaulted)
					{
						this.dispatcher.AsyncInvoke(new Action(delegate
						{
							Bitmap.Unlock();
						}), null);
						throw new TaskCanceledException();
					}
					try
					{
						IImageFrame imageFrame = null;
						this.CheckCanceled();
						try
						{
							// The buffer size is worked out in 64 bits so that height times stride
							// cannot overflow; 1080 rows at a stride of 7680 give 8,294,400 bytes.
							imageFrame = this.imageProcessor.CreateImageFrameFromBuffer(new UIntPtr((ulong)height * (ulong)stride), backBuffer, stride, width, height, WPFInterop.ToHDX4Format(bitmapFormat));
							this.CheckCanceled();
							this.FramesQueue.Enqueue(new PendingFrame(imageFrame, Metadata, AlphaBackground));
						}
						catch (TaskCanceledException)
						{
							// CheckCanceled has closed the storage and posted the cancel; the frame
							// created from the buffer is never queued, so it is released here.
							Marshal.ReleaseComObject(imageFrame);
							throw;
						}
						catch (Exception ex)
						{
							if (this.ownsStorage)
							{
								this.storage.Close();
							}
							this.dispatcher.AsyncInvoke(new Action(delegate
							{
								this.HandleError(ex);
							}), null);
							throw ex;
						}
						uint frameIndex = (uint)(this.FramesQueue.Count - 1);
						this.CheckCanceled();
						this.dispatcher.AsyncInvoke(new Action(delegate
						{
							this.OnFrameTransmitted(frameIndex, imageFrame, Metadata);
						}), null);
					}
					finally
					{
						// Unlock is posted through the dispatcher because the bitmap can only be
						// unlocked on its owning thread, and it runs whether this step succeeds or
						// not.
						this.dispatcher.AsyncInvoke(new Action(() =>
						{ Bitmap.Unlock(); }), null);
					}
				});
			}
			catch (Exception)
			{
				// This runs only when the continuation could not be scheduled, so the lock taken
				// above would otherwise stay held.
				Bitmap.Unlock();
				throw;
			}
		}
		
		/// <summary>
		/// A hook that runs on the worker thread just before each frame is added; it may replace
		/// the metadata or frame by ref. The loop releases only the frames it created itself.
		/// </summary>
		protected virtual void AsyncBeforeSaving(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame)
		{
		}
		
		/// <summary>
		/// Appends the write step, which takes every frame queued so far; frames sent after this
		/// call are not part of that write.
		/// </summary>
		public void Finish()
		{
			if (this.TheCurrentTask == null)
			{
				throw new InvalidOperationException("Operation object not yet started");
			}
			this.TheCurrentTask = this.TheCurrentTask.ContinueWith(new Action<Task>(this.SaveQueuedFrames));
		}

		/// <summary>
		/// Opens a transmitter on the storage, adapts and adds each queued frame in order, commits
		/// it, then commits owned storage and posts SavingSucceeded.
		/// </summary>
		private void SaveQueuedFrames(Task e)
		{
			if (e.IsCanceled || e.IsFaulted)
			{
				throw new TaskCanceledException();
			}
			try
			{
				IParamsContainer encodeParams = null;
				// Only JPEG and JPEG XR get a quality setting; other formats are encoded with no
				// parameters.
				if (this.fileFormat == ImageFileFormat.Jpeg || this.fileFormat == ImageFileFormat.Jpeg_xr)
				{
					encodeParams = this.imageProcessor.CreateEmptyParamsContainer();
					WPFInterop.EncodeCompressionQuality(encodeParams, this.compressionRatio);
				}
				IImageTransmitter transmitter = (IImageTransmitter)this.imageSerializer.SaveToStorage(this.storage, this.fileFormat, encodeParams, this.handler);
				try
				{
					try
					{
						while (this.FramesQueue.Count > 0)
						{
							PendingFrame pendingFrame = this.FramesQueue.Dequeue();
							IImageFrame imageFrame = null;
							try
							{
								uint width, height, bitsPerPixel;
								PixelFormat pixelFormat;
								pendingFrame.Frame.GetMetrics(out width, out height, out bitsPerPixel, out pixelFormat);
								// The background color is used only for plain JPEG, which cannot
								// store alpha; the alpha channel is flattened against that color
								// after the warning is accepted.
								if (pendingFrame.BackgroundColor.HasValue && WPFInterop.HasAlphaChannel(pixelFormat) && this.fileFormat == ImageFileFormat.Jpeg)
								{
									// A declined warning sets the cancel flag, and CheckCanceled
									// then closes the storage and stops the write.
									if (!this.handler.HandleWarning("An image has removed its alpha channel, more info may be available", ResultCode.WarningAlphaLoss, null))
									{
										this.canceled = true;
										this.CheckCanceled();
									}
									imageFrame = WPFInterop.ReduceAlphaChannel(this.imageProcessor, pendingFrame.Frame, pendingFrame.BackgroundColor.Value);
									pendingFrame.Frame = imageFrame;
								}
								else if (this.fileFormat == ImageFileFormat.Bmp || this.fileFormat == ImageFileFormat.Gif)
								{
									WPFInterop.Resolution theResolution = new ResolutionReader(pendingFrame.Metadata).Resolution;
									// Bitmap and GIF output is cropped when horizontal and
									// vertical DPI differ; equal DPI leaves the frame as it is.
									if (theResolution.DpiX != theResolution.DpiY)
									{
										IJobComposer jobComposer = this.imageProcessor.CreateJobComposer();
										IAttributeComposer cropTransform = jobComposer.AddTransform("aspect_crop", null);
										// With DpiX 300 and DpiY 150 the ratio is 0.5, applied
										// with type height.
										if (theResolution.DpiX > theResolution.DpiY)
										{
											// The comma is replaced so that cultures which write
											// decimals with a comma still produce a dot.
											cropTransform.SetAttribute("ar", (theResolution.DpiY / theResolution.DpiX).ToString().Replace(',', '.'));
											cropTransform.SetAttribute("type", "height");
										}
										else
										{
											cropTransform.SetAttribute("ar", (theResolution.DpiX / theResolution.DpiY).ToString().Replace(',', '.'));
											cropTransform.SetAttribute("type", "width");
										}
										cropTransform.SetAttribute("anchor", "center");
										cropTransform.Commit();
										IFrameJob frameJob = jobComposer.Commit();
										uint RefWidth, RefHeight;
										PixelFormat RefPixelFormat;
										// The dry run gives the output size and pixel format, so
										// the destination frame can be created before the job
										// fills it.
										frameJob.TestExecute(pendingFrame.Frame, pendingFrame.Metadata, out RefWidth, out RefHeight, out RefPixelFormat);
										IImageFrame destinationFrame = this.imageProcessor.CreateImageFrame(RefWidth, RefHeight, RefPixelFormat);
										IImageMetadata destinationMetadata = this.imageProcessor.CreateEmptyImageMetadata();
										frameJob.ExecuteClone(pendingFrame.Frame, pendingFrame.Metadata, destinationFrame, destinationMetadata, this.handler);
										// Storing the new frame in imageFrame lets the finally
										// block release it once it has been added.
										pendingFrame.Frame = (imageFrame = destinationFrame);
										pendingFrame.Metadata = destinationMetadata;
									}
								}
								this.AsyncBeforeSaving(ref pendingFrame.Metadata, ref pendingFrame.Frame);
								transmitter.AddFrame(pendingFrame.Metadata, pendingFrame.Frame, null);
							}
							finally
							{
								if (imageFrame != null)
								{
									Marshal.ReleaseComObject(imageFrame);
								}
							}
							this.CheckCanceled();
						}
						// Commit runs only after every queued frame has been added without cancel
						// or error.
						transmitter.Commit();
					}
					catch (COMException ex)
					{
						if (this.ownsStorage)
						{
							this.storage.Close();
						}
						// The canceled code is swallowed here so that the CheckCanceled call after
						// the finally block reports the cancel instead of an error.
						if (ex.ErrorCode != AsyncJobExecutor.CanceledErrorCode)
						{
							throw;
						}
					}
				}
				finally
				{
					Marshal.ReleaseComObject(transmitter);
				}
				// A cancel requested during the write, for example through a progress callback, is
				// caught here before owned storage is committed.
				this.CheckCanceled();
				if (this.ownsStorage)
				{
					this.storage.CommitAndClose();
				}
				this.dispatcher.AsyncInvoke(new Action(this.OnSavingSucceeded), null);
			}
			catch (TaskCanceledException)
			{
				// CheckCanceled has already closed the storage and posted the cancel.
				throw;
			}
			catch (Exception ex)
			{
				if (this.ownsStorage)
				{
					this.storage.Close();
				}
				this.dispatcher.AsyncInvoke(new Action(delegate
				{
					this.HandleError(ex);
				}), null);
			}
		}
		
		/// <summary>
		/// The default accepts every warning; returning false cancels the save.
		/// </summary>
		protected virtual bool HandleWarning(string Message, ResultCode WarningCode)
		{
			return true;
		}
		
		public IHDX4ImageProcessor2 TheImageProcessor { get => imageProcessor; }

		public event FrameTransmissionHandler FrameTransmitted
		{
			// Combines the handler with a snapshot and stores the result only if the field still
			// holds that snapshot, trying again otherwise, so concurrent adds and removes are
			// never lost.
			add
			{
				FrameTransmissionHandler current = this.m_FrameTransmitted;
				FrameTransmissionHandler original;
				do
				{
					original = current;
					FrameTransmissionHandler combined = (FrameTransmissionHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<FrameTransmissionHandler>(ref this.m_FrameTransmitted, combined, original);
				}
				while (current != original);
			}
			remove
			{
				FrameTransmissionHandler current = this.m_FrameTransmitted;
				FrameTransmissionHandler original;
				do
				{
					original = current;
					FrameTransmissionHandler reduced = (FrameTransmissionHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<FrameTransmissionHandler>(ref this.m_FrameTransmitted, reduced, original);
				}
				while (current != original);
			}
		}
		
		public event WPFInterop.ProgressHandler SavingProgressed
		{
			add
			{
				WPFInterop.ProgressHandler current = this.m_SavingProgressed;
				WPFInterop.ProgressHandler original;
				do
				{
					original = current;
					WPFInterop.ProgressHandler combined = (WPFInterop.ProgressHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<WPFInterop.ProgressHandler>(ref this.m_SavingProgressed, combined, original);
				}
				while (current != original);
			}
			remove
			{
				WPFInterop.ProgressHandler current = this.m_SavingProgressed;
				WPFInterop.ProgressHandler original;
				do
				{
					original = current;
					WPFInterop.ProgressHandler reduced = (WPFInterop.ProgressHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<WPFInterop.ProgressHandler>(ref this.m_SavingProgressed, reduced, original);
				}
				while (current != original);
			}
		}
		
		public event WPFInterop.CompletionHandler SavingSucceeded
		{
			add
			{
				WPFInterop.CompletionHandler current = this.m_SavingSucceeded;
				WPFInterop.CompletionHandler original;
				do
				{
					original = current;
					WPFInterop.CompletionHandler combined = (WPFInterop.CompletionHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref this.m_SavingSucceeded, combined, original);
				}
				while (current != original);
			}
			remove
			{
				WPFInterop.CompletionHandler current = this.m_SavingSucceeded;
				WPFInterop.CompletionHandler original;
				do
				{
					original = current;
					WPFInterop.CompletionHandler reduced = (WPFInterop.CompletionHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref this.m_SavingSucceeded, reduced, original);
				}
				while (current != original);
			}
		}
		
		public event WPFInterop.CompletionHandler SavingCanceled
		{
			add
			{
				WPFInterop.CompletionHandler current = this.m_SavingCanceled;
				WPFInterop.CompletionHandler original;
				do
				{
					original = current;
					WPFInterop.CompletionHandler combined = (WPFInterop.CompletionHandler)Delegate.Combine(original, value);
					current = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref this.m_SavingCanceled, combined, original);
				}
				while (current != original);
			}
			remove
			{
				WPFInterop.CompletionHandler current = this.m_SavingCanceled;
				WPFInterop.CompletionHandler original;
				do
				{
					original = current;
					WPFInterop.CompletionHandler reduced = (WPFInterop.CompletionHandler)Delegate.Remove(original, value);
					current = Interlocked.CompareExchange<WPFInterop.CompletionHandler>(ref this.m_SavingCanceled, reduced, original);
				}
				while (current != original);
			}
		}
		
		/// <summary>
		/// Holds a queued frame with its metadata and optional alpha background; as a struct,
		/// changes to a dequeued copy do not reach the queue.
		/// </summary>
		private struct PendingFrame
		{
			public IImageFrame Frame;
			public IImageMetadata Metadata;
			public Color? BackgroundColor;

			public PendingFrame(IImageFrame Frame, IImageMetadata Metadata, Color? BackgroundColor)
			{
				this.Frame = Frame;
				this.Metadata = Metadata;
				this.BackgroundColor = BackgroundColor;
			}
		}

		private partial class CallbackSessionSingleFrame : CallbackHandlerBase
		{
			private AsyncImageSaver parentOperation;
			/// <summary>
			/// Returns false straight away once cancel is requested; otherwise asks OnWarning
			/// through the dispatcher and returns its bool answer.
			/// </summary>
			public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params)
			{
				if (this.parentOperation.canceled)
				{
					return false;
				}
				return (bool)this.parentOperation.dispatcher.Invoke(new WPFInterop.WarningHandler(this.OnWarning), new object[] { Message, WarningCode });
			}
			
			/// <summary>
			/// Progress is posted without waiting, so the save does not wait on the UI; it returns
			/// false once cancel is requested.
			/// </summary>
			public override bool HandleProgress(float ProgressPercent)
			{
				{
					if (this.parentOperation.canceled)
					{
						return false;
					}
					this.parentOperation.dispatcher.AsyncInvoke(new Action(() =>{
						if (this.parentOperation.m_SavingProgressed == null)
						{
							return;
						}

						this.parentOperation.m_SavingProgressed(ProgressPercent);
					}),	null);
				}
				return true;
			}
			
			/// <summary>
			/// A warning refused by the saver's HandleWarning also sets the cancel flag, so later
			/// CheckCanceled calls stop the chain.
			/// </summary>
			private bool OnWarning(string Message, ResultCode WarningCode)
			{
				if (this.parentOperation.canceled)
				{
					return false;
				}
				bool proceed = this.parentOperation.HandleWarning(Message, WarningCode);
				if (!proceed)
				{
					this.parentOperation.canceled = true;
				}
				return proceed;
			}
			
		}

		/// <summary>
		/// The frame and metadata passed to handlers are the queued objects, and the index is the
		/// frame's position in the queue.
		/// </summary>
		public delegate void FrameTransmissionHandler(uint Index, IImageFrame ImageFrame, IImageMetadata Metadata);
    }
}
