/*
 * Turns user commands into image-processing work on the host. Most entry points build MediaItem
 * records from file paths, or take existing items, and create a frame job from XML through the
 * HDX4ImageProcessor stored in imageProcessor. They then hand an operation object to
 * SetCurrentOperation. InitializeViewModel has to run before any method that casts imageProcessor.
 * Failures while building jobs or frames are packed into an IP2ErrorInformation and passed to
 * ReportError instead of being thrown. The cancel handlers and the delegate add/remove methods
 * share the current operation, the cancelRequested flag and the messageBoxHandler and
 * inputDirChanged fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using LORRONIX.ImageProcessor2.Interop;
using Ralbevel.Exceptions;
using Ralbevel.Localization;
using HDX4Interface.Common;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;

namespace DrameDor.ImageProcessing
{
    partial class ImageProcessorHost : ImageProcessorBase
    {
		#region Interface Methods

		/// <summary>
		/// Initializes the ViewModel
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeViewModel()
		{
			// A COMException from creating the processor or its two derived fields becomes a
			// MissingComponentException for the caller. Any other exception is reported and
			// swallowed, so the method returns normally with those fields possibly unset.
			try
			{
				imageProcessor = new HDX4ImageProcessor();
				PEKKAOIGPNBEFFIMNEPEDNMIBLMAHEBJEIAO = bh(imageProcessor);
				BBMPAJCMKBHAGMPLDKCMLDOIFJHAMNGKNONM = bi(imageProcessor);
			}
			catch (COMException)
			{
				throw new MissingComponentException(Locale.RF_GDI_PLUS_REDISTRIBUTABLE_HAS_NOT_BEEN_INSTALLED_U0016, ActionType.UserInitiated);
			}
			catch (System.Exception ex)
			{
				IP2ErrorInformation error = default(IP2ErrorInformation);
				error.error = IP2ViewModel.IP2Error.INITIALIZE_HDX4IMAGEPROCESSOR2;
				error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
				error.ex = ex;
				ReportError(error, null);
			}
		}

		#region Conversion / Transformation

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ADDTASKS(IList<MediaItem> items)
		{
			// Null or empty input creates no task at all.
			if (items != null && items.Count > 0)
			{
				// This task is created but not passed to SetCurrentOperation,
				// unlike the one in ADDTASKSANDFOLDERS.
				new PEBLBCHCLFHBBGHGOFLMFNBOLAJINAJFDILD(this, items, false);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void ADDTASKSANDFOLDERS(IList<Tuple<string, string>> itemAndFolders)
		{
			// Only null is rejected here; an empty list still produces a task with no items.
			if (itemAndFolders == null) return;

			IList<MediaItem> items = new List<MediaItem>();
			foreach (var itemAndFolder in itemAndFolders)
			{
				MediaItem item = new MediaItem();
				// new Uri throws on a relative or malformed string, which aborts the whole loop
				// before any task is set, so each Item1 needs to be an absolute path or URI.
				item.File = new Uri(itemAndFolder.Item1);
				item.FileName = Path.GetFileName(itemAndFolder.Item1);
				item.FileNameWithoutExtension = Path.GetFileNameWithoutExtension(itemAndFolder.Item1);
				item.FileFormat = GetImageFileFormat(item.File);

				// A blank or whitespace folder leaves RelativeFolderPath at its default. For
				// example, an absolute path ending in x.jpg paired with " " gives FileName x.jpg,
				// FileNameWithoutExtension x and no relative folder.
				if (!string.IsNullOrWhiteSpace(itemAndFolder.Item2))
				{
					item.RelativeFolderPath = itemAndFolder.Item2;
				}

				items.Add(item);
			}

			// The task built here takes true where ADDTASKS passes false, and it becomes the
			// current operation.
			SetCurrentOperation(new PEBLBCHCLFHBBGHGOFLMFNBOLAJINAJFDILD(this, items, true));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ADDSINGLETASK(string strFile)
		{
			IList<MediaItem> items = new List<MediaItem>();
			MediaItem item = new MediaItem();

			Uri fileUri = new Uri(strFile);
			item.File = fileUri;
			item.FileName = Path.GetFileName(strFile);
			item.FileNameWithoutExtension = Path.GetFileNameWithoutExtension(strFile);
			item.FileFormat = GetImageFileFormat(fileUri);

			items.Add(item);

			// The job comes from CurrentXmlProfile, so that profile must be set before loading.
			// Exceptions from this call are not caught here, unlike in STARTPROCESSING.
			IFrameJob job = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);

			// SaveDir is turned into a Uri even though this batch is of type LOADING, so it must
			// be an absolute path here too.
			SetCurrentOperation(new ImageBatchProcessor(this, IP2ViewModel.IP2BatchType.LOADING, items, job, new System.Uri(SaveDir), TargetFileFormat));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageFileFormat GetImageFileFormat(Uri uri)
		{
			return bj(an(uri));
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LOADFILEATINPLACE(MediaItem item)
		{
			SetCurrentOperation(new BMHLJHEJBEIABDJIKAHOPJKBLKNPFEOMHFEM(this, item));
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void STARTPROCESSING(string strFile)
		{
			// The created job is not kept; the call acts as a gate. If it throws, the failure is
			// reported as SAVING_IMAGE with CurrentImage attached, and the method returns before
			// any task is constructed.
			try
			{
                // create XMLFrameJob from XML
				((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
			}
			catch (System.Exception ex)
			{
				IP2ErrorInformation error = default(IP2ErrorInformation);
				error.error = IP2ViewModel.IP2Error.SAVING_IMAGE;
				error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
				error.ex = ex;
				error.image = CurrentImage;
				ReportError(error, null);
				return;
			}

			var items = new List<MediaItem>();

			items.Add(CurrentImage);

			// The task gets CurrentImage and the target path directly and is not passed to
			// SetCurrentOperation.
			new HKAKEFNMKIAFEFFGDECJLMBMKHBMAMIKADNK(this, CurrentImage, strFile);
		}



		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SAVECURRENTIMAGES(IList<MediaItem> items, string strSaveFolder)
		{
            // Only null falls back to SaveDir; an empty string is passed on unchanged.
            if (strSaveFolder == null)
                strSaveFolder = SaveDir;
			
            if (!Directory.Exists(strSaveFolder))
			{
                string strMessage = string.Format(Locale.SU_THE_DIRECTORY_0_DOES_NOT_EXIST_CREATE_IT, strSaveFolder);
                MessageBoxResult result = MessageBoxResult.None;
                // Without a registered handler the result stays None, so a missing folder makes
                // the method return without creating it or saving anything.
                if (messageBoxHandler != null)
                {
                    result = CustomMessageBox(
                                    strMessage,
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Information,
                                    MessageBoxResult.OK,
                                    MessageBoxOptions.DefaultDesktopOnly);
                }
                
                // Only OK creates the folder; Cancel, None or any other answer ends the save.
                if (MessageBoxResult.OK == result)
                {
                    Directory.CreateDirectory(strSaveFolder);
                }
                else return;
            }

			IFrameJob job = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
			// Copying into a new list keeps later additions to or removals from the caller's list
			// out of the batch. A null items argument makes the foreach throw.
			IList<MediaItem> newItems = new List<MediaItem>();
			foreach (var item in items)
			{
				newItems.Add(item);
			}

			SetCurrentOperation(new ImageBatchProcessor(this, IP2ViewModel.IP2BatchType.SAVING, newItems, job, new System.Uri(strSaveFolder), TargetFileFormat));
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SAVECURRENTIMAGE(MediaItem item, string strSaveFolder)
		{
			// Nothing is saved unless there is a current image and GetFrame returns a frame for
			// it, even though the frame actually saved is taken from item.
			if (CurrentImage == null)
				return;
			if (GetFrame(CurrentImage) == null)
				return;

			// job built from xml
			string strImageIP2StrFile = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3236);
			strImageIP2StrFile = (string)Concat(strImageIP2StrFile, strSaveFolder);
			strImageIP2StrFile = (string)Concat(strImageIP2StrFile, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3380));

			IFrameJob job;
			IImageFrame frame;
			// Job creation and the frame lookup for item share one try. Either failure is reported
			// as EXECUTING with item attached, and no operation starts.
			try
			{
				job = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(strImageIP2StrFile, null);
				frame = (IImageFrame)GetFrame(item);
			}
			catch (System.Exception ex)
			{
				IP2ErrorInformation error = default(IP2ErrorInformation);
				error.error = IP2ViewModel.IP2Error.EXECUTING;
				error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
				error.ex = ex;
				error.image = item;
				ReportError(error, null);
				return;
			}
			// The final argument is false here, where INPLACESAVECURRENTIMAGE passes true.
			SetCurrentOperation(new PPPAENECGKPCEGDPFFEMNOAGKGHMFKIFNJON(this, item, frame, job, false));
		}

		/// <summary>
		/// Same guards, XML assembly and error handling as SAVECURRENTIMAGE; only the final true
		/// flag differs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void INPLACESAVECURRENTIMAGE(MediaItem item, String strSaveFolder)
		{
			if (CurrentImage == null)
				return;
			if (GetFrame(CurrentImage) == null)
				return;

			// job built from xml
			String strImageIP2StrFile = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3236);
			strImageIP2StrFile = (string)Concat(strImageIP2StrFile, strSaveFolder);
			strImageIP2StrFile = (string)Concat(strImageIP2StrFile, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3380));

			IFrameJob job;
			IImageFrame frame;

			try
			{
				job = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(strImageIP2StrFile, null);
				frame = (IImageFrame)GetFrame(item);
			}
			catch (System.Exception ex)
			{
				IP2ErrorInformation error = default(IP2ErrorInformation);
				error.error = IP2ViewModel.IP2Error.EXECUTING;
				error.imageProcessorResultCode = ResultCode.ErrorUnclassified;
				error.ex = ex;
				error.image = item;
				ReportError(error, null);
				return;
			}

			SetCurrentOperation(new PPPAENECGKPCEGDPFFEMNOAGKGHMFKIFNJON(this, item, frame, job, true));
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageBoxResult CustomMessageBox(string message, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
            // Returns None when no handler is registered, which SAVECURRENTIMAGES treats as a
            // refusal to create the folder.
            if (messageBoxHandler != null)
                return AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(messageBoxHandler, this, message, button, image, defaultResult, options);
            return MessageBoxResult.None;
		}

		#endregion

		#endregion

		#region Events

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelCommandHandler(object parameter)
		{
			// The operation is signalled first if one exists. cancelRequested is set in both
			// cases, so a cancel with nothing running still leaves the flag true.
			if (GetCurrentOperation() != null)
			{
				SignalCancelation(GetCurrentOperation());
			}
			cancelRequested = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CancelCommandEnabledHandler(object parameter)
		{
			// Cancel stays enabled while IsProcessing is true, even when no operation object is
			// current.
			if (GetCurrentOperation() != null || IsProcessing)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddMessageBoxHandler(MessageBoxHandler handler)
		{
			// Lock-free add: combine the handler with a snapshot and publish it only if the field
			// still holds that snapshot. If another thread changed the field, CompareExchange
			// returns the newer value and the loop retries with it. A null handler leaves the list
			// unchanged.
			MessageBoxHandler current = messageBoxHandler;
			MessageBoxHandler expected;
			do
			{
				expected = current;
				MessageBoxHandler combined = (MessageBoxHandler)Delegate.Combine(expected, handler);
				current = Interlocked.CompareExchange<MessageBoxHandler>(ref messageBoxHandler, combined, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveMessageBoxHandler(MessageBoxHandler handler)
		{
			// Same retry loop using Delegate.Remove, which drops the last matching occurrence.
			// Removing a handler that is not present leaves the field as it was, and removing the
			// only handler sets the field to null.
			MessageBoxHandler current = messageBoxHandler;
			MessageBoxHandler expected;
			do
			{
				expected = current;
				MessageBoxHandler remaining = (MessageBoxHandler)Delegate.Remove(expected, handler);
				current = Interlocked.CompareExchange<MessageBoxHandler>(ref messageBoxHandler, remaining, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddInputDirChangedHandler(DirChangedEventHandler handler)
		{
			// Same compare-and-swap pattern as AddMessageBoxHandler, applied to inputDirChanged.
			DirChangedEventHandler current = inputDirChanged;
			DirChangedEventHandler expected;
			do
			{
				expected = current;
				DirChangedEventHandler combined = (DirChangedEventHandler)Delegate.Combine(expected, handler);
				current = Interlocked.CompareExchange<DirChangedEventHandler>(ref inputDirChanged, combined, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		#endregion
	}
}
