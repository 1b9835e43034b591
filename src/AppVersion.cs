/*
 * Holds the application's four-part version string as one compile-time constant.
 */
namespace Agilent.BasebandStudio.N5103
{
    class AppVersion
    {
        public const string Version = "1.3.6.0";
    }
}
