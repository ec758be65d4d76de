/*
 * Handles the callbacks of an asynchronous thumbnail and metadata extraction over a list of media
 * items. Each result is stored on every item whose File equals the reported Uri, and metadata
 * results also report progress. Start, completion, cancellation and errors are passed on to the
 * host.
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
	internal class PictureMetaThumbnailExtractor : AsyncMetaThumbnailExtractor
	{
		private IList<MediaItem> images;

		private ImageProcessorHost viewModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThumbnailExtracted(object sender, Uri file, WriteableBitmap thumbnail)
		{
			for (int i = 0; i < images.Count; i++)
			{
				if (images[i].File == file)
				{
					images[i].Thumbnail = thumbnail;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMetadataExtracted(object sender, Uri file, IImageMetadata metadata)
		{
			for (int i = 0; i < images.Count; i++)
			{
				if (images[i].File == file)
				{
					images[i].MetaData = metadata;
					// Progress comes from the matching item's position in the list, not from a
					// count of finished items: with 4 images, a match at i = 2 gives 100f / 4 * 3
					// = 75; an empty list never enters the loop, so no division by zero happens.
					float progress = 100f / images.Count * (i + 1);
					viewModel.OnExtractionProgress(images[i], progress);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnExtractionCompleted(object sender)
		{
			// The (object) cast makes this a reference check, so the host's current operation is
			// cleared only while it is still this extractor, and a newer operation is left in
			// place.
			if ((object)viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation((CancelableOperation)null);
			}
			viewModel.OnExtractionCompleted(images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnExtractionStarted(object sender)
		{
			viewModel.OnExtractionStarted(images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnExtractionCanceled(object sender)
		{
			if ((object)viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation((CancelableOperation)null);
			}
			viewModel.OnExtractionCanceled(images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleExtractionError(object sender, uint index, Uri file, Exception exception)
		{
			// Always returns true after reporting a LOADING_IMAGE error with an unclassified
			// result code and no image, passing the exception and the dispatcher to the host.
			IP2ErrorInformation error = default(IP2ErrorInformation);
			error.error = IP2ViewModel.IP2Error.LOADING_IMAGE;
			error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
			error.ex = exception;
			error.image = null;
			viewModel.ReportError(error, dispatcher);
			return true;
		}
	}
}
