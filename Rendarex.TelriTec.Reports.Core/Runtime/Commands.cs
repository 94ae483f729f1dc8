/*
 * Registers the plugin's commands, whose names come from Constants, and sends each one to
 * CommandUtils or to a window; the editor command opens CrossSectionEditorWindow modally and the
 * print command writes the report folder.
 */
using Autodesk.AutoCAD.Runtime;
using Rendarex.TelriTec.Reports.Core.Assets;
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
    public class Commands
    {
        /// <summary>
        /// The command name is a constant because attribute arguments must be compile-time values.
        /// </summary>
        [CommandMethod(Constants.CMD_VF_EDITOR)]
        public void SummonVFEditor()
        {
            CrossSectionEditorWindow window = new CrossSectionEditorWindow();
            window.ShowDialog();
        }

        [CommandMethod(Constants.CMD_CL_REPORT_SLOPE)]
        public void SummonSlopeElementReport()
        {
            CommandUtils.SummonSlopeElementRowReport();
        }

        [CommandMethod(Constants.CMD_CL_REPORT_CURVE_RECTA)]
        public void SummonRectasCurvasReport()
        {
            CommandUtils.SummonRectasCurvesReport();
        }

        [CommandMethod(Constants.CMD_CL_REPORT_EARTH_CUBICATION)]
        public void SummonEarthCubicationReport()
        {
            CommandUtils.SummonEarthCubicReport();
        }

        [CommandMethod(Constants.CMD_SNOOP_ALIGNMENT)]
        public void SnoopAlignment()
        {
            CommandUtils.SnoopAlignment();
        }

        [CommandMethod(Constants.CMD_PRINT_REPORT)]
        public void PrintReport()
        {
            // Unlike CommandUtils.PrintReportPath this catches nothing, so a failure building
            // HtmlReport reaches AutoCAD, and the folder is written without a label.
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            var report = new HtmlReport("RectasCurvasView.html");
            ed.WriteMessage(report.ReportFolder);
        }
    }
}
