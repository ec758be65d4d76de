using SimplyGoodPictures.DataTypes;

namespace IP2ViewModel
{
    /// <summary>
    /// The image item under the name the main view model and the images view model use; all of it
    /// is MediaItem.
    /// </summary>
    class IP2ImageViewModel : MediaItem
    {
    }
}
