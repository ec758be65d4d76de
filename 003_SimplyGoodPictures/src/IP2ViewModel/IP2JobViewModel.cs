using DrameDor.ViewModels;

namespace IP2ViewModel
{
    /// <summary>
    /// The job view model under the name the main view model uses; all of it is DrameDor's
    /// JobViewModel. The main view model calls three of its methods by other names, given here.
    /// </summary>
    class IP2JobViewModel : JobViewModel
    {
        public IP2JobViewModel(IP2ImagesViewModel imagesViewModel)
            : base(imagesViewModel)
        {
        }

        public string GetCurrentJob(bool geometryOnly)
        {
            return BuildXmlString(geometryOnly);
        }

        public string GetCurrentJobForOriginalImage()
        {
            return BuildTransformString();
        }

        public void RefreshCurrent()
        {
            ProcessCurrentImage();
        }
    }
}
