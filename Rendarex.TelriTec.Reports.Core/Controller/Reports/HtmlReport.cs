/*
 * Loads an HTML template as an array of lines and edits it in place by substituting placeholders.
 * The constructor prefers a file in View/Reports next to the assembly that contains AssemblyData.
 * If that file is missing, it falls back to text embedded in HtmlReportFiles. Clear reloads only
 * from disk, so it throws when the template exists only as embedded text.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rendarex.TelriTec.Reports.Core.Controller.Reports
{
    public class HtmlReport
    {
        private const string REPORT_FOLDER_NAME = "Reports";
        private string ReportName;

        public string ReportFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(AssemblyData)).Location), "View", REPORT_FOLDER_NAME); }
        }

        public string[] HTML;

        public HtmlReport(string reportName)
        {
            ReportName = reportName;
            string path = Path.Combine(ReportFolder, reportName);
            try
            {
                if (!File.Exists(path))
                {
                    var bin = GetReportLines(reportName);
                    // Splitting on '\n' leaves '\r' at the end of each line of CRLF text. Removing
                    // it makes the lines match what File.ReadAllLines returns for the disk copy.
                    HTML = bin.Select(x => x.Replace("\r", "")).ToArray();
                }
                else
                {
                    HTML = File.ReadAllLines(path);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string[] GetReportLines(string reportName)
        {
            string source;
            switch (reportName)
            {
                case "EarthCubicationRegistry.html": { source = HtmlReportFiles.EarthCubicationRegistry; break; }
                case "RectasCurvasView.html": { source = HtmlReportFiles.RectasCurvasView; break; }
                case "SlopeElementsView.html": { source = HtmlReportFiles.SlopeElementsView; break; }
                // Only these three template names are embedded, so any other name with no file on
                // disk ends here.
                default: { throw new Exception(string.Format(Strings.ERR_MISS_REPORT, ReportName)); }
            }

            return source.Split('\n');
        }

        public void Clear()
        {
            string path = Path.Combine(ReportFolder, ReportName);

            if (!File.Exists(path))
            {
                throw new Exception(string.Format(Strings.ERR_REPORT_MISSING, path));
            }
            HTML = File.ReadAllLines(path);
        }

        public void Replace(string variable, string content)
        {
            string find = string.Format("${0}", variable);

            bool done = false;

            for (int i = 0; !done && (i < HTML.Length); i++)
            {
                done = HTML[i].Contains(find);
                if (done)
                {
                    HTML[i] = HTML[i].Replace(find, content);
                }
            }
        }

    }
}
