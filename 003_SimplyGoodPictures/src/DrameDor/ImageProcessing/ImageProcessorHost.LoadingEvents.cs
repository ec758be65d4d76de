/*
 * Keeps thread-safe subscriber lists for the host's loading events and raises those events. Each
 * event field has an add method and a remove method built on the same lock-free loop. The loop
 * reads the field, builds a new delegate with Delegate.Combine or Delegate.Remove, and swaps it in
 * with Interlocked.CompareExchange only if no other thread changed the field meanwhile. The raise
 * methods invoke their field directly, so a handler must be added before they run. OnImageLoaded
 * also records a new picture in Images before raising its event.
 */
using System;
using System.Linq;
using System.Threading;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
	internal partial class ImageProcessorHost : ImageProcessorBase
	{
		public void AddLoadingSucceededHandler(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = loadingSucceeded;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				// With a null current, Delegate.Combine yields value itself, so the first
				// subscriber needs no special case. Subscribing the same handler twice puts it in
				// the list twice.
				ProgressChangedEventHandler combined = (ProgressChangedEventHandler)Delegate.Combine(current, value);
				// CompareExchange writes combined only if the field still holds current, and it
				// returns whatever the field held. Suppose another thread adds B while this one
				// adds A: the returned list differs from current, so the loop retries against that
				// newer list and neither subscriber is lost.
				handler = Interlocked.CompareExchange(ref loadingSucceeded, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void RemoveLoadingSucceededHandler(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = loadingSucceeded;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				// Delegate.Remove drops the last matching occurrence. If value is not subscribed,
				// the list comes back unchanged, and removing the only entry leaves null.
				ProgressChangedEventHandler remaining = (ProgressChangedEventHandler)Delegate.Remove(current, value);
				// Removal follows the same retry rule, so a removal built against a stale list is
				// discarded and redone against the newer one. The object casts keep the exit test
				// a reference check rather than a delegate value comparison.
				handler = Interlocked.CompareExchange(ref loadingSucceeded, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void OnImageLoaded(MediaItem item, string path)
		{
			// A picture is skipped both when the same instance is already held and when another
			// held picture has an equal ID value, so that field acts as a duplicate key.
			if (!Images.Contains(item) && Images.Where(image => image.ID == item.ID).Count() == 0)
			{
				Images.Add(item);
				// Runs only when the picture was actually added to Images. A skipped duplicate
				// never reaches this call.
				AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(2792));
			}
			// The succeeded event is raised on every call, duplicates included, so handlers can
			// see the same picture more than once. The field is invoked without a null check, so
			// at least one handler must be subscribed or this line throws NullReferenceException.
			loadingSucceeded(this, item, path);
		}

		public void AddLoadingCanceledHandler(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = loadingCanceled;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler combined = (ProgressChangedEventHandler)Delegate.Combine(current, value);
				handler = Interlocked.CompareExchange(ref loadingCanceled, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void RemoveLoadingCanceledHandler(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = loadingCanceled;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler remaining = (ProgressChangedEventHandler)Delegate.Remove(current, value);
				handler = Interlocked.CompareExchange(ref loadingCanceled, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void OnLoadCanceled(MediaItem item, string path)
		{
			// Passes the picture and its path to every handler of this event.
			loadingCanceled(this, item, path);
		}

		public void AddLoadingProgressedHandler(ImageProgressEventHandler value)
		{
			ImageProgressEventHandler handler = loadingProgressed;
			ImageProgressEventHandler current;
			do
			{
				current = handler;
				ImageProgressEventHandler combined = (ImageProgressEventHandler)Delegate.Combine(current, value);
				handler = Interlocked.CompareExchange(ref loadingProgressed, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void RemoveLoadingProgressedHandler(ImageProgressEventHandler value)
		{
			ImageProgressEventHandler handler = loadingProgressed;
			ImageProgressEventHandler current;
			do
			{
				current = handler;
				ImageProgressEventHandler remaining = (ImageProgressEventHandler)Delegate.Remove(current, value);
				handler = Interlocked.CompareExchange(ref loadingProgressed, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		/// <summary>
		/// Passes the picture and its progress to every handler of the float-valued event.
		/// </summary>
		public void OnLoadProgress(MediaItem item, float progress)
		{
			// The field is invoked without a null check, so AddLoadingProgressedHandler must have
			// run at least once before progress is reported.
			loadingProgressed(this, item, progress);
		}

		/// <summary>
		/// Adds to LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP with the same retry loop.
		/// EPBHKHKJPDPIGEBPMPAKKJKFEJOLKLJHCJBB below removes from it, and
		/// BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB raises it.
		/// </summary>
		public void EIIPFOJBMHAMAOBLJJJGIAKFBJBCPMMLHLMK(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler combined = (ProgressChangedEventHandler)Delegate.Combine(current, value);
				handler = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void EPBHKHKJPDPIGEBPMPAKKJKFEJOLKLJHCJBB(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler remaining = (ProgressChangedEventHandler)Delegate.Remove(current, value);
				handler = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB(MediaItem item, string path)
		{
			// Calls every subscribed handler in the order it was added, passing the host, the
			// picture and the path. With no subscriber the field is null and the call throws.
			LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP(this, item, path);
		}

		/// <summary>
		/// Adds to CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, which FJBOEKDHMPDHPFACPEPBJMMCDGLLPKPOCPOM
		/// removes from and IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ raises. All three use the same
		/// pattern as the pair above.
		/// </summary>
		public void MCHKNHEHGHONMJHGGJBCBKLJOCDLBJFILHDI(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler combined = (ProgressChangedEventHandler)Delegate.Combine(current, value);
				handler = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, combined, current);
			}
			while ((object)handler != (object)current);
		}

		public void FJBOEKDHMPDHPFACPEPBJMMCDGLLPKPOCPOM(ProgressChangedEventHandler value)
		{
			ProgressChangedEventHandler handler = CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
			ProgressChangedEventHandler current;
			do
			{
				current = handler;
				ProgressChangedEventHandler remaining = (ProgressChangedEventHandler)Delegate.Remove(current, value);
				handler = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, remaining, current);
			}
			while ((object)handler != (object)current);
		}

		public void IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ(MediaItem item, string path)
		{
			CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA(this, item, path);
		}

		/// <summary>
		/// Subscribes to itemProgress with the same retry loop, taking the float-valued handler
		/// type that the loading-progress event uses.
		/// </summary>
		public void AddItemProgressHandler(ImageProgressEventHandler value)
		{
			ImageProgressEventHandler handler = itemProgress;
			ImageProgressEventHandler current;
			do
			{
				current = handler;
				ImageProgressEventHandler combined = (ImageProgressEventHandler)Delegate.Combine(current, value);
				handler = Interlocked.CompareExchange(ref itemProgress, combined, current);
			}
			while ((object)handler != (object)current);
		}
	}
}
