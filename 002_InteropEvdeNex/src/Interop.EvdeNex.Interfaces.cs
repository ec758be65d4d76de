/*
 * Declares the managed shapes through which the BralaNia COM object is called and its events are
 * subscribed to: four method-set interfaces, each later one repeating all members of the one
 * before and adding more; a combined BralaNia interface joining the newest set with the event
 * interface; delegate types for event callbacks; and the event provider. Strings cross as BSTRs, a
 * string list as a SAFEARRAY of BSTR, and most methods return a double. Through the
 * ComEventInterface attribute, event subscriptions reach the provider, whose explicit accessors
 * pass each added or removed handler to a matching add_ or remove_ method. When the provider is
 * finalized, Cleanup unadvises every registered sink under a lock, releases the connection point
 * and clears both fields, so a later call does nothing.
 */
namespace Interop.EvdeNex
{
    using System;
    using System.Runtime.InteropServices;

    // The interfaces of the BralaNia coclass, in the member order of BralaNiaClass: IBralaNia holds its
    // first 49 members, IBralaNia2 three more, IBralaNia3 six more, IBralaNia4 all 71. Their interface
    // IDs are not in this source, so they are declared without ComImport and Guid (see README).
    public interface IBralaNia
    {
        /// <summary>
        /// The marshaller converts each returned BSTR into a managed string and frees the native
        /// BSTR after copying, so callers only ever hold a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetVersion();
        [return: MarshalAs(UnmanagedType.BStr)] string GetBuildVersion();
        /// <summary>
        /// strSerialKey goes in by reference as a BSTR, but [In] limits marshalling to the inbound
        /// direction, so changes the callee makes to it are not copied back; strLicense is only
        /// filled on the way out, and the double is the method's own return value.
        /// </summary>
        double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        /// <summary>
        /// GetApplicationState through GetLicenseEndDate take no arguments and return a double;
        /// even the license start and end dates come back as doubles, unlike the subscription start
        /// and end dates further down, which come back as strings.
        /// </summary>
        double GetApplicationState();
        double GetRemainingRuntimeDays();
        double GetLicenseStartDate();
        double GetLicenseEndDate();
        /// <summary>
        /// The XML-named getters in this interface (license info, update info, news) return their
        /// whole payload as one string; the signatures put no structure on it, so any parsing is
        /// left to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetLicenseInfoXML();
        double RemoveLicense();
        /// <summary>
        /// Every feature call names the feature by a BSTR passed by [In] reference; where a second
        /// string is present it selects an info type, a UID or a value tag.
        /// </summary>
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        /// <summary>
        /// Named features, feature counts and feature runs are each queried as a total and an
        /// available figure, with GetFeatureRunsUsed as a third figure for runs only; each comes
        /// back as a double.
        /// </summary>
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        /// <summary>
        /// DecrementFeatureCount and DecrementFeatureRuns take the amount as a 32-bit int by value,
        /// unlike the subscription-quantity calls below, which take a double by [In] reference.
        /// </summary>
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);
        [return: MarshalAs(UnmanagedType.BStr)] string GetUpdateInfoXML();
        /// <summary>
        /// GetNewsXML takes the LCID as a BSTR string rather than as a number, plus a 32-bit
        /// quantity passed by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
        /// <summary>
        /// The parameter is typed as the managed enumRequestType, while ComAliasName records the
        /// type-library alias Interop.EvdeNex.ERequestType; the alias is metadata only and does not
        /// change how the value is passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string RequestService([In] [ComAliasName("Interop.EvdeNex.ERequestType")] enumRequestType ERequestType);
        /// <summary>
        /// Subscription getters mix return types: GetSubscriptionId, the currency and the start and
        /// end dates come back as strings, while IsSubscriptionActive, the remaining days and the
        /// quantity total and available come back as doubles.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionData();
        double IsSubscriptionActive();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionCurrency();
        double GetRemainingSubscriptionDays();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionStartDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionEndDate();
        double GetSubscriptionQuantityTotal();
        double GetSubscriptionQuantityAvailable();
        /// <summary>
        /// The per-quantity queries take strName, while reactivate and remove take strNumber;
        /// RegisterSubscriptionQuantity is the only call given both a number and a name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityFeatures();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityNumbers();
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        /// <summary>
        /// dblCount is passed by [In] reference: the callee receives a pointer to the double, but
        /// any change it makes is not copied back to the caller's variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityPrice([In] ref double dblCount);
        double AddSubscriptionQuantity([In] ref double dblCount);
        double DecrementSubscriptionQuantity([In] ref double dblCount);
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        /// <summary>
        /// strNumbers crosses as a SAFEARRAY whose elements are BSTRs, so several numbers go in one
        /// call, where RemoveSusbscriptionQuantity takes a single number.
        /// </summary>
        double RemoveSusbscriptionQuantities([In] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] strNumbers);
        /// <summary>
        /// CancelSubscription and ActivateSubscription take no input and end IBralaNia's member
        /// list, which each later interface repeats in the same order before adding its own
        /// members.
        /// </summary>
        double CancelSubscription();
        double ActivateSubscription();
    }

    /// <summary>
    /// IBralaNia2 does not inherit IBralaNia but restates all of its members, so a signature change
    /// in one interface has to be repeated in every later one to keep them matching.
    /// </summary>
    public interface IBralaNia2
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetVersion();
        [return: MarshalAs(UnmanagedType.BStr)] string GetBuildVersion();
        double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double GetApplicationState();
        double GetRemainingRuntimeDays();
        double GetLicenseStartDate();
        double GetLicenseEndDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetLicenseInfoXML();
        double RemoveLicense();
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);
        [return: MarshalAs(UnmanagedType.BStr)] string GetUpdateInfoXML();
        [return: MarshalAs(UnmanagedType.BStr)] string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
        [return: MarshalAs(UnmanagedType.BStr)] string RequestService([In] [ComAliasName("Interop.EvdeNex.ERequestType")] enumRequestType ERequestType);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionData();
        double IsSubscriptionActive();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionCurrency();
        double GetRemainingSubscriptionDays();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionStartDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionEndDate();
        double GetSubscriptionQuantityTotal();
        double GetSubscriptionQuantityAvailable();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityFeatures();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityNumbers();
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityPrice([In] ref double dblCount);
        double AddSubscriptionQuantity([In] ref double dblCount);
        double DecrementSubscriptionQuantity([In] ref double dblCount);
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        double RemoveSusbscriptionQuantities([In] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] strNumbers);
        double CancelSubscription();
        double ActivateSubscription();
        /// <summary>
        /// PreRegisterSerial is RegisterSerial with an extra strEmail input; the serial key and
        /// email go in by [In] reference, and strLicense comes back as an out BSTR.
        /// </summary>
        double PreRegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double RemoveLicenseFile();
        /// <summary>
        /// UnregisterProduct takes four BSTR inputs by [In] reference, in the order upgrade code,
        /// hardware ID, user, email; all four are strings, so swapped arguments still compile, and
        /// the order has to be kept by hand.
        /// </summary>
        double UnregisterProduct([In] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
    }

    /// <summary>
    /// IBralaNia3 again restates everything before it in the same order; its six new members sit at
    /// the end, so the shared members keep the same positions in all four interfaces.
    /// </summary>
    public interface IBralaNia3
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetVersion();
        [return: MarshalAs(UnmanagedType.BStr)] string GetBuildVersion();
        double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double GetApplicationState();
        double GetRemainingRuntimeDays();
        double GetLicenseStartDate();
        double GetLicenseEndDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetLicenseInfoXML();
        double RemoveLicense();
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);
        [return: MarshalAs(UnmanagedType.BStr)] string GetUpdateInfoXML();
        [return: MarshalAs(UnmanagedType.BStr)] string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
        [return: MarshalAs(UnmanagedType.BStr)] string RequestService([In] [ComAliasName("Interop.EvdeNex.ERequestType")] enumRequestType ERequestType);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionData();
        double IsSubscriptionActive();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionCurrency();
        double GetRemainingSubscriptionDays();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionStartDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionEndDate();
        double GetSubscriptionQuantityTotal();
        double GetSubscriptionQuantityAvailable();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityFeatures();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityNumbers();
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityPrice([In] ref double dblCount);
        double AddSubscriptionQuantity([In] ref double dblCount);
        double DecrementSubscriptionQuantity([In] ref double dblCount);
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        double RemoveSusbscriptionQuantities([In] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] strNumbers);
        double CancelSubscription();
        double ActivateSubscription();
        double PreRegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double RemoveLicenseFile();
        double UnregisterProduct([In] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
        /// <summary>
        /// IsFeatureAvailable and IsNamedLicenseAvailable each take a single name and return a
        /// double, while GetCountOfFeatures and GetCountOfNamedLicenses take nothing.
        /// </summary>
        double IsFeatureAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetCountOfFeatures();
        double IsNamedLicenseAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        double GetCountOfNamedLicenses();
        /// <summary>
        /// GetNamedLicenseInfo returns a string for one license name, while
        /// GetAvailableLicenseInfoXML returns a single string and takes no input.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedLicenseInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetAvailableLicenseInfoXML();
    }

    /// <summary>
    /// IBralaNia4 is the only method set that the combined BralaNia interface inherits, so it alone
    /// decides which methods callers of BralaNia can see.
    /// </summary>
    public interface IBralaNia4
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetVersion();
        [return: MarshalAs(UnmanagedType.BStr)] string GetBuildVersion();
        double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double GetApplicationState();
        double GetRemainingRuntimeDays();
        double GetLicenseStartDate();
        double GetLicenseEndDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetLicenseInfoXML();
        double RemoveLicense();
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);
        [return: MarshalAs(UnmanagedType.BStr)] string GetUpdateInfoXML();
        [return: MarshalAs(UnmanagedType.BStr)] string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
        [return: MarshalAs(UnmanagedType.BStr)] string RequestService([In] [ComAliasName("Interop.EvdeNex.ERequestType")] enumRequestType ERequestType);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionData();
        double IsSubscriptionActive();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionCurrency();
        double GetRemainingSubscriptionDays();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionStartDate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionEndDate();
        double GetSubscriptionQuantityTotal();
        double GetSubscriptionQuantityAvailable();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityFeatures();
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityNumbers();
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        [return: MarshalAs(UnmanagedType.BStr)] string GetSubscriptionQuantityPrice([In] ref double dblCount);
        double AddSubscriptionQuantity([In] ref double dblCount);
        double DecrementSubscriptionQuantity([In] ref double dblCount);
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        double RemoveSusbscriptionQuantities([In] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] strNumbers);
        double CancelSubscription();
        double ActivateSubscription();
        double PreRegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        double RemoveLicenseFile();
        double UnregisterProduct([In] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
        double IsFeatureAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        double GetCountOfFeatures();
        double IsNamedLicenseAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        double GetCountOfNamedLicenses();
        [return: MarshalAs(UnmanagedType.BStr)] string GetNamedLicenseInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetAvailableLicenseInfoXML();
        /// <summary>
        /// GetLocalDriversInfoAsync, InstallDriverAsync and BackupDriverAsync return void, so the
        /// call itself hands back no result or status; every other driver call returns a string.
        /// </summary>
        void GetLocalDriversInfoAsync([In] int nTypes);
        /// <summary>
        /// GetLocalDriverInfo takes a configuration ID string and GetDriversUpdateInfo takes a
        /// whole driver-info XML string, both by [In] reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetLocalDriverInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strConfigurationID);
        /// <summary>
        /// nTypes is a 32-bit int passed by value, here as in GetDriversUpdateInfoFromHWID and
        /// GetLocalDriversInfoAsync.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string UploadDriversData([In] int nTypes);
        [return: MarshalAs(UnmanagedType.BStr)] string GetDriversUpdateInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strDriverInfoXML);
        [return: MarshalAs(UnmanagedType.BStr)] string GetDriversUpdateInfoFromHWID([In] int nTypes);
        [return: MarshalAs(UnmanagedType.BStr)] string GetDriverDownloadURL([In] [MarshalAs(UnmanagedType.BStr)] ref string strDriver);
        /// <summary>
        /// SetDriverInstallResult takes the install result and the reboot-required value as two
        /// separate ints after a string driver ID, and still returns a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string SetDriverInstallResult([In] [MarshalAs(UnmanagedType.BStr)] ref string strDriverID, [In] int nInstallResult, [In] int nRebootRequired);
        /// <summary>
        /// The user-driver calls identify the package by a 32-bit int ID; the upload and download
        /// variants add a local package path string passed by [In] reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetUserDriversInfo([In] int nDriverPackageID);
        [return: MarshalAs(UnmanagedType.BStr)] string UploadUserDriver([In] int nDriverPackageID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strLocalDriverPackagePath);
        [return: MarshalAs(UnmanagedType.BStr)] string DownloadUserDriver([In] int nDriverPackageID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strLocalDriverPackagePath);
        [return: MarshalAs(UnmanagedType.BStr)] string GetTranslations([In] [MarshalAs(UnmanagedType.BStr)] ref string strClass);
        /// <summary>
        /// InstallDriverAsync and BackupDriverAsync take the driver ID as an int, while
        /// SetDriverInstallResult takes its driver ID as a string.
        /// </summary>
        void InstallDriverAsync([In] int lDriverID);
        void BackupDriverAsync([In] int lDriverID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strLocalDriverPackagePath);
    }

    /// <summary>
    /// BralaNia declares no members of its own: it inherits IBralaNia4's 71 methods and the ten
    /// driver events, and CoClass names BralaNiaClass as the coclass behind it.
    /// </summary>
    [CoClass(typeof(BralaNiaClass))]
    public interface BralaNia : IBralaNia4, _IBralaNiaEvents_Event
    {
    }

    /// <summary>
    /// ComEventInterface pairs this managed event interface with the _IBralaNiaEvents source
    /// interface and with _IBralaNiaEvents_EventProvider as the class implementing the events;
    /// FHidden marks it hidden in the type library, and ComVisible(false) keeps it out of COM
    /// export.
    /// </summary>
    [ComEventInterface(typeof(_IBralaNiaEvents), typeof(_IBralaNiaEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IBralaNiaEvents_Event
    {
        /// <summary>
        /// The ten events fall into two phases: six for driver search (start, device info, device
        /// progress, error, stop, cancel) and four for driver install (start, progress, completed,
        /// error).
        /// </summary>
        event _IBralaNiaEvents_OnDriverSearchStartEventHandler OnDriverSearchStart;
        event _IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler OnDriverSearchDeviceInfo;
        event _IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler OnDriverSearchDeviceProgress;
        event _IBralaNiaEvents_OnDriverSearchErrorEventHandler OnDriverSearchError;
        event _IBralaNiaEvents_OnDriverSearchStopEventHandler OnDriverSearchStop;
        event _IBralaNiaEvents_OnDriverSearchCancelEventHandler OnDriverSearchCancel;
        event _IBralaNiaEvents_OnDriverInstallStartEventHandler OnDriverInstallStart;
        event _IBralaNiaEvents_OnDriverInstallProgressEventHandler OnDriverInstallProgress;
        event _IBralaNiaEvents_OnDriverInstallCompletedEventHandler OnDriverInstallCompleted;
        event _IBralaNiaEvents_OnDriverInstallErrorEventHandler OnDriverInstallError;
    }

    /// <summary>
    /// lIndex and lDeviceCount arrive as ints, and the device details arrive as one BSTR of XML
    /// converted to a managed string; ComVisible(false) keeps the delegate out of COM export.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler([In] int lIndex, [In] int lDeviceCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);

    /// <summary>
    /// The search-error callback carries only an index and an XML string describing the error,
    /// without the device count that the device-info callback has.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IBralaNiaEvents_OnDriverSearchErrorEventHandler([In] int lIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrErrorInfoXML);

    sealed partial class _IBralaNiaEvents_EventProvider
    {
        /// <summary>
        /// Each event is implemented explicitly, so it is reachable only through
        /// _IBralaNiaEvents_Event; the accessors keep no state of their own and pass the handler
        /// straight to the matching add_ or remove_ method of this class.
        /// </summary>
        event _IBralaNiaEvents_OnDriverSearchStartEventHandler _IBralaNiaEvents_Event.OnDriverSearchStart {
            add { add_OnDriverSearchStart(value); }
            remove { remove_OnDriverSearchStart(value); }
        }

        event _IBralaNiaEvents_OnDriverSearchDeviceInfoEventHandler _IBralaNiaEvents_Event.OnDriverSearchDeviceInfo {
            add { add_OnDriverSearchDeviceInfo(value); }
            remove { remove_OnDriverSearchDeviceInfo(value); }
        }

        event _IBralaNiaEvents_OnDriverSearchDeviceProgressEventHandler _IBralaNiaEvents_Event.OnDriverSearchDeviceProgress {
            add { add_OnDriverSearchDeviceProgress(value); }
            remove { remove_OnDriverSearchDeviceProgress(value); }
        }

        event _IBralaNiaEvents_OnDriverSearchErrorEventHandler _IBralaNiaEvents_Event.OnDriverSearchError {
            add { add_OnDriverSearchError(value); }
            remove { remove_OnDriverSearchError(value); }
        }

        event _IBralaNiaEvents_OnDriverSearchStopEventHandler _IBralaNiaEvents_Event.OnDriverSearchStop {
            add { add_OnDriverSearchStop(value); }
            remove { remove_OnDriverSearchStop(value); }
        }

        event _IBralaNiaEvents_OnDriverSearchCancelEventHandler _IBralaNiaEvents_Event.OnDriverSearchCancel {
            add { add_OnDriverSearchCancel(value); }
            remove { remove_OnDriverSearchCancel(value); }
        }

        event _IBralaNiaEvents_OnDriverInstallStartEventHandler _IBralaNiaEvents_Event.OnDriverInstallStart {
            add { add_OnDriverInstallStart(value); }
            remove { remove_OnDriverInstallStart(value); }
        }

        event _IBralaNiaEvents_OnDriverInstallProgressEventHandler _IBralaNiaEvents_Event.OnDriverInstallProgress {
            add { add_OnDriverInstallProgress(value); }
            remove { remove_OnDriverInstallProgress(value); }
        }

        event _IBralaNiaEvents_OnDriverInstallCompletedEventHandler _IBralaNiaEvents_Event.OnDriverInstallCompleted {
            add { add_OnDriverInstallCompleted(value); }
            remove { remove_OnDriverInstallCompleted(value); }
        }

        /// <summary>
        /// This last pair forwards the same way, and the ten accessor pairs match the ten events of
        /// _IBralaNiaEvents_Event one to one.
        /// </summary>
        event _IBralaNiaEvents_OnDriverInstallErrorEventHandler _IBralaNiaEvents_Event.OnDriverInstallError {
            add { add_OnDriverInstallError(value); }
            remove { remove_OnDriverInstallError(value); }
        }

        /// <summary>
        /// The finalizer calls Cleanup, so sinks still advised when the provider is collected get
        /// unadvised and the connection point is released; it runs on the finalizer thread, with
        /// the lock taken inside Cleanup.
        /// </summary>
        ~_IBralaNiaEvents_EventProvider() {
            Cleanup();
        }

        // Unadvises every sink still registered and releases the connection point.
        private void Cleanup() {
            // lockTaken starts false and Monitor.Enter sets it only once the lock on this is held,
            // so the finally block exits the monitor only if it was actually entered.
            bool lockTaken = false;
            // All the work sits inside a try with an empty catch, so an exception from Unadvise or
            // ReleaseComObject is dropped instead of escaping into the finalizer, where an
            // unhandled exception would end the process.
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // A null connection point skips the whole block, so a call after a completed
                // Cleanup does nothing.
                if (m_ConnectionPoint != null) {
                    // Each sink helper holds the cookie from its Advise call; passing m_dwCookie
                    // to Unadvise detaches that sink from the connection point.
                    foreach (_IBralaNiaEvents_SinkHelper sink in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }
                    // The connection point is released only after every sink has been unadvised,
                    // and both fields are then cleared, which is what makes the null check above
                    // skip later calls.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception) {
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
