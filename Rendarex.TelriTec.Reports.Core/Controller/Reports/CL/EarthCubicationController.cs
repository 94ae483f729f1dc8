/*
 * Earth cubication report built on the EarthCubicationRegistry.html template. CreateReport passes
 * the rows and header straight to ChileReport.DefineReport.
 */
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.Controller.Reports.CL
{
    public class EarthCubicationController : ChileReport<EarthCubicationRow>
    {
        public EarthCubicationController() : base("EarthCubicationRegistry.html")
        {
        }

        public override void CreateReport(CLReportHeaders header, System.Collections.Generic.IEnumerable<EarthCubicationRow> data)
        {
            DefineReport(header, data);
        }
    }
}
