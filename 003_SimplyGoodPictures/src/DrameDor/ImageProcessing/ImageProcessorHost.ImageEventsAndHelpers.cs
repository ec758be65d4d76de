/*
 * Manages the image list and notifications of an image-processing host. Four events are subscribed
 * through lock-free compare-and-swap accessors over private delegate fields, and the Raise, Add
 * and Report methods invoke those fields. AddImage appends an image to Images only when it is
 * neither already contained nor matched by an existing item, sends a property change when it does,
 * and then fires ImageAdded either way. The remaining static helpers take object arguments, cast
 * them to strings, exceptions, trace sources or hosts, and forward them to framework calls, so a
 * wrong argument type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
    internal partial class ImageProcessorHost : ImageProcessorBase
	{
		public event ImageProcessorHost.ImagesEventHandler ImagesAdded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// The accessor takes a snapshot of the handler list. It combines the snapshot with
				// value, then swaps the result in only if the field still holds that snapshot.
				// Delegates are immutable, so the snapshot itself never changes.
				ImageProcessorHost.ImagesEventHandler handler = this.imagesAdded;
				ImageProcessorHost.ImagesEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ImagesEventHandler combined = (ImageProcessorHost.ImagesEventHandler)Delegate.Combine(comparand, value);
					// CompareExchange returns the value it found. If another thread subscribed or
					// unsubscribed in the meantime, that value differs from comparand and the loop
					// retries on the fresh list, so no concurrent change is lost.
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImagesEventHandler>(ref this.imagesAdded, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ImageProcessorHost.ImagesEventHandler handler = this.imagesAdded;
				ImageProcessorHost.ImagesEventHandler comparand;
				do
				{
					comparand = handler;
					// Delegate.Remove drops the last occurrence of value. If value is not in the
					// list, the list comes back unchanged and the first swap succeeds. Removing
					// the only handler leaves the field null.
					ImageProcessorHost.ImagesEventHandler remaining = (ImageProcessorHost.ImagesEventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImagesEventHandler>(ref this.imagesAdded, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		/// <summary>
		/// Uses the same retrying compare-and-swap pattern as ImagesAdded, applied to the
		/// imagesRemoved field.
		/// </summary>
		public event ImageProcessorHost.ImagesEventHandler ImagesRemoved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ImageProcessorHost.ImagesEventHandler handler = this.imagesRemoved;
				ImageProcessorHost.ImagesEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ImagesEventHandler combined = (ImageProcessorHost.ImagesEventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImagesEventHandler>(ref this.imagesRemoved, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ImageProcessorHost.ImagesEventHandler handler = this.imagesRemoved;
				ImageProcessorHost.ImagesEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ImagesEventHandler remaining = (ImageProcessorHost.ImagesEventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImagesEventHandler>(ref this.imagesRemoved, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap pattern, applied to imageAdded, whose handlers also
		/// receive a progress value.
		/// </summary>
		public event ImageProcessorHost.ImageAddedEventHandler ImageAdded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ImageProcessorHost.ImageAddedEventHandler handler = this.imageAdded;
				ImageProcessorHost.ImageAddedEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ImageAddedEventHandler combined = (ImageProcessorHost.ImageAddedEventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImageAddedEventHandler>(ref this.imageAdded, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ImageProcessorHost.ImageAddedEventHandler handler = this.imageAdded;
				ImageProcessorHost.ImageAddedEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ImageAddedEventHandler remaining = (ImageProcessorHost.ImageAddedEventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ImageAddedEventHandler>(ref this.imageAdded, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap pattern, applied to resultReported, whose handlers
		/// receive a result and an optional dispatcher.
		/// </summary>
		public event ImageProcessorHost.ResultReportedEventHandler ResultReported
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				ImageProcessorHost.ResultReportedEventHandler handler = this.resultReported;
				ImageProcessorHost.ResultReportedEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ResultReportedEventHandler combined = (ImageProcessorHost.ResultReportedEventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ResultReportedEventHandler>(ref this.resultReported, combined, comparand);
				}
				while (handler != comparand);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				ImageProcessorHost.ResultReportedEventHandler handler = this.resultReported;
				ImageProcessorHost.ResultReportedEventHandler comparand;
				do
				{
					comparand = handler;
					ImageProcessorHost.ResultReportedEventHandler remaining = (ImageProcessorHost.ResultReportedEventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<ImageProcessorHost.ResultReportedEventHandler>(ref this.resultReported, remaining, comparand);
				}
				while (handler != comparand);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseImagesAdded(IList<MediaItem> images)
		{
			// With no subscribers the field is null, and invoking it would throw
			// NullReferenceException, so the raise is skipped.
			if (this.imagesAdded != null)
			{
				this.imagesAdded(this, images);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseImagesRemoved(IList<MediaItem> images)
		{
			if (this.imagesRemoved != null)
			{
				this.imagesRemoved(this, images);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddImage(MediaItem image, float progress)
		{
			// The state object carries the image so that its Matches method can serve as the
			// predicate run over every item in Images.
			ImageProcessorHost.AddImageState state = new ImageProcessorHost.AddImageState();
			state.image = image;
			// Insertion needs both checks to pass. For example, if Images holds A and B, adding A
			// again skips the insertion, but the imageAdded handlers below still run for A.
			if (!this.Images.Contains(state.image) && this.Images.Where(new Func<MediaItem, bool>(state.Matches)).Count<MediaItem>() == 0)
			{
				this.Images.Add(state.image);
				// The property change is sent only when the collection actually grew. The property
				// name is a string looked up by id.
				this.OnPropertyChanged((string)GetString(2792));
			}
			if (this.imageAdded == null)
			{
				return;
			}
			// The progress value reaches the handlers unchanged. This line is reached whether or
			// not the image was inserted.
			this.imageAdded(this, state.image, progress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReportResult(IP2ErrorInformation result, SafeDispatcher dispatcher = null)
		{
			if (this.resultReported != null)
			{
				// The dispatcher defaults to null and is handed to the handlers as given.
				this.resultReported(this, result, dispatcher);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesFilterPattern(string text)
		{
			// Builds five strings: three are looked up by id, and two come from
			// OpenFileFilterDirectory, one raw and one passed through bm. bn combines them, and cm
			// tests text against the result, which is returned as is.
			string[] value = new string[]
			{
				(string)GetString(4094),
				ImageProcessorHost.OpenFileFilterDirectory,
				(string)GetString(4108),
				(string)bm(ImageProcessorHost.OpenFileFilterDirectory),
				(string)GetString(4126)
			};
			return cm(text, bn(value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvalidateCommands()
		{
			// Makes WPF's CommandManager raise RequerySuggested, so that bound commands re-query
			// CanExecute.
			CommandManager.InvalidateRequerySuggested();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnsTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnsFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			JGHHLPOEPGKIEHFGGBENOCLKFFPKDCCLNLGO.DGKPAOFAHGPANBKCELJHMGDBPFIKHLIACGPJ.PGNPDGCFJMEKIIKJFOIFKDCELBGFIPIDIEKB();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetString(int id)
		{
			// Returns object, so callers cast the result to string, as AddImage does.
			return GNLMOCJGBDCGBMDKABJLMLFNKDHCIPNFPHFN.KDCBGDCBCAPMLPPKAJEJHDAMKOBGHJMHFHOJ.IPKPDNAAIIMNGNAIJCBMICEIOHNCJBCNFEJN(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrWhiteSpace(object text)
		{
			// A null argument casts to a null string, and IsNullOrWhiteSpace then returns true. A
			// non-string argument throws before the test runs.
			return string.IsNullOrWhiteSpace((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object o)
		{
			// Directory.Exists reports false for a null path instead of throwing.
			return Directory.Exists((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFolderPath(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTracer(object o)
		{
			// The argument must be an AppHelper. The Tracer it yields is passed on as an object,
			// for example to TraceEvent.
			return ((AppHelper)o).Tracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object o)
		{
			return ((Exception)o).Message;
		}

		/// <summary>
		/// o must be a TraceSource and message a string or null. eventType and id pass through
		/// unchanged to TraceSource.TraceEvent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TraceEvent(object o, TraceEventType eventType, int id, object message)
		{
			((TraceSource)o).TraceEvent(eventType, id, (string)message);
		}

		/// <summary>
		/// Lets static code raise a property change on any ImageProcessorBase, the same call
		/// AddImage makes on its own instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RaisePropertyChanged(object o, object propertyName)
		{
			((ImageProcessorBase)o).OnPropertyChanged((string)propertyName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object o, object s)
		{
			// string.Concat treats null as empty, so Concat("a", null) yields "a".
			return string.Concat((string)o, (string)s);
		}
	}
}
