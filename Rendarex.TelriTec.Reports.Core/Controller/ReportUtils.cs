using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    /// <summary>
    /// Contains helper methods for report generation and calculations.
    /// </summary>
    public static class ReportUtils
    {

        /// <summary>
        /// Calculates the slope percent and slope length between two alignment points.
        /// </summary>
        /// <param name="alignment">The alignment line</param>
        /// <param name="slopePercent">The slope percent</param>
        /// <param name="slopeLength">The slope length</param>
        public static void CalculateSlope(this AlignmentLine alignment, out double slopePercent, out double slopeLength)
        {
            // Rise over run between the end points, scaled to percent. Start (0,10) and end
            // (100,12) give 2 %. If both X values are equal, the double division yields infinity
            // or NaN rather than throwing.
            slopePercent = (alignment.EndPoint.Y - alignment.StartPoint.Y) / (alignment.EndPoint.X - alignment.StartPoint.X);
            slopePercent = slopePercent * 100;
            // The slope length is the straight 2D distance between the end points, not the
            // horizontal run.
            slopeLength = alignment.StartPoint.GetDistanceTo(alignment.EndPoint);
        }

        /// <summary>
        /// Calculates the K factor from an arc.
        /// </summary>
        /// <param name="alignment">The arc</param>
        /// <param name="k">The K factor</param>
        public static void CalculateKFactor(this AlignmentArc alignment, out double k)
        {
            // Each grade is the slope of the tangent at an end, which is perpendicular to the radius
            // there. Each is scaled by 100 like a percent grade, and the arc length is divided by
            // their difference. Equal grades make the divisor zero, giving an infinite or NaN K.
            double m1 = -((alignment.StartPoint.X - alignment.CenterPoint.X) / (alignment.StartPoint.Y - alignment.CenterPoint.Y));
            double m2 = -((alignment.EndPoint.X - alignment.CenterPoint.X) / (alignment.EndPoint.Y - alignment.CenterPoint.Y));
            double grade1 = (m1 * 100);
            double grade2 = (m2 * 100);
            double gradeChange = grade1 - grade2;
            k = alignment.Length / gradeChange;
        }

        /// <summary>
        /// Gets the angle in degrees.
        /// </summary>
        /// <param name="alignment">The alignment</param>
        /// <returns>Angle</returns>
        public static double GetAngle(this AlignmentCurve alignment)
        {
            Point2d p1 = alignment.StartPoint;
            Point2d p2 = alignment.EndPoint;
            Vector2d v = p1.GetVectorTo(p2);
            // Vector2d.Angle is measured from the positive X axis in radians, so the result is 0
            // to 360 degrees.
            return v.Angle * (180 / Math.PI);
        }

        /// <summary>
        /// Gets the angle in Grades.
        /// </summary>
        /// <param name="angle">The angle in degrees</param>
        /// <param name="condition">The condition.
        /// Basicaly this parameter indicates which operation will be done. True 180 - otherwise 180 + </param>
        /// <returns>The grade</returns>
        public static double ToGradian(this double angle, bool condition)
        {
            // 200/180 converts degrees to gradians. With angle 30 and condition true,
            // (180 - 30) * 200/180 = 166.667.
            if (!condition)
                return (180 + angle) * (200d / 180d);

            return (180 - angle) * (200d / 180d);
        }

        /// <summary>
        /// Formats the station - stationing.
        /// </summary>
        /// <param name="station">The station - stationing value</param>
        /// <returns>Addapted stationing</returns>
        public static string FormatStation(this double station)
        {
            // NaN marks an unset station and renders as an empty cell.
            if (double.IsNaN(station))
                return string.Empty;

            // Splits into kilometres and metres. 12345.678 becomes "12+345.678", with metres
            // always padded to three integer digits.
            var kilometres = station / 1000;
            var wholeKilometres = Math.Truncate(kilometres);
            var metres = ((station / 1000) - (int)kilometres) * 1000;

            return string.Format("{0}+{1}", wholeKilometres, metres.ToString("000.000"));
        }

        /// <summary>
        /// Formats the station - stationing.
        /// </summary>
        /// <param name="station">The station - stationing value</param>
        /// <returns>Addapted stationing</returns>
        public static string FormatStation(this string station)
        {
            // Text that does not parse falls back to station 0, giving "0+000.000" rather than an
            // empty string.
            if (double.TryParse(station, out double sta))
                return FormatStation(sta);

            return FormatStation(0);
        }

        /// <summary>
        /// Formats the large double value to a string.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The value as string</returns>
        public static string FormatDouble(this double value)
        {
            // NaN is the "no value" marker used by row defaults, so it prints as an empty cell.
            // Any other value gets thousands separators and three decimals from the current
            // culture.
            if (double.IsNaN(value))
                return string.Empty;

            return string.Format("{0:N3}", value);
        }

        /// <summary>
        /// Formats the file filter.
        /// </summary>
        /// <param name="extFilter">The ext filter.</param>
        /// <param name="catName">Name of the cat.</param>
        /// <returns></returns>
        public static string FormatFileFilter(this string[] extFilter, string catName)
        {
            // Builds a file-dialog filter of the form "label|pattern". {"html","htm"} with "Web"
            // gives "Web (*.HTML;*.HTM)|*.HTML;*.HTM". An empty array gives "Web ()|".
            StringBuilder sb = new StringBuilder();

            sb.Append(catName);
            sb.Append(" (");
            for (int i = 0; i < extFilter.Length; i++)
            {
                sb.Append("*.");
                sb.Append(extFilter[i].ToUpper());
                if (i < extFilter.Length - 1)
                    sb.Append(";");
            }
            sb.Append(")|");

            for (int i = 0; i < extFilter.Length; i++)
            {
                sb.Append("*.");
                sb.Append(extFilter[i].ToUpper());
                if (i < extFilter.Length - 1)
                    sb.Append(";");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds the table row.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="content">The content.</param>
        /// <param name="className">Name of the class.</param>
        /// <returns>Updated HTML.</returns>
        public static string AddTableRow(this string html, string content, string className = "")
        {
            // The html argument is not read here. The caller appends the returned row to its own
            // string.
            if (className.Length > 0)
                return ($"<tr class=\"{className}\">{content}</tr>\n");

            return ($"<tr>{content}</tr>\n");
        }

        /// <summary>
        /// Adds the table data element
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="content">The cell information</param>
        /// <param name="className">The class name</param>
        /// <param name="colspan">The cell span</param>
        /// <returns></returns>
        public static string AddTableData(this string html, string content, string className = "", int colspan = 0)
        {
            // Attributes are added only when set. A colspan of 0 or less omits the attribute, so
            // the cell spans one column.
            string attributes = string.Empty;

            if (className.Length > 0)
                attributes += string.Format(" class=\"{0}\"", className);

            if (colspan > 0)
                attributes += string.Format(" colspan=\"{0}\"", colspan);

            return string.Format("<td{0}>{1}</td>", attributes, content);
        }

        /// <summary>
        /// Creates an station for the Vertical Mountain requirement.
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="elevation">Elevation</param>
        /// <param name="distance">Distance</param>
        /// <param name="isLeft">Indicates the side. Resulted from the previous station. True is left.</param>
        /// <param name="desnivel">Level difference</param>
        /// <returns>Station</returns>
        public static VFEntry CreateStation(double station, double elevation, double distance, bool isLeft, double desnivel)
        {
            // Only a main station shows its station and elevation labels. Entries from AddDistance
            // hide both.
            var vf = new VFEntry()
            {
                ElevationVisibility = Visibility.Visible,
                StationVisibility = Visibility.Visible,
                Station = station,
                LeftOrientation = isLeft,
                Desnivel = desnivel,
                Distance = distance,
                Elevation = elevation
            };
            return vf;
        }

        /// <summary>
        /// If the station has registered a distance - they will be organized in some way.
        /// Use this method to register a distance to the requested station.
        /// </summary>
        /// <param name="entry">The first station to attach the distance</param>
        /// <param name="distance">The orthogonal distance</param>
        /// <param name="isLeft">Indicates the side. True is left</param>
        /// <param name="desnivel">The desnivel between distances</param>
        /// <returns>The station</returns>
        public static VFEntry AddDistance(this VFEntry entry, double distance, bool isLeft, double desnivel)
        {
            // The entry is returned without being added to any list. It is linked back to its
            // station only through Parent.
            var vf = new VFEntry()
            {
                Parent = entry,
                ElevationVisibility = Visibility.Collapsed,
                StationVisibility = Visibility.Collapsed,
                LeftOrientation = isLeft,
                Desnivel = desnivel,
                Distance = distance
            };
            return vf;
        }

        /// <summary>
        /// Adds the slope element row.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="row">The row.</param>
        /// <returns>Updated HTML.</returns>
        public static string AddSlopeElementRow(this string html, SlopeElementRow row)
        {
            return html + row.ToHTMLFormat();
        }

        /// <summary>
        /// Shows the report result.
        /// If the result is success, it will ask to open in the default operational system web browser.
        /// If not it will show the message result.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="reportResult"></param>
        /// <param name="reportMessage"></param>
        /// <param name="pathToHtmlFile"></param>
        /// <returns></returns>
        public static async Task ShowReportResult(this MetroWindow window, bool reportResult, string reportMessage, string pathToHtmlFile)
        {
            if (reportResult)
            {
                reportMessage = string.Format(Strings.ASK_OPEN_REPORT, reportMessage);
                // On success, the message is wrapped in the open-report question. The file opens
                // only on the affirmative button.
                MessageDialogResult result = await window.ShowMessageAsync(Strings.TITLE_REPORT, reportMessage, MessageDialogStyle.AffirmativeAndNegative);

                if (result == MessageDialogResult.Affirmative)
                {
                    // Process.Start on a file path opens it with the application the system
                    // associates with its extension.
                    System.Diagnostics.Process.Start(pathToHtmlFile);
                }
            }
            else
            {
                // A failed report with an empty message shows no dialog at all.
                if (reportMessage != "")
                    await window.ShowMessageAsync(Strings.TITLE_REPORT, reportMessage, MessageDialogStyle.Affirmative);
            }
        }
    }
}
