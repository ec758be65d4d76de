using System.Windows;

namespace SimplyGoodPictures.View
{
    /// <summary>
    /// Interaction logic for PhotoInformations.xaml: the facts of the current photo, shown on the
    /// main view model as data context.
    /// </summary>
    public partial class PhotoInformations : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoInformations" /> class.
        /// </summary>
        public PhotoInformations()
        {
            this.InitializeComponent();
        }
    }
}
