/*
 * Exposes five events of the image processor host and the methods that raise them, so that batch
 * starts and ends, watermark rendering, parameter change requests and image loads reach
 * subscribers. Each event keeps its handler list in a private delegate field and replaces it with
 * a compare-exchange loop, so concurrent subscribe and unsubscribe calls do not overwrite each
 * other's changes. Starting a Main batch first merges its new images into the queue and only then
 * tells subscribers. A loaded-image raise returns the handlers' answer instead of just notifying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using BANFJCLDPBOEOLCLIBAPJNFOLCFDKAGONLP;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
	internal partial class ImageProcessorHost : ImageProcessorBase
	{
		/// <summary>
		/// Adding a handler builds a new combined delegate from a snapshot of the field and stores
		/// it only if the field still holds that snapshot. If another thread changed it in between,
		/// the loop retries with the newer value. The other four events use the same pattern.
		/// </summary>
		public event ProcessorWatermarkRender2DEventHandler OnProcessorWatermarkRender2DEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ProcessorWatermarkRender2DEventHandler expected;
				ProcessorWatermarkRender2DEventHandler current = this.processorWatermarkRender2D;
				do
				{
					expected = current;
					ProcessorWatermarkRender2DEventHandler combined = (ProcessorWatermarkRender2DEventHandler)Delegate.Combine(expected, value);
					// CompareExchange returns the value the field held before the call, so the
					// loop ends only when that value equals the snapshot, meaning this store took
					// effect.
					current = Interlocked.CompareExchange(
						ref this.processorWatermarkRender2D, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ProcessorWatermarkRender2DEventHandler expected;
				ProcessorWatermarkRender2DEventHandler current = this.processorWatermarkRender2D;
				do
				{
					expected = current;
					// Removing a handler that was never added leaves the list as it was. Removing
					// the last handler yields null, which the raise methods treat as having no
					// subscribers.
					ProcessorWatermarkRender2DEventHandler remaining = (ProcessorWatermarkRender2DEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorWatermarkRender2D, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event ParameterChangeRequestEventHandler OnParameterChangeRequestEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ParameterChangeRequestEventHandler expected;
				ParameterChangeRequestEventHandler current = parameterChangeRequest;
				do
				{
					expected = current;
					ParameterChangeRequestEventHandler combined = (ParameterChangeRequestEventHandler)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.parameterChangeRequest, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ParameterChangeRequestEventHandler expected;
				ParameterChangeRequestEventHandler current = parameterChangeRequest;
				do
				{
					expected = current;
					ParameterChangeRequestEventHandler remaining = (ParameterChangeRequestEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.parameterChangeRequest, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event ProcessorBatchEventHandler OnProcessorBatchStartEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ProcessorBatchEventHandler expected;
				ProcessorBatchEventHandler current = processorBatchStart;
				do
				{
					expected = current;
					ProcessorBatchEventHandler combined = (ProcessorBatchEventHandler)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorBatchStart, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ProcessorBatchEventHandler expected;
				ProcessorBatchEventHandler current = processorBatchStart;
				do
				{
					expected = current;
					ProcessorBatchEventHandler remaining = (ProcessorBatchEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorBatchStart, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event ProcessorBatchEventHandler OnProcessorBatchEndEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ProcessorBatchEventHandler expected;
				ProcessorBatchEventHandler current = processorBatchEnd;
				do
				{
					expected = current;
					ProcessorBatchEventHandler combined = (ProcessorBatchEventHandler)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorBatchEnd, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ProcessorBatchEventHandler expected;
				ProcessorBatchEventHandler current = processorBatchEnd;
				do
				{
					expected = current;
					ProcessorBatchEventHandler remaining = (ProcessorBatchEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorBatchEnd, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		public event ProcessorLoadedImageEventHandler OnProcessorLoadedImageEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ProcessorLoadedImageEventHandler expected;
				ProcessorLoadedImageEventHandler current = this.processorLoadedImage;
				do
				{
					expected = current;
					ProcessorLoadedImageEventHandler combined = (ProcessorLoadedImageEventHandler)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorLoadedImage, combined, expected);
				}
				while ((object)current != expected);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ProcessorLoadedImageEventHandler expected;
				ProcessorLoadedImageEventHandler current = this.processorLoadedImage;
				do
				{
					expected = current;
					ProcessorLoadedImageEventHandler remaining = (ProcessorLoadedImageEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(
						ref this.processorLoadedImage, remaining, expected);
				}
				while ((object)current != expected);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorWatermarkRender2D(IP2ViewModel.IP2BatchType batchType, IList<MediaItem> images, MediaItem image, float value)
		{
			// The null-conditional call reads the field once, so a handler removed during the
			// raise can still run once from that read.
			processorWatermarkRender2D?.Invoke(this, batchType, images, image, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnParameterChangeRequest(IP2ViewModel.IP2BatchType batchType, IList<MediaItem> images, float value)
		{
			// With no subscribers the request goes nowhere, and nothing is returned to the caller
			// either way.
			parameterChangeRequest?.Invoke(this, batchType, images, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorBatchStart(IP2ViewModel.IP2BatchType batchType, IList<MediaItem> images)
		{
			// Only Main batches feed the queue. Any other batch type goes straight to the
			// subscribers.
			if (batchType == IP2ViewModel.IP2BatchType.Main)
			{
				for (int index = 0; index < images.Count; index++)
				{
					// An image is skipped if the queue already contains it by equality or holds
					// any item with the same ID. Example: the queue has IDs 1 and 2 and the batch
					// sends 2, 3, 3. Only the first 3 is added, because the second 3 then matches
					// by ID.
					if (!Images.Contains(images[index]) && Images.Where((MediaItem image) => images[index].ID.Equals(image.ID)).Count() == 0)
					{
						Images.Add(images[index]);
						// Raised once per added image, so a batch that adds three images sends
						// three count notifications.
						OnPropertyChanged(nameof(NumberOfImagesInQueue));
					}
				}
			}
			// Subscribers are called after the queue update, so they already see the merged count.
			processorBatchStart?.Invoke(this, batchType, images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProcessorBatchEnd(IP2ViewModel.IP2BatchType batchType, IList<MediaItem> images)
		{
			// Ending a batch leaves the queue unchanged and only notifies subscribers.
			processorBatchEnd?.Invoke(this, batchType, images);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnProcessorLoadedImage(IP2ViewModel.IP2BatchType batchType, IList<MediaItem> images, MediaItem image, IP2ErrorInformation loadedImage, SafeDispatcher dispatcher = null)
		{
			// With no subscribers the result is true. With several, the multicast call returns
			// only the last handler's result, so a false from an earlier handler is lost. The
			// dispatcher is passed through as given and may be null.
			return this.processorLoadedImage == null || this.processorLoadedImage(this, batchType, images, image, loadedImage, dispatcher);
		}
	}
}
