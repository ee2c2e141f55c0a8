/*
 * Decides from the HebrewCalendar date and computed sun times whether a moment falls in a
 * restricted period, and runs a background loop that acts on that once a minute. StartMonitor
 * starts a thread that runs RunLoop on the shared BackgroundMonitor instance. The loop checks
 * IsRestrictedDay against the current time until the kiosk app reports it is logging out. In a
 * restricted period it applies the first enabled power option from the settings. Otherwise it
 * recomputes the out-of-time flags from the cover windows. The static isScreenOff flag links the
 * two branches, so the screen is turned back on only after this loop has turned it off.
 */
using Services;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
#nullable disable
namespace ShabbatLock
{
    internal abstract class ShabbatChecker
    {
        private static bool isScreenOff;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRestrictedDay(DateTime time)
        {
        // Each rule pairs a starting day, restricted from candle-lighting onward, with the next
        // day, restricted until nightfall.
        HebrewCalendar hebrewCalendar = new HebrewCalendar();
        int year = hebrewCalendar.GetYear(time);
        int month = hebrewCalendar.GetMonth(time);
        int dayOfMonth = hebrewCalendar.GetDayOfMonth(time);
        bool isLeapYear = hebrewCalendar.IsLeapYear(year);
        if (time.DayOfWeek == DayOfWeek.Friday && IsPastCandleLighting(time))
          return true;
        if (time.DayOfWeek == DayOfWeek.Saturday && !IsAfterNightfall(time))
          return true;
        // In a leap year the HebrewCalendar inserts a month, so later month numbers shift up by
        // one. Each paired test selects the same month in either kind of year.
        if (month == 12 && !isLeapYear || month == 13 & isLeapYear) {
          if (dayOfMonth == 29 && IsPastCandleLighting(time))
            return true;
        }
        if (month == 1) {
          // Because && binds tighter than ||, day 1 matches at any hour, while days 9, 14 and 21
          // match only from candle-lighting.
          if (dayOfMonth == 1 || (dayOfMonth == 9 || dayOfMonth == 14 || dayOfMonth == 21) && IsPastCandleLighting(time))
            return true;
          if ((dayOfMonth == 2 || dayOfMonth == 10 || dayOfMonth == 15 || dayOfMonth == 22) && !IsAfterNightfall(time))
            return true;
        }
        if (month == 7 && !isLeapYear || month == 8 & isLeapYear) {
          if ((dayOfMonth == 14 || dayOfMonth == 20) && IsPastCandleLighting(time))
            return true;
          if ((dayOfMonth == 15 || dayOfMonth == 21) && !IsAfterNightfall(time))
            return true;
        }
        if (month == 9 && !isLeapYear || month == 10 & isLeapYear) {
          if (dayOfMonth == 5 && IsPastCandleLighting(time))
            return true;
          if (dayOfMonth == 6 && !IsAfterNightfall(time))
            return true;
        }
        return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPastCandleLighting(DateTime time)
        {
          // The offset is taken for the given instant, so a daylight-saving change is reflected. A
          // sunset computed at 18:40 makes 18:10 the start time, and the comparison is inclusive.
          ZmanNew.Astronomy astronomy = new ZmanNew.Astronomy(time, false, 31.788f, 35.127998f, TimeZone.CurrentTimeZone.GetUtcOffset(time).TotalHours, 0.0);
          return astronomy.GetSunset(false).AddMinutes(-30.0) <= time;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAfterNightfall(DateTime time)
        {
          ZmanNew.Astronomy astronomy = new ZmanNew.Astronomy(time, false, 31.788f, 35.127998f, TimeZone.CurrentTimeZone.GetUtcOffset(time).TotalHours, 0.0);
          // Inclusive comparison: the exact nightfall instant already counts as after nightfall,
          // so the following day's restriction ends there.
          return astronomy.GetTzeis() <= time;
        }

        /// <summary>
        /// The ThreadStart delegate is created once and cached in ThreadEntry, but each call starts
        /// another thread. IsBackground keeps the thread from holding the process open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartMonitor() => new Thread(ShabbatChecker.BackgroundMonitor.ThreadEntry ?? (ShabbatChecker.BackgroundMonitor.ThreadEntry = new ThreadStart(ShabbatChecker.BackgroundMonitor.Instance.RunLoop)))
        {
          IsBackground = true
        }.Start();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ShabbatChecker() => ShabbatChecker.isScreenOff = false;

        [Serializable]
        private sealed class BackgroundMonitor
        {
            public static readonly ShabbatChecker.BackgroundMonitor Instance = new ShabbatChecker.BackgroundMonitor();
            public static ThreadStart ThreadEntry;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RunLoop()
            {
          // The flag is read once per pass, so after it is set, the loop can take up to a minute
          // to exit.
          while (!KioskStartup.KioskApp.IsLoggingOut)
          {
            if (ShabbatChecker.IsRestrictedDay(DateTime.Now))
            {
              // Only the first enabled option applies, in the order shutdown command, screen off,
              // hibernate, suspend. It is applied again on every pass while the period lasts.
              if (KioskStartup.KioskApp.AppSettings.ShutDownComputerInShabet)
              {
                // The command and its arguments come from DecryptResourceString. It runs with no
                // window and without the shell.
                ProcessStartInfo startInfo = new ProcessStartInfo(Licensing.Crypto.CryptoHelper.DecryptResourceString(31942), Licensing.Crypto.CryptoHelper.DecryptResourceString(31962))
                {
                  CreateNoWindow = true,
                  UseShellExecute = false
                };
                Process.Start(startInfo);
              }
              else if (KioskStartup.KioskApp.AppSettings.ShutDownScreenInShabet)
              {
                ShabbatChecker.isScreenOff = true;
                DataRefresher.TurnScreenOff();
              }
              else if (KioskStartup.KioskApp.AppSettings.HibernateInShabet)
                Application.SetSuspendState(PowerState.Hibernate, true, true);
              else if (KioskStartup.KioskApp.AppSettings.SuspendInShabet)
                Application.SetSuspendState(PowerState.Suspend, true, true);
            }
            else
            {
              bool inCoverTime = false;
              foreach (MelreNor.FromToTime coverTime in KioskStartup.KioskApp.AppSettings.CoverTimes)
              {
                // Both ends are exclusive, so a time exactly at From or To counts as outside. A
                // window whose From is later than its To runs over midnight. The first matching
                // window wins.
                if (coverTime.From <= coverTime.To ? DateTime.Now.TimeOfDay > coverTime.From && DateTime.Now.TimeOfDay < coverTime.To : DateTime.Now.TimeOfDay > coverTime.From || DateTime.Now.TimeOfDay < coverTime.To)
                {
                  // Inside a cover window, the out-of-time flags take the values of the matching
                  // Disable settings.
                  KioskStartup.KioskApp.AppSettings.SecuredOutOfTime = KioskStartup.KioskApp.AppSettings.DisableSecured;
                  KioskStartup.KioskApp.AppSettings.UnSecuredOutOfTime = KioskStartup.KioskApp.AppSettings.DisableUnSecured;
                  inCoverTime = true;
                  break;
                }
              }
              if (!inCoverTime)
              {
                // Outside every window, both flags are cleared, so settings from an earlier window
                // do not linger.
                KioskStartup.KioskApp.AppSettings.SecuredOutOfTime = false;
                KioskStartup.KioskApp.AppSettings.UnSecuredOutOfTime = false;
              }
              // Restores the screen only on the first unrestricted pass after this loop turned it
              // off.
              if (ShabbatChecker.isScreenOff)
              {
                DataRefresher.TurnScreenOn();
                ShabbatChecker.isScreenOff = false;
              }
            }
            Thread.Sleep(60000);
          }
            }
        }
    }
}
