/*
 * Loads one media item's image in the background through the base loader and passes each result
 * back to the view model. The constructor subscribes the success, progress and cancel handlers and
 * then starts the load. Approve takes the size and metadata from frame 0 and accepts only that
 * frame, and ReceiveFrame then stores it on the item. Success, cancellation and error each notify
 * the view model and then release its current operation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2.Interop;
using LORRONIX.ImageProcessor2;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
	internal class PictureLoader : AsyncImageLoader
	{
		private IP2ImagesViewModel viewModel;
		
		private MediaItem image;
		
		private string key;

		/// <summary>
		/// Opens the image's file and starts loading it at once, after the view model's current
		/// operation. The key is the path reported with the result.
		/// </summary>
		public PictureLoader(IP2ImagesViewModel viewModel, MediaItem image, string key, bool prioritizeRawLoader)
			: base(viewModel.Dispatcher, viewModel.ImageProcessor, image.File)
		{
			this.viewModel = viewModel;
			this.image = image;
			this.key = key;
			// The handlers are attached before StartLoading so that no event raised once loading
			// begins goes unhandled.
			LoadingSucceeded += OnLoadCompleted;
			LoadingProgressed += OnLoadProgress;
			LoadingCanceled += OnLoadCanceled;
			StartLoading(viewModel.GetCurrentOperation(), prioritizeRawLoader);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadCompleted()
		{
			viewModel.OnImageLoaded(image, key);
			// This checks identity so that a newer operation set on the view model in the meantime
			// is not cleared.
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadProgress(float progress)
		{
			viewModel.OnLoadProgress(image, progress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadCanceled()
		{
			viewModel.OnLoadCanceled(image, key);
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void HandleError(Exception exception)
		{
			// Every exception is reported the same way, as a loading error with an unclassified
			// result code, whatever its type.
			IP2ErrorInformation error = default(IP2ErrorInformation);
			error.error = IP2ViewModel.IP2Error.LOADING_IMAGE;
			error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
			error.ex = exception;
			error.image = image;
			viewModel.ReportError(error, base.dispatcher);
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void AsyncBeforeReceive(uint index, ref IImageFrame frame, ref IImageMetadata metadata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleWarning(string message, ResultCode resultCode)
		{
			// Every warning gets the same answer, true, whatever its message or code.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override ApprovalOptions Approve(uint index, uint width, uint height, LORRONIX.ImageProcessor2.Interop.PixelFormat pixelFormat, System.Windows.Media.PixelFormat? targetFormat, IImageMetadata metadata, out uint thumbnailSize)
		{
			// The thumbnail size is set on every call, including calls for rejected frames.
			thumbnailSize = viewModel.ThumbnailSize;
			// For a three-frame file, frame 0 fills in the item's metadata and gets Everything,
			// while frames 1 and 2 get None.
			if (index == 0)
			{
				image.MetaData = metadata;
				image.MetaHeight = height;
				image.MetaWidth = width;
				image.PixelFormat = pixelFormat;
				return ApprovalOptions.Everything;
			}
			return ApprovalOptions.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void ReceiveFrame(uint index, IImageMetadata metadata, IImageFrame frame, WriteableBitmap bitmap, WriteableBitmap secondaryBitmap)
		{
			// The first frame stored is kept, while Bitmap is replaced on each call.
			if (image.Frame == null)
			{
				image.Frame = frame ?? image.Frame;
			}
			image.Bitmap = bitmap;
		}
	}
}
