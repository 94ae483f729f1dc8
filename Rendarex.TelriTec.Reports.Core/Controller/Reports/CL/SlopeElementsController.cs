/*
 * Slope elements report built on the SlopeElementsView.html template. CreateReport passes the
 * header and rows straight to DefineReport.
 */
using Rendarex.TelriTec.Reports.Core.Model;


namespace Rendarex.TelriTec.Reports.Core.Controller.Reports.CL
{
    public class SlopeElementsController : ChileReport<SlopeElementRow>
    {
        public SlopeElementsController() : base("SlopeElementsView.html")
        {}

        public override void CreateReport(CLReportHeaders header, System.Collections.Generic.IEnumerable<SlopeElementRow> data)
        {
            DefineReport(header, data);
        }
    }
}
