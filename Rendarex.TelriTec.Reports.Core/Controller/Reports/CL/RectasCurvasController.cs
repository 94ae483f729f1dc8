/*
 * Report of straights and curves built on the RectasCurvasView.html template. CreateReport passes
 * the header and rows straight to DefineReport.
 */
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.Controller.Reports.CL
{
    public class RectasCurvasController : ChileReport<RectaCurvaRow>
    {
        public RectasCurvasController() : base("RectasCurvasView.html")
        {
        }

        public override void CreateReport(CLReportHeaders header, System.Collections.Generic.IEnumerable<RectaCurvaRow> data)
        {
            DefineReport(header, data);
        }
    }
}
