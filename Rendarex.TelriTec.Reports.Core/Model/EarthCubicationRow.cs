/*
 * Turns one earth cubication row into an HTML table row. The row holds the accumulated and partial
 * distances, then the cut registry's surface, partial volume and total volume, then the same three
 * for fill. Each value is formatted by ReportUtils.FormatDouble and wrapped by
 * ReportUtils.AddTableData.
 */
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public class EarthCubicationRow : IHTMLReportable
    {
        public double DistAcum;
        public double DistParcial;
        
        
        /// <summary>
        /// ToHTMLFormat reads Surface, VolumeParcial and VolumeTotal from both Cut and Fill, so
        /// both must hold values before a row is rendered.
        /// </summary>
        public EarthCubicationRegistry Cut;
        public EarthCubicationRegistry Fill;

        public string ToHTMLFormat()
        {
            var tabledata = "";
            var tablerow = "";
            var classStyle = "tg-baqh-none-center";

            // Cells come out in the order of these calls, so reordering the calls reorders the
            // columns.
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(DistAcum), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(DistParcial), classStyle, 2);
            
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Cut.Surface), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Cut.VolumeParcial), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Cut.VolumeTotal), classStyle);
            
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Fill.Surface), classStyle, 2);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Fill.VolumeParcial), classStyle);
            tabledata += ReportUtils.AddTableData(tabledata, ReportUtils.FormatDouble(Fill.VolumeTotal), classStyle);

            tablerow += ReportUtils.AddTableRow(tablerow, tabledata);
            return tablerow;
        }
    }
}
