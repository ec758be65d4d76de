/*
 * Connects an asynchronous image batch run to a host object. Each approval hook and event of the
 * base class is answered from the batch type, or is forwarded to the host together with the
 * matching MediaItem. LOADING and SAVING pass the load approval. SAVING and TRANSORMING pass frame
 * loading and job execution, and only SAVING approves writing output. Items are matched to source
 * URIs by comparing local paths. Static helpers wrap casts and property access on the untyped
 * owner, list and item values.
 */
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using IP2ViewModel;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Color = System.Windows.Media.Color;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
	internal class ImageBatchProcessor : AsyncBatchProcessor
	{
		/// <summary>
		/// The batch's items. Callbacks pick entries by the item index and pass the whole list back
		/// to the host.
		/// </summary>
		private IList<MediaItem> items;

		/// <summary>
		/// The host, stored as object and cast to ImageProcessorHost on every use. It holds the
		/// shared current-operation and multi-processing state.
		/// </summary>
		private object owner;

		/// <summary>
		/// Decides which stages each approval hook lets through, and is passed to every host
		/// callback.
		/// </summary>
		private IP2ViewModel.IP2BatchType batchType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBatchCompleted()
		{
			// Shared state is cleared only while this batch is still the registered operation, so
			// a finished batch cannot reset a newer operation. The host is notified either way.
			if (GetOperation(owner) == this)
			{
				SetOperation(owner, null);
				SetMultiProcessing(owner, false);
			}
			((ImageProcessorHost)owner).OnBatchCompleted(batchType, items);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBatchCanceled()
		{
			if (GetOperation(owner) == this)
			{
				SetOperation(owner, null);
				SetMultiProcessing(owner, false);
			}
			((ImageProcessorHost)owner).OnBatchCanceled(batchType, items);
		}

		/// <summary>
		/// An index equal to the item count is clamped to the last item. With three items, index 3
		/// maps to items[2], while index 1 maps to items[1].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnItemProgress(int index, Uri file, ProcessStage stage, float progress)
		{
			((ImageProcessorHost)owner).OnBatchItemProgress(batchType, items, (index == GetCount(items)) ? items[index - 1] : items[index], progress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnBatchProgress(float progress)
		{
			((ImageProcessorHost)owner).OnBatchProgress(batchType, items, progress);
		}

		/// <summary>
		/// Uses the same index clamp as item progress, and the source URI is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnItemCompleted(int index, Uri source, Uri destination)
		{
			((ImageProcessorHost)owner).OnJobCompleted(batchType, items, (index == GetCount(items)) ? items[index - 1] : items[index], destination);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveSourceAndDestination(Uri source, ref ImageFileFormat sourceFormat, ref IFrameJob job, ref Uri destination, ref ImageFileFormat destinationFormat, object userState)
		{
			// userState is expected to be the MediaItem for this source. A null value rejects the
			// source.
			MediaItem item = (MediaItem)userState;
			if (item == null)
			{
				return false;
			}
			((ImageProcessorHost)owner).ApplyInputFilter(items, item, ref job, ref destination, ref destinationFormat);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveSavingFrame(Uri source, Uri destination, uint frameIndex, ref IImageMetadata metadata, ref IImageFrame frame, ref Color? backgroundColor)
		{
			// Frames are saved over an opaque white background.
			backgroundColor = CreateColor(byte.MaxValue, byte.MaxValue, byte.MaxValue);
			// Only frame 0 is approved for saving, so only the first frame of a multi-frame source
			// is written.
			return frameIndex == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void AsyncAfterJobExecution(ref IImageMetadata metadata, ref IImageFrame frame)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleItemError(Uri source, Uri destination, ProcessStage stage, Exception exception)
		{
			MediaItem item = null;
			// Scans every item, so the last item whose local path matches wins. If no item
			// matches, item stays null.
			for (int i = 0; i < GetCount(items); i++)
			{
				if (PathsEqual(GetLocalPath(GetFile(items[i])), GetLocalPath(source)))
				{
					item = items[i];
				}
			}
			IP2ErrorInformation error = default(IP2ErrorInformation);
			error.error = IP2Error.BATCH;
			error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
			error.ex = exception;
			error.image = item;
			// The host's answer is returned to the engine as this hook's result.
			return ((ImageProcessorHost)owner).OnBatchError(batchType, items, item, error, dispatcher);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void HandleBatchError(Exception e)
		{
			((ImageProcessorHost)owner).OnBatchError(batchType, items, null, new IP2ErrorInformation
			{
				error = IP2Error.BATCH,
				imageProcessorResultCode = ResultCode.ErrorUnclassified,
				ex = e,
				image = null
			}, dispatcher);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleWarning(int index, Uri file, ProcessStage stage, string message, ResultCode code)
		{
			// Warnings are accepted without being reported.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveLoading(Uri source, ImageFileFormat format, ulong size, out bool result, ref bool option)
		{
			// Both out values are fixed here. Only the return value depends on the batch type.
			result = true;
			option = false;
			if (batchType == IP2ViewModel.IP2BatchType.LOADING || batchType == IP2ViewModel.IP2BatchType.SAVING)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveLoadingFrame(Uri source, uint frameIndex, uint width, uint height, PixelFormat pixelFormat, IImageMetadata metadata)
		{
			MediaItem item = null;
			for (int i = 0; i < GetCount(items); i++)
			{
				if (PathsEqual(GetLocalPath(GetFile(items[i])), GetLocalPath(source)))
				{
					item = items[i];
				}
			}
			// The frame's metadata, size and pixel format are stored on the matched item before
			// the batch type decides approval. This happens for every batch type.
			SetMetaData(item, metadata);
			SetMetaHeight(item, height);
			SetMetaWidth(item, width);
			SetPixelFormat(item, pixelFormat);
			if (batchType == IP2ViewModel.IP2BatchType.SAVING || batchType == IP2ViewModel.IP2BatchType.TRANSORMING)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveJobExecution(Uri source, uint frameIndex, IImageFrame frame, IImageMetadata metadata, ref IFrameJob job)
		{
			// Frame jobs run only for saving and transforming batches.
			if (batchType == IP2ViewModel.IP2BatchType.SAVING || batchType == IP2ViewModel.IP2BatchType.TRANSORMING)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ApproveSaving(Uri source, ref Uri destination, ImageFileFormat format, ref float quality, IImageMetadata metadata, object userState)
		{
			if (batchType == IP2ViewModel.IP2BatchType.SAVING)
			{
				((ImageProcessorHost)owner).ApplyOutputFilter(items, (MediaItem)userState, ref destination, ref format);
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOperation(object owner)
		{
			return ((ImageProcessorHost)owner).GetCurrentOperation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetOperation(object owner, object operation)
		{
			((ImageProcessorHost)owner).SetCurrentOperation((CancelableOperation)operation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMultiProcessing(object owner, bool value)
		{
			((ImageProcessorHost)owner).IsMultiProcessing = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCount(object list)
		{
			// The list must implement ICollection<MediaItem>, otherwise the cast throws.
			return ((ICollection<MediaItem>)list).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color CreateColor(byte red, byte green, byte blue)
		{
			// Color.FromRgb gives a fully opaque color.
			return Color.FromRgb(red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFile(object item)
		{
			return ((MediaItem)item).File;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalPath(object uri)
		{
			return ((Uri)uri).LocalPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PathsEqual(object first, object second)
		{
			// Compares the local paths as strings, ordinal and case-sensitive, so paths that
			// differ only in case do not match.
			return (string)first == (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMetaData(object item, object metadata)
		{
			((MediaItem)item).MetaData = (IImageMetadata)metadata;
		}

		/// <summary>
		/// The height is boxed into an object-typed property, and the same holds for width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMetaHeight(object item, object height)
		{
			((MediaItem)item).MetaHeight = height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMetaWidth(object item, object width)
		{
			((MediaItem)item).MetaWidth = width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPixelFormat(object item, PixelFormat pixelFormat)
		{
			((MediaItem)item).PixelFormat = pixelFormat;
		}
	}
}
