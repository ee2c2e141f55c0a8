using MonitorControl;

namespace Services
{
    /// <summary>
    /// Blanks the screen and brings it back: for the Shabbat and holiday lock and for the manager's
    /// screen-off test. MonitorControl.MonitorPower does the work.
    /// </summary>
    internal static class DataRefresher
    {
        public static void TurnOffMonitor()
        {
            MonitorPower.TurnOffMonitor();
        }

        public static void TurnScreenOff()
        {
            MonitorPower.TurnOffMonitor();
        }

        public static void HideScreen()
        {
            MonitorPower.TurnOffMonitor();
        }

        public static void TurnScreenOn()
        {
            MonitorPower.TurnOnMonitor();
        }

        public static void Unlock()
        {
            MonitorPower.TurnOnMonitor();
        }

        public static void ShowScreen()
        {
            MonitorPower.TurnOnMonitor();
        }
    }
}
