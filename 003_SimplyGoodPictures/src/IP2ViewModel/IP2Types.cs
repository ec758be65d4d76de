using System;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using SimplyGoodPictures.DataTypes;

namespace IP2ViewModel
{
    /// <summary>
    /// The operation of the images view model that failed.
    /// </summary>
    enum IP2Error
    {
        LOADING_IMAGE,
        SAVING_IMAGE,
        EXECUTING,
        INITIALIZE_HDX4IMAGEPROCESSOR2
    }

    /// <summary>
    /// How the job view model's resize values are read: as pixels, or as percentages of the image.
    /// </summary>
    enum IP2RESIZEPARAMS
    {
        PIXEL,
        PERCENT
    }

    /// <summary>
    /// Interpolations of the engine's downsample step; the name is written into the job as it is.
    /// </summary>
    enum IP2INTERPOLATIONS
    {
        NEAREST,
        LINEAR,
        CUBIC2P_BSPLINE,
        CUBIC2P_CATMULLROM,
        CUBIC2P_B05C03,
        LANCZOS,
        LANCZOS_SMOOTH,
        LANCZOS_ANTIALIAS
    }

    /// <summary>
    /// What went wrong, handed to the images view model's OnError subscribers. ex and image may be
    /// null.
    /// </summary>
    struct IP2ErrorInformation
    {
        public IP2Error error;
        public ResultCode imageProcessorResultCode;
        public Exception ex;
        public MediaItem image;
    }

    delegate void IP2ImageEventHandler(object sender, MediaItem image, string path);

    delegate void IP2ProgressEventHandler(object sender, MediaItem image, float progress);

    delegate void IP2ErrorEventHandler(object sender, IP2ErrorInformation error, SafeDispatcher dispatcher);
}
