using System;
using System.Globalization;
using Rendarex.SelneLor.Runtime;

namespace Rendarex.SelneLor.Control
{
    /// <summary>
    /// Turns a direction angle (radians, counter-clockwise from +X, as LineSegment2d.Direction.Angle
    /// gives it) into survey notation: a bearing by quadrant or an azimuth clockwise from north.
    /// Seconds, and their decimals, are shown as App_Constants asks.
    /// </summary>
    public static class AcadUnitConvertor
    {
        /// <summary>Quadrant bearing, e.g. 0.5236 rad (60° from +X) gives N 30°00'00.00" E.</summary>
        public static string GetRumbo(double angle)
        {
            long az = AzimuthUnits(angle), quarter = 90 * UnitsPerDegree;
            if (az <= quarter) return "N " + FormatDegrees(az) + " E";
            if (az < 2 * quarter) return "S " + FormatDegrees(2 * quarter - az) + " E";
            if (az <= 3 * quarter) return "S " + FormatDegrees(az - 2 * quarter) + " W";
            return "N " + FormatDegrees(4 * quarter - az) + " W";
        }

        /// <summary>Azimuth clockwise from north, e.g. 0.5236 rad (60° from +X) gives 30°00'00.00".</summary>
        public static string GetAzimut(double angle)
        {
            return FormatDegrees(AzimuthUnits(angle));
        }

        /// <summary>
        /// Angles are counted in the smallest unit shown (hundredths of a second, seconds or minutes),
        /// so rounding carries into minutes and degrees.
        /// </summary>
        private static long UnitsPerDegree
        {
            get { return !App_Constants.SHOW_DEGREE_SECONDS ? 60 : App_Constants.SHOW_DEGREE_DECIMAL_SECONDS ? 360000 : 3600; }
        }

        private static long AzimuthUnits(double angle)
        {
            long full = 360 * UnitsPerDegree;
            long units = (long)Math.Round((90 - angle * 180 / Math.PI) * UnitsPerDegree) % full;
            return units < 0 ? units + full : units;
        }

        private static string FormatDegrees(long units)
        {
            long perMinute = UnitsPerDegree / 60;
            long degrees = units / UnitsPerDegree;
            long minutes = units % UnitsPerDegree / perMinute;
            double seconds = (double)(units % perMinute) * 60 / perMinute;
            if (!App_Constants.SHOW_DEGREE_SECONDS)
                return string.Format(CultureInfo.InvariantCulture, "{0}°{1:00}'", degrees, minutes);
            return string.Format(CultureInfo.InvariantCulture, App_Constants.SHOW_DEGREE_DECIMAL_SECONDS ? "{0}°{1:00}'{2:00.00}\"" : "{0}°{1:00}'{2:00}\"", degrees, minutes, seconds);
        }
    }
}
