using System.Windows.Controls;

namespace SimplyGoodPictures.View
{
    /// <summary>
    /// Interaction logic for AdvancedSettings.xaml: the settings of the main view model, shown
    /// while its IsAdvancedSettingsVisible is set.
    /// </summary>
    public partial class AdvancedSettings : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSettings" /> class.
        /// </summary>
        public AdvancedSettings()
        {
            this.InitializeComponent();
        }
    }
}
