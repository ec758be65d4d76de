/*
 * Builds the registration dialog over RegSys4 and BuyNowViewModel. The register button hands the
 * trimmed serial key to RegSys4, together with the e-mail address in e-mail mode. Only a
 * registered state afterwards closes the dialog with DialogResult true.
 */
using System.Windows;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;
using SyreFen.ViewModels;

namespace Ralbevel.LicensingSystem
{
    /// <summary>
    /// Shows the licence on offer (BuyNowViewModel) and registers a serial key, with the e-mail
    /// address when a message asks for e-mail registration. DialogResult is true once registered.
    /// </summary>
    public partial class RegistrationDialog : Window
    {
        readonly RegSys4 regSys4;
        readonly bool withEmail;

        public RegistrationDialog(RegSys4 regSys4, string emailRegistrationText)
        {
            InitializeComponent();
            this.regSys4 = regSys4;
            // Null text selects plain registration. SyreFenAssembly passes an empty string instead
            // of null for e-mail registration, so even an empty message turns e-mail mode on.
            withEmail = emailRegistrationText != null;
            DataContext = BuyNowViewModel.Instance;
            applicationName.Text = TranslationManager.Instance.GetString("IDS_DLG_T0_APPLICATION_NAME");
            message.Text = emailRegistrationText;
            message.Visibility = withEmail ? Visibility.Visible : Visibility.Collapsed;
            emailPanel.Visibility = message.Visibility;
            // Without the component the button is disabled, so Register_Click runs only when there
            // is a RegSys4 to call.
            register.IsEnabled = regSys4 != null;
            if (regSys4 == null)
                status.Text = "The licensing component is not available.";
        }

        void Register_Click(object sender, RoutedEventArgs e)
        {
            bool registered = withEmail
                ? regSys4.PreRegisterSerial(serialKey.Text.Trim(), email.Text.Trim())
                : regSys4.RegisterSerial(serialKey.Text.Trim());
            // On failure the dialog stays open, so another key can be tried.
            if (registered)
                DialogResult = true;
            else
                status.Text = "The serial key was not accepted.";
        }
    }
}
