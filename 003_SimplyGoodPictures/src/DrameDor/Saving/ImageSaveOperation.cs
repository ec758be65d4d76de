using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using SimplyGoodPictures.DataTypes;
using LORRONIX.ImageProcessor2.Interop;
using System.Windows.Interop;

namespace DrameDor.Saving
{
    class ImageSaveOperation : AsyncImageSaver
    {
        private IP2ImagesViewModel owner;
        private MediaItem item;
        private string outputPath;

        /// <summary>
        /// Opens the output file and starts saving the item's processed frame at once, after the
        /// owner's current operation.
        /// </summary>
        public ImageSaveOperation(IP2ImagesViewModel owner, MediaItem item, string outputPath)
            : base(GetDispatcher(owner), owner.ImageProcessor, GetCompressionRatio(owner), new Uri(outputPath))
        {
            this.owner = owner;
            this.item = item;
            this.outputPath = outputPath;
            SavingSucceeded += OnSaveCompleted;
            SavingProgressed += OnSaveProgress;
            SavingCanceled += OnSaveStateChanged;
            StartSaving((CancelableOperation)GetCurrentOperation(owner));
            // Transparent parts are filled with the mask colour where the format has no alpha.
            SendFrame((IImageFrame)GetPreviewFrame(item), (IImageMetadata)GetPreviewMetaData(item), GetMaskColor());
            Finish();
        }

        /// <summary>
        /// On the UI thread, update the UI to show that the save finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveCompleted()
        {
            // Clear the host's current operation only if it is still this one, so a newer
            // operation registered since this one started stays in place.
            if (GetCurrentOperation(owner) == this)
            {
                SetCurrentOperation(owner, null);
            }
            // The completion notice goes out whether or not this operation was still current; the
            // saved item and path are reported either way.
            NotifySaved(owner, item, outputPath);
        }
        /// <summary>
        /// On the UI thread, update the UI to show progress.
        /// </summary>
        /// <param name="percentComplete">0-100 representing the percent complete of the save operation</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveProgress(float percentComplete)
        {
            NotifyProgress(owner, item, percentComplete);
        }
        /// <summary>
        /// On the UI thread, update the UI to show the new state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveStateChanged()
        {
            // Same guard as on completion, so a state change from a superseded operation cannot
            // clear a newer one.
            if (GetCurrentOperation(owner) == this)
            {
                SetCurrentOperation(owner, null);
            }
            NotifyStateChanged(owner, item, outputPath);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool HandleWarning(string message, ResultCode code)
        {
            // Every warning gets the same answer, true, whatever its message or code.
            return true;
        }
        /// <summary>
        /// On the UI thread, notify the user that the operation failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleError(Exception e)
        {
            // Starts from the struct's default value; only the fields set below carry data, and
            // the rest keep their defaults.
            IP2ErrorInformation errorInfo = default(IP2ErrorInformation);
            errorInfo.error = IP2Error.SAVING_IMAGE;
            // The error code is always ErrorUnclassified; the exception itself is passed along in
            // the Exception field.
            errorInfo.imageProcessorResultCode = ResultCode.ErrorUnclassified;
            errorInfo.ex = e;
            errorInfo.image = item;
            // The host's dispatcher goes with the report so the error can be shown on the UI
            // thread. The operation is cleared only after the report.
            owner.ReportError(errorInfo, GetDispatcher(owner));
            if (GetCurrentOperation(owner) == this)
            {
                SetCurrentOperation(owner, null);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SafeDispatcher GetDispatcher(IP2ImagesViewModel host)
        {
            return host.Dispatcher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetCompressionRatio(IP2ImagesViewModel host)
        {
            return host.CompressionRatio;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentOperation(IP2ImagesViewModel host)
        {
            return host.GetCurrentOperation();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreviewFrame(MediaItem picture)
        {
            return picture.PreviewFrame;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreviewMetaData(MediaItem picture)
        {
            return picture.PreviewMetaData;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetMaskColor()
        {
            // This is a fixed colour, always White, not read from the host or the picture.
            return Colors.White;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentOperation(IP2ImagesViewModel host, CancelableOperation operation)
        {
            host.SetCurrentOperation(operation);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifySaved(IP2ImagesViewModel host, MediaItem picture, string path)
        {
            host.OnImageSaved(picture, path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyProgress(IP2ImagesViewModel host, MediaItem picture, float percentComplete)
        {
            host.OnSaveProgress(picture, percentComplete);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyStateChanged(IP2ImagesViewModel host, MediaItem picture, string path)
        {
            host.OnSaveStateChanged(picture, path);
        }
    }
}
