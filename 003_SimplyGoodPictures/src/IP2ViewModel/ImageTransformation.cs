using System;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using SimplyGoodPictures.DataTypes;

namespace IP2ViewModel
{
    /// <summary>
    /// Runs a job on a picture's loaded frame, starting at once after the images view model's
    /// current operation. The frame itself stays as loaded, so every run starts from it: a run for
    /// the preview keeps the resulting frame, metadata and bitmap as the picture's preview; a run
    /// for the original only replaces the bitmap shown as the original.
    /// </summary>
    class ImageTransformation : AsyncJobExecutor
    {
        readonly IP2ImagesViewModel owner;
        readonly MediaItem image;
        readonly bool original;

        public ImageTransformation(IP2ImagesViewModel owner, MediaItem image, IFrameJob job, bool original)
            : base(owner.Dispatcher, owner.ImageProcessor, job, image.Frame, image.MetaData)
        {
            this.owner = owner;
            this.image = image;
            this.original = original;
            TransformationProgressed += OnTransformationProgressed;
            TransformationSucceeded += OnTransformationSucceeded;
            TransformationCanceled += OnTransformationCanceled;
            StartExternExecution(owner.GetCurrentOperation(), owner.ThumbnailSize, original ? ApprovalOptions.Bitmap : ApprovalOptions.Frame | ApprovalOptions.Bitmap);
        }

        void OnTransformationProgressed(float progress)
        {
            owner.OnTransformationProgress(image, progress);
        }

        void OnTransformationSucceeded()
        {
            ClearCurrentOperation();
            owner.OnImageTransformed(image);
        }

        void OnTransformationCanceled()
        {
            ClearCurrentOperation();
            owner.OnTransformationStopped(image);
        }

        /// <summary>
        /// Only a run that is still the current operation is cleared, so a newer one stays.
        /// </summary>
        void ClearCurrentOperation()
        {
            if (owner.GetCurrentOperation() == this)
            {
                owner.SetCurrentOperation(null);
            }
        }

        protected override void ReceiveResult(IImageMetadata metadata, IImageFrame frame, WriteableBitmap bitmap, WriteableBitmap thumbnail)
        {
            if (original)
            {
                image.Bitmap = bitmap;
            }
            else
            {
                image.PreviewFrame = frame;
                image.PreviewMetaData = metadata;
                image.PreviewBitmap = bitmap;
            }
        }

        protected override void HandleError(Exception exception)
        {
            owner.ReportError(IP2Error.EXECUTING, exception, image, dispatcher);
            ClearCurrentOperation();
        }
    }
}
