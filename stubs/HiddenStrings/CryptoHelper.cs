// Stand-in for the kiosk's string-hiding runtime, which is not part of the source.
// It decodes nothing: every hidden string comes back as the empty string, and there is
// nothing to set up before they are read. It is no licence check.
namespace Licensing.Crypto
{
    public static class CryptoHelper
    {
        public static string DecryptResourceString(int id)
        {
            return "";
        }
    }
}

namespace Startup
{
    public static class StartupGuard
    {
        public static void Initialize()
        {
        }
    }
}
