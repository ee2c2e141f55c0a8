/*
 * Computes a day's solar times for a date, a location and a time-zone offset by passing the stored
 * settings to the static ZmanCacl routines. The constructor fixes the date's Julian day once, and
 * every getter reuses that value while reading latitude, longitude, offset, daylight flag and
 * height from the properties at call time. Each result is cut to whole seconds. The daylight-hour
 * length is built from the sunrise and sunset getters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace ZmanNew
{
    public class Astronomy
    {
        /// <summary>
        /// Kept exactly as passed in, fractional seconds included; DateTimeToCalc returns it, and
        /// the constructor reads its clock fields.
        /// </summary>
        private DateTime dateTimeToCalc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool savingDaylightTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double latitude;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double longitude;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double timeZoneOffset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double height;

        /// <summary>
        /// Fixed at construction from the whole-second copy of the date; every getter passes this
        /// value, not julianDayUtc, so later property changes do not alter it.
        /// </summary>
        public double jday;

        private double localTimeMinutes;

        private double julianDayUtc;

        private double julianCentury;

        public DateTime DateTimeToCalc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dateTimeToCalc;
            }
        }

        public bool SavingDaylightTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => savingDaylightTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => savingDaylightTime = value;
        }

        public double Latitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => latitude;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => latitude = value;
        }

        public double Longitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => longitude;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => longitude = value;
        }

        public double TimeZoneOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => timeZoneOffset;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => timeZoneOffset = value;
        }

        public double Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => height;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => height = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Astronomy(DateTime dt, bool savingDaylightTime, double latitude, double longitude, double timeZoneOffset, double height)
        {
            dateTimeToCalc = dt;
            // Rebuilding from its components drops sub-second ticks and gives an Unspecified Kind
            // before the Julian day is taken.
            DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            SavingDaylightTime = savingDaylightTime;
            Latitude = latitude;
            Longitude = longitude;
            TimeZoneOffset = timeZoneOffset;
            Height = height;
            jday = ZmanCacl.getJD(dt2);
            localTimeMinutes = ZmanCacl.getTimeLocal(DateTimeToCalc.Hour, DateTimeToCalc.Minute, DateTimeToCalc.Second, SavingDaylightTime);
            // Dividing by 1440 treats the local time as minutes of a day and the offset as hours:
            // 720 minutes with offset 2 gives jday + 0.5 - 0.0833.
            julianDayUtc = jday + localTimeMinutes / 1440.0 - TimeZoneOffset / 24.0;
            julianCentury = ZmanCacl.calcTimeJulianCent(julianDayUtc);
        }

        /// <summary>
        /// Rebuilding from year to second drops any sub-second part, so two results from the same
        /// inputs compare equal at second precision.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DateTime TruncateToSeconds(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// With calculateHeight false the stored Height is ignored and 0.0 is passed, so the result
        /// does not depend on Height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetSunset(bool calculateHeight)
        {
            return TruncateToSeconds(ZmanCacl.calcSunriseSet(false, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, calculateHeight ? Height : 0.0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetSunrise(bool calculateHeight)
        {
            return TruncateToSeconds(ZmanCacl.calcSunriseSet(true, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, calculateHeight ? Height : 0.0));
        }

        /// <summary>
        /// The Tzeis, Alot and sunrise/sunset getters differ only in the morning/evening flag and
        /// the constant passed; all share jday and the current properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetTzeis()
        {
            return TruncateToSeconds(ZmanCacl.calcTimeForSunAngle(false, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, 94.9));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetTzeis36()
        {
            return TruncateToSeconds(ZmanCacl.calcTimeForSunAngle(false, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, 98.5));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetTzeis40()
        {
            return TruncateToSeconds(ZmanCacl.calcTimeForSunAngle(false, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, 99.28));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetAlot72()
        {
            return TruncateToSeconds(ZmanCacl.calcTimeForSunAngle(true, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, 106.02));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetAlot90()
        {
            return TruncateToSeconds(ZmanCacl.calcTimeForSunAngle(true, jday, Latitude, Longitude, TimeZoneOffset, SavingDaylightTime, 109.75));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetChazot()
        {
            // calcSolNoon's result is combined with jday by JdToDateTime before truncation.
            return TruncateToSeconds(ZmanCacl.JdToDateTime(jday, ZmanCacl.calcSolNoon(jday, Longitude, TimeZoneOffset, SavingDaylightTime)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSpan GetShahaZemanit()
        {
            // Always uses the height-free times and splits the span into 12 by integer division on
            // ticks: a 12 h 36 min span gives 1 h 3 min.
            return new TimeSpan((GetSunset(false) - GetSunrise(false)).Ticks / 12);
        }
    }
}
