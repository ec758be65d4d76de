using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using EMLanguage;
using LORRONIX.ImageProcessor2;
using IP2ViewModel;
using LORRONIX.ImageProcessor2.DataAnalysis;
using LORRONIX.ImageProcessor2.Image;
using LORRONIX.ImageProcessor2.Interop.Utils;
using LORRONIX.ImageProcessor2.Interop;
using LORRONIX.ImageProcessor2.Layout;
using EMCSUSBDeviceLib;
using System.Windows.Interop;

namespace DrameDor.Saving
{
    class ImageSaveOperation : AsyncImageSaver
    {
        private ImageSaveHost owner;
        private PictureItem item;
        private string outputPath;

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
            SaveErrorInfo errorInfo = default(SaveErrorInfo);
            errorInfo.Error = IP2Error.SAVING_IMAGE;
            // The error code is always ErrorUnclassified; the exception itself is passed along in
            // the Exception field.
            errorInfo.Result = ResultCode.ErrorUnclassified;
            errorInfo.Exception = e;
            errorInfo.Item = item;
            // The host's dispatcher goes with the report so the error can be shown on the UI
            // thread. The operation is cleared only after the report.
            owner.ReportSaveError(errorInfo, GetDispatcher(owner));
            if (GetCurrentOperation(owner) == this)
            {
                SetCurrentOperation(owner, null);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dispatcher GetDispatcher(ImageSaveHost host)
        {
            return host.Dispatcher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetCompressionRatio(ImageSaveHost host)
        {
            return host.CompressionRatio;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentOperation(ImageSaveHost host)
        {
            return host.GetCurrentOperation();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreviewFrame(PictureItem picture)
        {
            return picture.PreviewFrame;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreviewMetaData(PictureItem picture)
        {
            return picture.PreviewMetaData;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetMaskColor()
        {
            // This is a fixed colour, always Magenta, not read from the host or the picture.
            return Colors.Magenta;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentOperation(ImageSaveHost host, CancelableOperation operation)
        {
            host.SetCurrentOperation(operation);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifySaved(ImageSaveHost host, PictureItem picture, string path)
        {
            host.OnImageSaved(picture, path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyProgress(ImageSaveHost host, PictureItem picture, float percentComplete)
        {
            host.OnSaveProgress(picture, percentComplete);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyStateChanged(ImageSaveHost host, PictureItem picture, string path)
        {
            host.OnSaveStateChanged(picture, path);
        }
    }
}
