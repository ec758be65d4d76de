namespace LORRONIX.ImageProcessor2
{
    using System;

    /// <summary>
    /// Tells which results of a loaded or transformed frame are wanted; None rejects the frame.
    /// </summary>
    [Flags]
    public enum ApprovalOptions
    {
        None = 0,

        /// <summary>
        /// The engine frame itself, handed over to the receiver.
        /// </summary>
        Frame = 1,

        /// <summary>
        /// A WriteableBitmap of the frame.
        /// </summary>
        Bitmap = 2,

        /// <summary>
        /// A thumbnail WriteableBitmap of the frame.
        /// </summary>
        Thumbnail = 4,

        Everything = Frame | Bitmap | Thumbnail
    }
}
