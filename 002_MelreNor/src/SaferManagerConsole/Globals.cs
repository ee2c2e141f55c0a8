/*
 * Each access re-reads the kiosk app's server client for the forms.
 */
using MelreNor.LocalSeferServerReference;

namespace SaferManagerConsole
{
    public static class Globals
    {
        public static ILocalSaferServer saferClient => KioskStartup.KioskApp.SaferServer;
    }
}
