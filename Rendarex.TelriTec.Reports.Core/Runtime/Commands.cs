using Autodesk.AutoCAD.Runtime;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.View.Windows;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.Aec.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Newtonsoft.Json.Linq;

namespace Rendarex.TelriTec.Reports.Core.Runtime
{
    /// <summary>
    /// Each CommandMethod attribute registers the quoted name as a command that can be typed at the
    /// AutoCAD command line.
    /// </summary>
    public class Commands
    {
        [CommandMethod("SUMMON_VF_EDITOR")]
        public void SummonVFEditor()
        {
            CrossSectionEditorWindow window = new CrossSectionEditorWindow();
            // ShowDialog is modal, so the command does not return until the window is closed.
            window.ShowDialog();
        }

        [CommandMethod("CL_REPORT_SLOPE_ELEMENT_ROW")]
        public void SummonSlopeElementReport()
        {
            CommandUtils.SummonSlopeElementRowReport();
        }

        [CommandMethod("CL_REPORT_RECTAS_CURVAS_ROW")]
        public void SummonRectasCurvasReport()
        {
            CommandUtils.SummonRectasCurvesReport();
        }

        [CommandMethod("CL_REPORT_EARTH_CUBICATION_ROW")]
        public void SummonEarthCubicationReport()
        {
            CommandUtils.SummonEarthCubicReport();
        }

        [CommandMethod("DEV_SNOOP_ALIGNMENT")]
        public void SnoopAlignment()
        {
            CommandUtils.SnoopAlignment();
        }

        [CommandMethod("DEV_PRINT_REPORT")]
        public void PrintReport()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            // This only writes the report folder path to the command line, with no newline after
            // it.
            var report = new HtmlReport("RectasCurvasView.html");
            ed.WriteMessage(report.ReportFolder);
        }
    }
}
