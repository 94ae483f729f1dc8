/*
 * Holds one named vertex row and renders it as an HTML table row of ten cells. The cells are, in
 * order, the angle, distance, radius, Clot, tangent, Desarrollo, Rectas, accumulated distance and
 * the OBS note. The two text fields are passed as they are, while the eight numbers pass through
 * ReportUtils.FormatDouble.
 */
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public class RectaCurvaRow : IHTMLReportable
    {
        public string VertexName;
        public double Angle;
        public double Distance;
        public double Radius;
        public double Clot;
        public double Tangent;
        public double Desarrollo;
        public double Rectas;
        public double DistanceTotal;
        public string OBS;

        public string ToHTMLFormat()
        {
            var tabledata = "";
            var tablerow = "";
            var classStyle = "tg-baqh-none-center";

            // VertexName and OBS are not formatted, so whatever text they hold, null included,
            // reaches ReportUtils.AddTableData unchanged.
            tabledata += ReportUtils.AddTableData(tabledata, VertexName, classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Angle), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Distance), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Radius), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Clot), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Tangent), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Desarrollo), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Rectas), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(DistanceTotal), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, OBS, classStyle);

            tablerow += ReportUtils.AddTableRow(tablerow, tabledata);
            return tablerow;
        }

        /// <summary>
        /// Shows the vertex name and the total distance with two decimals and group separators in
        /// the current culture; under an English culture 1234.567 gives "V-3: 1,234.57".
        /// </summary>
        public override string ToString()
        {
            return $"{VertexName}: {DistanceTotal:N2}";
        }
    }
}
