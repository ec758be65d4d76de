// Stand-in for the BralaNia licensing COM component (Interop.EvdeNex.IBralaNia3), which cannot be
// had here. It is a licence server that always refuses: no serial key registers, no licence is
// granted, the trial is over and no feature has runs left. Only the tests compile it and hand it
// to RegSys4 by their own call; the program never selects it. Members RegSys4 does not call throw.
using System;
using Interop.EvdeNex;

namespace Stubs.BralaNia
{
    /// <summary>
    /// Every member answers with a fixed value and ignores its arguments. Ref strings come back
    /// unchanged and out licences are set to an empty string. Members outside the small answered
    /// set throw NotSupportedException instead of reaching a licence server.
    /// </summary>
    public class RefusingBralaNia : IBralaNia3
    {
        // RegSys4.ApplicationState.AS_FREE_TRIAL_EXPIRED: never registered, no trial left.
        const double TrialExpired = 2;
        const double Refused = 0;

        public string GetVersion() { return "stand-in"; }
        public double GetApplicationState() { return TrialExpired; }
        public string GetLicenseInfoXML() { return String.Empty; }
        public string GetAvailableLicenseInfoXML() { return String.Empty; }
        public string GetUpdateInfoXML() { return String.Empty; }
        public string RequestService(enumRequestType ERequestType) { return String.Empty; }
        public double GetFeatureRunsTotal(ref string strFeatureName) { return 0; }
        public double GetFeatureRunsAvailable(ref string strFeatureName) { return 0; }
        public double DecrementFeatureRuns(ref string strFeatureName, int lRuns) { return Refused; }
        public double IsNamedLicenseAvailable(ref string strLicenseName) { return Refused; }

        public double RegisterSerial(ref string strSerialKey, out string strLicense)
        {
            strLicense = String.Empty;
            return Refused;
        }

        public double PreRegisterSerial(ref string strSerialKey, ref string strEmail, out string strLicense)
        {
            strLicense = String.Empty;
            return Refused;
        }

        public string GetBuildVersion() { throw new NotSupportedException(); }
        public double GetRemainingRuntimeDays() { throw new NotSupportedException(); }
        public double GetLicenseStartDate() { throw new NotSupportedException(); }
        public double GetLicenseEndDate() { throw new NotSupportedException(); }
        public double RemoveLicense() { throw new NotSupportedException(); }
        public double GetFeatureInfo(ref string strFeatureName, ref string strInfoType) { throw new NotSupportedException(); }
        public double RegisterFeatureUID(ref string strFeatureName, ref string strFeatureUID) { throw new NotSupportedException(); }
        public double IsFeatureUIDRegistered(ref string strFeatureName, ref string strFeatureUID) { throw new NotSupportedException(); }
        public double GetNamedFeaturesTotal(ref string strFeatureName) { throw new NotSupportedException(); }
        public double GetNamedFeaturesAvailable(ref string strFeatureName) { throw new NotSupportedException(); }
        public string GetNamedFeatureValues(ref string strFeatureName, ref string strValueTag) { throw new NotSupportedException(); }
        public double GetFeatureCountTotal(ref string strFeatureName) { throw new NotSupportedException(); }
        public double GetFeatureCountAvailable(ref string strFeatureName) { throw new NotSupportedException(); }
        public double DecrementFeatureCount(ref string strFeatureName, int lCounts) { throw new NotSupportedException(); }
        public double GetFeatureRunsUsed(ref string strFeatureName) { throw new NotSupportedException(); }
        public string GetNewsXML(ref string strLCID, int lQuantity) { throw new NotSupportedException(); }
        public string GetSubscriptionData() { throw new NotSupportedException(); }
        public double IsSubscriptionActive() { throw new NotSupportedException(); }
        public string GetSubscriptionId() { throw new NotSupportedException(); }
        public string GetSubscriptionCurrency() { throw new NotSupportedException(); }
        public double GetRemainingSubscriptionDays() { throw new NotSupportedException(); }
        public string GetSubscriptionStartDate() { throw new NotSupportedException(); }
        public string GetSubscriptionEndDate() { throw new NotSupportedException(); }
        public double GetSubscriptionQuantityTotal() { throw new NotSupportedException(); }
        public double GetSubscriptionQuantityAvailable() { throw new NotSupportedException(); }
        public string GetSubscriptionQuantityEndDate(ref string strName) { throw new NotSupportedException(); }
        public double IsSubscriptionQuantityRemovable(ref string strName) { throw new NotSupportedException(); }
        public double IsSubscriptionQuantityExisting(ref string strName) { throw new NotSupportedException(); }
        public double IsSubscriptionQuantityRemoved(ref string strName) { throw new NotSupportedException(); }
        public string GetSubscriptionQuantityFeatures() { throw new NotSupportedException(); }
        public string GetSubscriptionQuantityNumbers() { throw new NotSupportedException(); }
        public double ReactivateSubscriptionQuantity(ref string strNumber) { throw new NotSupportedException(); }
        public string GetSubscriptionQuantityPrice(ref double dblCount) { throw new NotSupportedException(); }
        public double AddSubscriptionQuantity(ref double dblCount) { throw new NotSupportedException(); }
        public double DecrementSubscriptionQuantity(ref double dblCount) { throw new NotSupportedException(); }
        public double RegisterSubscriptionQuantity(ref string strNumber, ref string strName) { throw new NotSupportedException(); }
        public double RemoveSusbscriptionQuantity(ref string strNumber) { throw new NotSupportedException(); }
        public double RemoveSusbscriptionQuantities(string[] strNumbers) { throw new NotSupportedException(); }
        public double CancelSubscription() { throw new NotSupportedException(); }
        public double ActivateSubscription() { throw new NotSupportedException(); }
        public double RemoveLicenseFile() { throw new NotSupportedException(); }
        public double UnregisterProduct(ref string strSetupUpgradeCode, ref string strHardwareID, ref string strUser, ref string strEmail) { throw new NotSupportedException(); }
        public double IsFeatureAvailable(ref string strFeatureName) { throw new NotSupportedException(); }
        public double GetCountOfFeatures() { throw new NotSupportedException(); }
        public double GetCountOfNamedLicenses() { throw new NotSupportedException(); }
        public string GetNamedLicenseInfo(ref string strLicenseName) { throw new NotSupportedException(); }
    }
}
