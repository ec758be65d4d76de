using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using Interop.EvdeNex;
using Ralbevel.ApplicationUtils;
using Ralbevel.LicensingSystem;
using Ralbevel.Registration.RegSys4;
using SyreFen.ViewModels;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// The application's access to licensing: registration state and trial runs from RegSys4,
    /// the licence check at start, update checks and the registration, about and update dialogs.
    /// Without the licensing component nothing is registered and the licence check fails.
    /// </summary>
    public class SyreFenAssembly
    {
        readonly Window owner;
        readonly RegSys4 regSys4 = RegSys4.Instance;

        /// <summary>
        /// The two values are the Visibility of the dialogs' header and of their messages.
        /// </summary>
        public SyreFenAssembly(Window owner, int headerLogoVisibility, int messagesVisibility)
        {
            this.owner = owner;
            SyreFenViewModel.Instance.HeaderLogoVisibility = (Visibility)headerLogoVisibility;
            SyreFenViewModel.Instance.MessagesVisibility = (Visibility)messagesVisibility;
        }

        public RegSys4.ApplicationState GetRegistrationAppState()
        {
            return regSys4 == null ? RegSys4.ApplicationState.AS_UNKNOWN : regSys4.GetApplicationState();
        }

        public void DecrementFeatureRuns(string featureName, int runs)
        {
            if (regSys4 != null)
                regSys4.DecrementFeatureRuns(featureName, runs);
        }

        public int GetFeatureRunsAvailable(string featureName)
        {
            return regSys4 == null ? 0 : regSys4.GetFeatureRunsAvailable(featureName);
        }

        public int GetFeatureRunsTotal(string featureName)
        {
            return regSys4 == null ? 0 : regSys4.GetFeatureRunsTotal(featureName);
        }

        /// <summary>
        /// The licence check at start: a registered application or a running trial may run;
        /// otherwise the registration dialog is shown and only a registration lets it run. A
        /// failure of the component fails the check.
        /// </summary>
        public bool CheckRegistration()
        {
            if (regSys4 == null)
            {
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, "Licence check failed: BralaNia is not available.");
                return false;
            }
            try
            {
                RegSys4.ApplicationState state = GetRegistrationAppState();
                if (state == RegSys4.ApplicationState.AS_REGISTERED || state == RegSys4.ApplicationState.AS_FREE_TRIAL_RUNNING)
                    return true;
                ShowRegistrationDialog();
                return GetRegistrationAppState() == RegSys4.ApplicationState.AS_REGISTERED;
            }
            catch (Exception ex)
            {
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, "Licence check failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Offers the upgrade the licensing service announces, if any.
        /// </summary>
        public void CheckUpgradeNotifier()
        {
            if (regSys4 == null)
                return;
            string version, downloadUrl;
            ReadUpdateInfo(regSys4.RequestService(enumRequestType.eREQUESTTYPE_UPGRADE), out version, out downloadUrl);
            if (downloadUrl != null)
                ShowDialog(new UpdateDialog(version, downloadUrl));
        }

        /// <summary>
        /// Offers an available update; true when the user started its download, so the
        /// application should close for the installation.
        /// </summary>
        public bool CheckUpdateAsync()
        {
            if (regSys4 == null)
                return false;
            string version, downloadUrl;
            ReadUpdateInfo(regSys4.GetUpdateInfoXML(), out version, out downloadUrl);
            return downloadUrl != null && ShowDialog(new UpdateDialog(version, downloadUrl)) == true;
        }

        public void ShowRegistrationDialog()
        {
            ShowDialog(new RegistrationDialog(regSys4, null));
        }

        public void ShowEmailRegistrationDialog(string text)
        {
            ShowDialog(new RegistrationDialog(regSys4, text ?? String.Empty));
        }

        public void ShowAboutDialogEx(bool showHeader, bool showVersion, bool showLicense)
        {
            ShowDialog(new AboutDialog(regSys4, showHeader, showVersion, showLicense));
        }

        public void ShowUpdateDialog()
        {
            string version = null, downloadUrl = null;
            if (regSys4 != null)
                ReadUpdateInfo(regSys4.GetUpdateInfoXML(), out version, out downloadUrl);
            ShowDialog(new UpdateDialog(version, downloadUrl));
        }

        /// <summary>
        /// Fills the placeholders of a text with the licensing component's answers:
        /// {GetFeatureRunsAvailable:SavePhoto} calls that member with the argument after the colon.
        /// Placeholders of unknown members, and all of them without the component, stay.
        /// </summary>
        public object CallBralaNiaReflection(string text)
        {
            return Regex.Replace(text, @"\{(\w+)(?::([^}]*))?\}", match =>
            {
                MethodInfo method = typeof(IBralaNia3).GetMethod(match.Groups[1].Value);
                object[] arguments = match.Groups[2].Success ? new object[] { match.Groups[2].Value } : new object[0];
                if (regSys4 == null || method == null || method.GetParameters().Length != arguments.Length)
                    return match.Value;
                return Convert.ToString(method.Invoke(regSys4.BralaNia, arguments), CultureInfo.CurrentCulture);
            });
        }

        bool? ShowDialog(Window dialog)
        {
            if (owner != null && owner.IsVisible)
                dialog.Owner = owner;
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Takes the first web address of an element named *_URL and the first element named
        /// *VERSION* from the update information.
        /// </summary>
        static void ReadUpdateInfo(string xml, out string version, out string downloadUrl)
        {
            version = null;
            downloadUrl = null;
            if (xml.IsNullOrWhiteSpace())
                return;
            try
            {
                var updateInfo = new XmlDocument();
                updateInfo.LoadXml(xml);
                foreach (XmlElement element in updateInfo.GetElementsByTagName("*"))
                {
                    if (element.FirstChild == null || element.FirstChild.NodeType != XmlNodeType.Text)
                        continue;
                    if (downloadUrl == null && element.LocalName.EndsWith("_URL") && element.InnerText.IsValidUrl())
                        downloadUrl = element.InnerText;
                    else if (version == null && element.LocalName.Contains("VERSION"))
                        version = element.InnerText;
                }
            }
            catch (XmlException ex)
            {
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, ex.Message);
            }
        }
    }
}
