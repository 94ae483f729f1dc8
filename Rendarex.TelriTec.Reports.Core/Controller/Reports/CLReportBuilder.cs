using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using Rendarex.TelriTec.Reports.Core.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace Rendarex.TelriTec.Reports.Core.Controller.Reports
{
    /// <summary>
    /// Pairs a ChileReport with data and header callbacks, then writes its HTML through a save
    /// dialog.
    /// </summary>
    public class CLReportBuilder<T>
    {
        public Func<object, IEnumerable<T>> GetReportData;
        public Func<CLReportHeaders> CreateHeaders;

        public ChileReport<T> Report;

        /// <summary>
        /// Constructor provides builder a default report as a base. Call create report then with both a data source and headers.
        /// </summary>
        /// <param name="report"></param>
        public CLReportBuilder(Type report)
        {
            try
            {
                // report must derive from ChileReport<T> and have a public parameterless
                // constructor; otherwise Activator throws or the cast fails.
                Report = (ChileReport<T>)Activator.CreateInstance(report);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the report, both GetReportData and CreateHeaders must be already configured.
        /// Create the report then save it with .Save()
        /// </summary>
        /// <param name="input">Construction input if needed by the "GetReportData" mefthod.</param>
        public void CreateReport(object input)
        {
            // Both callbacks must be set first. Headers are built before the data is fetched.
            if (CreateHeaders != null && GetReportData != null)
            {
                Report.CreateReport(CreateHeaders.Invoke(), GetReportData.Invoke(input));
            }
            else
            {
                throw new Exception(Strings.ERR_REPORT_INCOMPLETE);
            }
        }

        public bool Save(out string msg_result, out string reportPath)
        {
            bool success = false;
            reportPath = null;
            msg_result = string.Empty;
            try
            {
                FileSaver fs = new FileSaver((filename, savingParameters) =>
                {
                    // Lines are written as they stand after placeholder replacement.
                    string[] buffer = Report.HTML;
                    File.WriteAllLines(filename, buffer);
                },
                Constants.EXT_HTML);

                // A literal null is passed as the params array itself, so savingParameters is
                // null; the lambda does not read it.
                fs.Save(Strings.CAT_CROSS_SECTION, Strings.TITLE_CROSS, null);

                reportPath = fs.SavedFileName;

                // A cancelled dialog leaves SavedFileName null, so success stays false with an
                // empty message. Exceptions come back through msg_result rather than being thrown.
                if (fs.SavedFileName?.Length > 0)
                {
                    msg_result = Strings.MSG_FILE_SAVE;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                msg_result = ex.Message;
            }
            return success;
        }
    }
}
