/*
 * Fills the about dialog once, on construction. It shows the translated application name, the
 * program version (plus the licensing component's version when one exists) and the registration
 * state with the licence XML. Each of these sections is shown or collapsed by its own flag.
 */
using System;
using System.Reflection;
using System.Windows;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;

namespace Ralbevel.LicensingSystem
{
    /// <summary>
    /// Application name, versions of the program and of the licensing component, and the
    /// registration state with the licence information.
    /// </summary>
    public partial class AboutDialog : Window
    {
        public AboutDialog(RegSys4 regSys4, bool showHeader, bool showVersion, bool showLicense)
        {
            InitializeComponent();
            applicationName.Text = TranslationManager.Instance.GetString("IDS_DLG_T0_APPLICATION_NAME");
            applicationName.Visibility = showHeader ? Visibility.Visible : Visibility.Collapsed;
            // Uses the executing assembly when there is no entry assembly, as AppHelper does.
            Assembly application = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            version.Text = "Version " + application.GetName().Version
                + (regSys4 != null ? Environment.NewLine + "Licensing component " + regSys4.GetVersion() : "");
            version.Visibility = showVersion ? Visibility.Visible : Visibility.Collapsed;
            // The state enum prints by name, for example AS_REGISTERED, above the component's raw
            // licence XML.
            license.Text = regSys4 == null ? "The licensing component is not available."
                : regSys4.GetApplicationState() + Environment.NewLine + regSys4.GetLicenseInfoXML();
            license.Visibility = showLicense ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
