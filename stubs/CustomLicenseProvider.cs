// Stand-in for the Baseband Studio licensing (Agilent.BasebandStudio.Licensing), which cannot be had here.
// It takes the place of the licence server, so it always refuses: no key, setting or caller makes it grant.
using System;
using System.ComponentModel;

namespace Agilent.BasebandStudio.Licensing
{
    /// <summary>
    /// The license provider of the custom N5120A options; it refuses every request.
    /// </summary>
    public class CustomLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Grants no license: returns null, or throws when the caller allows exceptions.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, "No license is granted for " + instance + ".");
            }
            return null;
        }
    }
}
