/*
 * Models one row of a slope table and renders it as nine HTML cells. A row is an initial or end
 * point, a curve start or end, a vertex with or without a curve, or a slope segment. Every numeric
 * field starts as NaN and every string as empty, and each factory method fills only the columns
 * its row kind uses. The two labels go into the cells unformatted, while the seven numbers pass
 * through ReportUtils.FormatDouble.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public class SlopeElementRow : IHTMLReportable
    {
        public string VertexName;
        public string C;
        public double DistanceTotal;
        public double CurveLength;
        public double ConvexK;
        public double ConcaveK;
        public double SlopePercent;
        public double SlopeLength;
        public double Elevation;

        /// <summary>
        /// NaN rather than zero keeps an unset column apart from a real zero, which VertexRow
        /// writes on purpose for CurveLength and both K values.
        /// </summary>
        public SlopeElementRow()
        {
            VertexName = string.Empty;
            C = string.Empty;
            DistanceTotal = double.NaN;
            CurveLength = double.NaN;
            ConvexK = double.NaN;
            ConcaveK = double.NaN;
            SlopePercent = double.NaN;
            SlopeLength = double.NaN;
            Elevation = double.NaN;
        }

        /// <summary>
        /// With the default distance of 0 the initial row sits at the start unless a distance is
        /// given; its name comes from Constants.VERTEX_INITIAL and C stays empty.
        /// </summary>
        public static SlopeElementRow InitialRow(double elevation, double distance = 0)
        {
            return new SlopeElementRow()
            {
                VertexName = Constants.VERTEX_INITIAL,
                DistanceTotal = distance,
                Elevation = elevation
            };
        }

        public static SlopeElementRow LastRow(double elevation, double distance)
        {
            return new SlopeElementRow()
            {
                VertexName = Constants.VERTEX_END,
                DistanceTotal = distance,
                Elevation = elevation
            };
        }

        /// <summary>
        /// A slope row carries only the slope percent and length; its name, label, distance and
        /// elevation stay empty or NaN.
        /// </summary>
        public static SlopeElementRow SlopeRow(double slopePercent, double slopeLength)
        {
            return new SlopeElementRow()
            {
                SlopePercent = slopePercent,
                SlopeLength = slopeLength
            };
        }

        /// <summary>
        /// The label is "P" (principio) or "F" (fin), then "C", then the index: cIndex 2 gives
        /// "FC2" when isEndOfCurve is true and "PC2" otherwise.
        /// </summary>
        public static SlopeElementRow CurvePointRow(int cIndex, double distance, double elevation, bool isEndOfCurve = false)
        {
            // Only C is labelled here; VertexName stays empty, and CurveLength and both K columns
            // stay NaN.
            return new SlopeElementRow()
            {
                C = $"{(isEndOfCurve ? 'F' : 'P')}C{cIndex}",
                DistanceTotal = distance,
                Elevation = elevation
            };
        }

        /// <summary>
        /// K lands in ConvexK when isConvex is true and in ConcaveK otherwise, leaving the other
        /// column NaN; with the default false, vIndex 4 and K 25 give "V-4" with ConcaveK 25.
        /// </summary>
        public static SlopeElementRow VertexCurveRow(int vIndex, double distance, double curveLength, double elevation, double K, bool isConvex = false)
        {
            var newRow = new SlopeElementRow()
            {
                VertexName = $"V-{vIndex}",
                DistanceTotal = distance,
                CurveLength = curveLength,
                Elevation = elevation
            };

            if (isConvex)
                newRow.ConvexK = K;
            else
                newRow.ConcaveK = K;

            return newRow;
        }

        /// <summary>
        /// Unlike VertexCurveRow, this writes 0 into CurveLength and both K columns, marking a
        /// vertex with no curve rather than an unset value.
        /// </summary>
        public static SlopeElementRow VertexRow(int vIndex, double distance, double elevation)
        {
            return new SlopeElementRow()
            {
                VertexName = $"V-{vIndex}",
                DistanceTotal = distance,
                CurveLength = 0,
                Elevation = elevation,
                ConcaveK = 0,
                ConvexK = 0
            };
        }

        public string ToHTMLFormat()
        {
            var tabledata = "";
            var tablerow = "";
            var classStyle = "tg-baqh-none-center";

            tabledata += ReportUtils.AddTableData(tabledata, VertexName, classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, C, classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(DistanceTotal), classStyle, 2);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(CurveLength), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(ConvexK), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(ConcaveK), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(SlopePercent), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(SlopeLength), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Elevation), classStyle);

            tablerow += ReportUtils.AddTableRow(tablerow, tabledata);
            return tablerow;
        }

        public override string ToString()
        {
            return $"{VertexName}: {DistanceTotal:N2}";
        }
    }
}
