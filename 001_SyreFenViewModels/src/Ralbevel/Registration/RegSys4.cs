using System;
using System.Diagnostics;
using Interop.EvdeNex;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.Registration.RegSys4
{
    /// <summary>
    /// Registration system over the licensing component BralaNia (version 4 interfaces). Every
    /// answer about licences, trial runs and registration comes from the component.
    /// </summary>
    public class RegSys4
    {
        /// <summary>
        /// The application states the component reports, in the order of its numeric values.
        /// </summary>
        public enum ApplicationState
        {
            AS_UNKNOWN,
            AS_FREE_TRIAL_RUNNING,
            AS_FREE_TRIAL_EXPIRED,
            AS_REGISTERED
        }

        static readonly object instanceLock = new object();
        static RegSys4 instance;
        static bool instanceCreated;

        /// <summary>
        /// The registration system of the installed BralaNia COM component; null when the
        /// component cannot be created.
        /// </summary>
        public static RegSys4 Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (!instanceCreated)
                    {
                        instanceCreated = true;
                        try
                        {
                            instance = new RegSys4(new BralaNiaClass());
                        }
                        catch (Exception ex)
                        {
                            AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, "BralaNia not available: " + ex.Message);
                        }
                    }
                    return instance;
                }
            }
        }

        readonly IBralaNia3 bralaNia;

        /// <summary>
        /// A registration system over the given component object.
        /// </summary>
        public RegSys4(IBralaNia3 bralaNia)
        {
            if (bralaNia == null)
                throw new ArgumentNullException("bralaNia");
            this.bralaNia = bralaNia;
        }

        internal IBralaNia3 BralaNia
        {
            get { return bralaNia; }
        }

        public ApplicationState GetApplicationState()
        {
            var state = (ApplicationState)(int)bralaNia.GetApplicationState();
            return Enum.IsDefined(typeof(ApplicationState), state) ? state : ApplicationState.AS_UNKNOWN;
        }

        public int GetFeatureRunsAvailable(string featureName)
        {
            return (int)bralaNia.GetFeatureRunsAvailable(ref featureName);
        }

        public int GetFeatureRunsTotal(string featureName)
        {
            return (int)bralaNia.GetFeatureRunsTotal(ref featureName);
        }

        public void DecrementFeatureRuns(string featureName, int runs)
        {
            bralaNia.DecrementFeatureRuns(ref featureName, runs);
        }

        /// <summary>
        /// Hands the serial key to the component; true only when the application is registered
        /// afterwards.
        /// </summary>
        public bool RegisterSerial(string serialKey)
        {
            string license;
            bralaNia.RegisterSerial(ref serialKey, out license);
            return GetApplicationState() == ApplicationState.AS_REGISTERED;
        }

        /// <summary>
        /// Registers the serial key for the e-mail address; true only when the application is
        /// registered afterwards.
        /// </summary>
        public bool PreRegisterSerial(string serialKey, string email)
        {
            string license;
            bralaNia.PreRegisterSerial(ref serialKey, ref email, out license);
            return GetApplicationState() == ApplicationState.AS_REGISTERED;
        }

        public bool IsNamedLicenseAvailable(string licenseName)
        {
            return bralaNia.IsNamedLicenseAvailable(ref licenseName) > 0;
        }

        public string GetAvailableLicenseInfoXML()
        {
            return bralaNia.GetAvailableLicenseInfoXML();
        }

        public string GetLicenseInfoXML()
        {
            return bralaNia.GetLicenseInfoXML();
        }

        public string GetVersion()
        {
            return bralaNia.GetVersion();
        }

        public string GetUpdateInfoXML()
        {
            return bralaNia.GetUpdateInfoXML();
        }

        public string RequestService(enumRequestType requestType)
        {
            return bralaNia.RequestService(requestType);
        }

        /// <summary>
        /// Evaluates a visibility condition of the licence feed: terms joined by '|' of which one
        /// must hold; a term is an application state name (AS_FREE_TRIAL_RUNNING) or a licence
        /// name, and a leading '!' negates it.
        /// </summary>
        public bool EvaluateCondition(string condition)
        {
            foreach (string part in condition.Split('|'))
            {
                string term = part.Trim();
                bool negate = term.StartsWith("!");
                if (negate)
                    term = term.Substring(1).Trim();
                if (term.Length == 0)
                    continue;
                bool holds = Enum.IsDefined(typeof(ApplicationState), term)
                    ? GetApplicationState().ToString() == term
                    : IsNamedLicenseAvailable(term);
                if (holds != negate)
                    return true;
            }
            return false;
        }
    }
}
