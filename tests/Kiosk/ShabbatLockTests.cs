using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using KioskStartup;
using MelreNor;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The Shabbat and holiday lock: ShabbatChecker's restricted time for dates in Jerusalem (given
    /// in Jerusalem's wall clock and turned into this machine's, as the kiosk reads its own clock),
    /// the sun's times it rests on, and its monitor loop setting the out-of-time flag from the
    /// cover windows.
    /// </summary>
    public class ShabbatLockTests
    {
        static readonly Type Checker = typeof(KioskApp).Assembly.GetType("ShabbatLock.ShabbatChecker");

        static bool IsRestrictedDay(DateTime time)
        {
            return (bool)Checker.GetMethod("IsRestrictedDay").Invoke(null, new object[] { time });
        }

        static DateTime Jerusalem(int year, int month, int day, int hour)
        {
            TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Jerusalem");
            return TimeZoneInfo.ConvertTime(new DateTime(year, month, day, hour, 0, 0), zone, TimeZoneInfo.Local);
        }

        [Fact]
        public void ShabbatIsRestrictedFromCandleLightingToNightfall()
        {
            // 18 December 2026 is a Friday.
            Assert.False(IsRestrictedDay(Jerusalem(2026, 12, 18, 12)));
            Assert.True(IsRestrictedDay(Jerusalem(2026, 12, 18, 23)));
            Assert.True(IsRestrictedDay(Jerusalem(2026, 12, 19, 12)));
            Assert.False(IsRestrictedDay(Jerusalem(2026, 12, 19, 23)));
            Assert.False(IsRestrictedDay(Jerusalem(2026, 12, 20, 12)));
        }

        [Fact]
        public void FestivalDaysAreRestricted()
        {
            // Yom Kippur 5787 (Monday 21 September 2026), and the first day of Pesach in the leap
            // year 5784 (Tuesday 23 April 2024), whose Nisan is month 8.
            Assert.True(IsRestrictedDay(Jerusalem(2026, 9, 21, 12)));
            Assert.True(IsRestrictedDay(Jerusalem(2024, 4, 23, 12)));
            Assert.False(IsRestrictedDay(Jerusalem(2024, 4, 24, 12)));
        }

        [Fact]
        public void SunTimesAtJerusalem()
        {
            var december = new ZmanNew.Astronomy(new DateTime(2026, 12, 18), false, 31.788f, 35.127998f, 2.0, 0.0);
            var june = new ZmanNew.Astronomy(new DateTime(2026, 6, 19), false, 31.788f, 35.127998f, 3.0, 0.0);
            foreach (var day in new[] { december, june })
            {
                Assert.True(day.GetSunrise(false) < day.GetChazot());
                Assert.True(day.GetChazot() < day.GetSunset(false));
                Assert.True(day.GetSunset(false) < day.GetTzeis());
            }
            Assert.True(june.GetShahaZemanit() > december.GetShahaZemanit());
            // Jerusalem's sunset on 18 December is at about 16:39 local time.
            Assert.InRange(december.GetSunset(false), new DateTime(2026, 12, 18, 16, 35, 0), new DateTime(2026, 12, 18, 16, 43, 0));
        }

        [Fact]
        public void CoverWindowSetsTheOutOfTimeFlagInsideAndClearsItOutside()
        {
            Settings saved = KioskApp.AppSettings;
            TimeSpan now = DateTime.Now.TimeOfDay;
            try
            {
                // During a restricted time the loop leaves the flags as they are. Outside it, a
                // screen it blanked is turned back on once.
                bool restricted = IsRestrictedDay(DateTime.Now);
                FieldInfo screenOff = Checker.GetField("isScreenOff", BindingFlags.Static | BindingFlags.NonPublic);
                screenOff.SetValue(null, true);
                Assert.Equal(!restricted, RunMonitorOnce(false, now - TimeSpan.FromHours(1), now + TimeSpan.FromHours(1)));
                Assert.Equal(restricted, (bool)screenOff.GetValue(null));
                Assert.Equal(restricted, RunMonitorOnce(true, now + TimeSpan.FromHours(1), now + TimeSpan.FromHours(2)));
            }
            finally
            {
                Checker.GetField("isScreenOff", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
                KioskApp.AppSettings = saved;
            }
        }

        /// <summary>
        /// Runs the monitor's loop (the one StartMonitor starts) on a thread of its own until it has
        /// made its first pass, and returns the secured out-of-time flag it left.
        /// </summary>
        static bool RunMonitorOnce(bool flagBefore, TimeSpan from, TimeSpan to)
        {
            KioskApp.AppSettings = new Settings
            {
                CoverTimes = new List<FromToTime> { new FromToTime { From = from, To = to } },
                SecuredOutOfTime = flagBefore,
                UnSecuredOutOfTime = flagBefore
            };
            Type monitorType = Checker.GetNestedType("BackgroundMonitor", BindingFlags.NonPublic);
            object monitor = monitorType.GetField("Instance").GetValue(null);
            var loop = (ThreadStart)Delegate.CreateDelegate(typeof(ThreadStart), monitor, monitorType.GetMethod("RunLoop", BindingFlags.Instance | BindingFlags.NonPublic));
            var thread = new Thread(loop) { IsBackground = true };
            thread.Start();
            // The loop sleeps a minute after each pass; its first pass is done once it stays asleep.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            int asleep = 0;
            while (asleep < 2 && DateTime.Now < deadline)
            {
                Thread.Sleep(100);
                asleep = (thread.ThreadState & ThreadState.WaitSleepJoin) != 0 ? asleep + 1 : 0;
            }
            thread.Abort();
            thread.Join();
            Assert.Equal(KioskApp.AppSettings.SecuredOutOfTime, KioskApp.AppSettings.UnSecuredOutOfTime);
            return KioskApp.AppSettings.SecuredOutOfTime;
        }
    }
}
