using System;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Version of the licensing component BralaNia an application is built for.
    /// </summary>
    public enum BRALANIAMODEL
    {
        BralaNiaModelUnkown,
        BralaNiaModelVersion4,
        BralaNiaModelVersion45
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyBralaNiaVersionAttribute : Attribute
    {
        public AssemblyBralaNiaVersionAttribute(BRALANIAMODEL bralaNiaVersion)
        {
            BralaNiaVersion = bralaNiaVersion;
        }

        public BRALANIAMODEL BralaNiaVersion { get; private set; }
    }

    /// <summary>
    /// Address of the licence information feed (prices, offers) of an application.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyLicenseInfoURL : Attribute
    {
        public AssemblyLicenseInfoURL(string licenseInfoURL)
        {
            LicenseInfoURL = licenseInfoURL;
        }

        public string LicenseInfoURL { get; private set; }
    }
}
