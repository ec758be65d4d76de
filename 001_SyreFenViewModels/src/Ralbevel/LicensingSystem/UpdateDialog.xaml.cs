using System.Diagnostics;
using System.Windows;

namespace Ralbevel.LicensingSystem
{
    /// <summary>
    /// Offers an update: the download opens its address and ends the dialog with DialogResult
    /// true. Without an address it only tells that no update is available.
    /// </summary>
    public partial class UpdateDialog : Window
    {
        readonly string downloadUrl;

        public UpdateDialog(string version, string downloadUrl)
        {
            InitializeComponent();
            this.downloadUrl = downloadUrl;
            message.Text = downloadUrl == null ? "No update is available."
                : "An update is available" + (string.IsNullOrEmpty(version) ? "." : ": version " + version + ".");
            download.Visibility = downloadUrl == null ? Visibility.Collapsed : Visibility.Visible;
        }

        void Download_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(downloadUrl);
            DialogResult = true;
        }
    }
}
