/*
 * Renders one vertical-alignment element as three HTML table rows for a report. Each row makes
 * nine cells through ReportUtils.AddTableData, and the third cell spans two columns, so every row
 * covers ten columns. The top row carries PC data, the middle row vertex and curve data, and the
 * bottom row FC and slope data. Numbers are written through FormatDouble, so any field left at NaN
 * becomes an empty cell.
 */
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public class SlopeElementRowOLD : IHTMLReportable
    {
        public string VertexName;
        public string PC;
        public string FC;
        public double DistancePC;
        public double DistanceFC;
        public double DistanceTotal;
        public double CurveLength;
        public double ConvexK;
        public double ConcaveK;
        public double SlopePercent;
        public double SlopeLength;
        public double DimVertex;
        public double DimPC;
        public double DimFC;

        /// <summary>
        /// Numeric fields start as NaN, not zero, so a value that is never assigned shows as a
        /// blank cell instead of 0.000. String fields start empty, so those cells are also blank.
        /// </summary>
        public SlopeElementRowOLD()
        {
            VertexName = string.Empty;
            PC = string.Empty;
            FC = string.Empty;
            DistancePC = double.NaN;
            DistanceTotal = double.NaN;
            DistanceFC = double.NaN;
            SlopePercent = double.NaN;
            SlopeLength = double.NaN;
            ConvexK = double.NaN;
            ConcaveK = double.NaN;
            CurveLength = double.NaN;
            DimPC = double.NaN;
            DimVertex = double.NaN;
            DimFC = double.NaN;
        }

        public string ToHTMLFormat()
        {
            const string className = "tg-baqh-none-center";

            string row1 = "";
            string row2 = "";
            string row3 = "";
            string table = "";

            // 1st Row
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, this.PC, className);
            row1 += ReportUtils.AddTableData(row1, this.DistancePC.FormatDouble(), className, colspan: 2);
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, string.Empty, className);
            row1 += ReportUtils.AddTableData(row1, this.DimPC.FormatDouble(), className);

            // 2nd Line...
            row2 += ReportUtils.AddTableData(row2, this.VertexName, className);
            row2 += ReportUtils.AddTableData(row2, string.Empty, className);
            row2 += ReportUtils.AddTableData(row2, this.DistanceTotal.FormatDouble(), className, colspan: 2);
            row2 += ReportUtils.AddTableData(row2, this.CurveLength.FormatDouble(), className);
            row2 += ReportUtils.AddTableData(row2, this.ConvexK.FormatDouble(), className);
            row2 += ReportUtils.AddTableData(row2, this.ConcaveK.FormatDouble(), className);
            row2 += ReportUtils.AddTableData(row2, string.Empty, className);
            row2 += ReportUtils.AddTableData(row2, string.Empty, className);
            row2 += ReportUtils.AddTableData(row2, this.DimVertex.FormatDouble(), className);

            // 3rd Line...
            row3 += ReportUtils.AddTableData(row3, string.Empty, className);
            row3 += ReportUtils.AddTableData(row3, this.FC, className);
            row3 += ReportUtils.AddTableData(row3, this.DistanceFC.FormatDouble(), className, colspan: 2);
            row3 += ReportUtils.AddTableData(row3, string.Empty, className);
            row3 += ReportUtils.AddTableData(row3, string.Empty, className);
            row3 += ReportUtils.AddTableData(row3, string.Empty, className);
            row3 += ReportUtils.AddTableData(row3, this.SlopePercent.FormatDouble(), className);
            row3 += ReportUtils.AddTableData(row3, this.SlopeLength.FormatDouble(), className);
            row3 += ReportUtils.AddTableData(row3, this.DimFC.FormatDouble(), className);

            // Html create...
            table += ReportUtils.AddTableRow(table, row1);
            table += ReportUtils.AddTableRow(table, row2);
            table += ReportUtils.AddTableRow(table, row3);

            return table;
        }

        public override string ToString()
        {
            // Uses two decimals with culture group separators, so VertexName V1 and DistanceTotal
            // 1234.5 give "V1: 1,234.50" in an English culture.
            return string.Format("{0}: {1:N2}", this.VertexName, this.DistanceTotal);
        }
    }
}
