// Stand-in for the maker's licence manager (Seldavik.LicenseManager), which can't be had. It always
// refuses: no file is ever a valid licence and no licence information is ever given.
using Seldavik.LicenseManager.Entities;

namespace Seldavik.LicenseManager
{
    /// <summary>
    /// A licence checked against a private key.
    /// </summary>
    public class SeldavikLicense
    {
        public SeldavikLicense(string privateKey)
        {
        }

        /// <summary>
        /// Reads a licence file; this stand-in never accepts one.
        /// </summary>
        public bool ReadLicenseFromFile(string fileName)
        {
            return false;
        }

        /// <summary>
        /// The information of the licence read; none, since none is ever accepted.
        /// </summary>
        public LicenseInfo GetLicenseInformation()
        {
            return null;
        }
    }
}

namespace Seldavik.LicenseManager.Entities
{
    /// <summary>
    /// What a licence grants.
    /// </summary>
    public class LicenseInfo
    {
    }
}
