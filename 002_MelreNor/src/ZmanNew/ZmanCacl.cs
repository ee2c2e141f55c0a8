using System;

namespace ZmanNew
{
    /// <summary>
    /// The sun's times for a date and place (the standard solar position formulas: mean
    /// longitude and anomaly, equation of time, declination). Longitude is positive east of
    /// Greenwich; times are minutes after local midnight at the given UTC offset.
    /// </summary>
    public static class ZmanCacl
    {
        /// <summary>Zenith of the sun's upper edge at sunrise and sunset, refraction included.</summary>
        private const double SunriseZenith = 90.833;

        /// <summary>Julian day at 0:00 of the date (the time of day is ignored).</summary>
        public static double getJD(DateTime date)
        {
            return (date.Date - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays + 2451545.0;
        }

        /// <summary>Minutes after midnight; a daylight saving clock is taken back one hour.</summary>
        public static double getTimeLocal(int hour, int minute, int second, bool daylightSaving)
        {
            if (daylightSaving)
                hour -= 1;
            return hour * 60 + minute + second / 60.0;
        }

        public static double calcTimeJulianCent(double jd)
        {
            return (jd - 2451545.0) / 36525.0;
        }

        /// <summary>The date of the Julian day with the given minutes added.</summary>
        public static DateTime JdToDateTime(double jd, double minutes)
        {
            return new DateTime(2000, 1, 1, 12, 0, 0).AddDays(jd - 2451545.0).Date.AddMinutes(minutes);
        }

        /// <summary>Local time of solar noon, in minutes after midnight.</summary>
        public static double calcSolNoon(double jd, double longitude, double timezone, bool daylightSaving)
        {
            double eqTime = calcEquationOfTime(calcTimeJulianCent(jd - longitude / 360.0));
            double solNoonOffset = 720.0 - longitude * 4.0 - eqTime;
            eqTime = calcEquationOfTime(calcTimeJulianCent(jd + solNoonOffset / 1440.0));
            double solNoonLocal = 720.0 - longitude * 4.0 - eqTime + timezone * 60.0 + (daylightSaving ? 60.0 : 0.0);
            while (solNoonLocal < 0.0)
                solNoonLocal += 1440.0;
            while (solNoonLocal >= 1440.0)
                solNoonLocal -= 1440.0;
            return solNoonLocal;
        }

        /// <summary>Sunrise or sunset; a height in metres above the horizon lowers the zenith by the dip.</summary>
        public static DateTime calcSunriseSet(bool rise, double jd, double latitude, double longitude, double timezone, bool daylightSaving, double height)
        {
            return calcTimeForSunAngle(rise, jd, latitude, longitude, timezone, daylightSaving, SunriseZenith + 0.0347 * Math.Sqrt(height));
        }

        /// <summary>Morning or evening time when the sun's centre stands at the given zenith angle in degrees.</summary>
        public static DateTime calcTimeForSunAngle(bool morning, double jd, double latitude, double longitude, double timezone, bool daylightSaving, double zenith)
        {
            double timeUtc = calcTimeForSunAngleUtc(morning, jd, latitude, longitude, zenith);
            // A second pass at the first estimate corrects for the sun's motion during the day.
            timeUtc = calcTimeForSunAngleUtc(morning, jd + timeUtc / 1440.0, latitude, longitude, zenith);
            return JdToDateTime(jd, timeUtc + timezone * 60.0 + (daylightSaving ? 60.0 : 0.0));
        }

        private static double calcTimeForSunAngleUtc(bool morning, double jd, double latitude, double longitude, double zenith)
        {
            double t = calcTimeJulianCent(jd);
            double eqTime = calcEquationOfTime(t);
            double latRad = degToRad(latitude);
            double decRad = degToRad(calcSunDeclination(t));
            double hourAngle = Math.Acos(Math.Cos(degToRad(zenith)) / (Math.Cos(latRad) * Math.Cos(decRad)) - Math.Tan(latRad) * Math.Tan(decRad));
            if (!morning)
                hourAngle = -hourAngle;
            return 720.0 - 4.0 * (longitude + radToDeg(hourAngle)) - eqTime;
        }

        private static double calcGeomMeanLongSun(double t)
        {
            double l0 = 280.46646 + t * (36000.76983 + t * 0.0003032);
            l0 %= 360.0;
            return l0 < 0.0 ? l0 + 360.0 : l0;
        }

        private static double calcGeomMeanAnomalySun(double t)
        {
            return 357.52911 + t * (35999.05029 - 0.0001537 * t);
        }

        private static double calcEccentricityEarthOrbit(double t)
        {
            return 0.016708634 - t * (0.000042037 + 0.0000001267 * t);
        }

        private static double calcSunEqOfCenter(double t)
        {
            double m = degToRad(calcGeomMeanAnomalySun(t));
            return Math.Sin(m) * (1.914602 - t * (0.004817 + 0.000014 * t)) + Math.Sin(2.0 * m) * (0.019993 - 0.000101 * t) + Math.Sin(3.0 * m) * 0.000289;
        }

        private static double calcSunApparentLong(double t)
        {
            double omega = 125.04 - 1934.136 * t;
            return calcGeomMeanLongSun(t) + calcSunEqOfCenter(t) - 0.00569 - 0.00478 * Math.Sin(degToRad(omega));
        }

        private static double calcObliquityCorrection(double t)
        {
            double seconds = 21.448 - t * (46.815 + t * (0.00059 - t * 0.001813));
            double e0 = 23.0 + (26.0 + seconds / 60.0) / 60.0;
            double omega = 125.04 - 1934.136 * t;
            return e0 + 0.00256 * Math.Cos(degToRad(omega));
        }

        private static double calcSunDeclination(double t)
        {
            double sint = Math.Sin(degToRad(calcObliquityCorrection(t))) * Math.Sin(degToRad(calcSunApparentLong(t)));
            return radToDeg(Math.Asin(sint));
        }

        /// <summary>Equation of time in minutes.</summary>
        private static double calcEquationOfTime(double t)
        {
            double l0 = degToRad(calcGeomMeanLongSun(t));
            double e = calcEccentricityEarthOrbit(t);
            double m = degToRad(calcGeomMeanAnomalySun(t));
            double y = Math.Tan(degToRad(calcObliquityCorrection(t)) / 2.0);
            y *= y;
            double eTime = y * Math.Sin(2.0 * l0) - 2.0 * e * Math.Sin(m) + 4.0 * e * y * Math.Sin(m) * Math.Cos(2.0 * l0)
                - 0.5 * y * y * Math.Sin(4.0 * l0) - 1.25 * e * e * Math.Sin(2.0 * m);
            return radToDeg(eTime) * 4.0;
        }

        private static double degToRad(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private static double radToDeg(double angle)
        {
            return 180.0 * angle / Math.PI;
        }
    }
}
