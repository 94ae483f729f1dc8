/*
 * Shared string constants: file extension names, template placeholder names, vertex labels and
 * command names.
 */
namespace Rendarex.TelriTec.Reports.Core.Assets
{
    public static class Constants
    {
        /// <summary>
        /// Extension names such as EXT_HTML are passed to FileSaver or FilePicker, which build the
        /// dialog filter from them with ReportUtils.FormatFileFilter.
        /// </summary>
        public const string EXT_EXCEL = "CSV";
        public const string EXT_HTML = "HTML";
        public const string EXT_VF = "VF";
        public const string EXT_TXT = "TXT";

        /// <summary>
        /// Placeholder names filled by ChileReport, where HtmlReport.Replace looks for each one
        /// with a dollar sign in front, so VAR_ROAD matches $camino in the template.
        /// </summary>
        public const string VAR_TAB_MONTH = "table_date";
        public const string VAR_TAB_YEAR = "table_year";
        public const string VAR_ROAD = "camino";
        public const string VAR_SECTOR = "sector";
        public const string VAR_DM = "Dm";
        public const string VAR_ADM = "ADm";
        public const string VAR_ROWS = "rows";

        public const string VERTEX_INITIAL = "INICIO";
        public const string VERTEX_END = "FIN";

        public const string CMD_VF_EDITOR = "SUMMON_VF_EDITOR";
        public const string CMD_CL_REPORT_SLOPE = "CL_REPORT_SLOPE_ELEMENT_ROW";
        public const string CMD_CL_REPORT_CURVE_RECTA = "CL_REPORT_RECTAS_CURVAS_ROW";
        public const string CMD_CL_REPORT_EARTH_CUBICATION = "CL_REPORT_EARTH_CUBICATION_ROW";
        public const string CMD_SNOOP_ALIGNMENT = "DEV_SNOOP_ALIGNMENT";
        public const string CMD_PRINT_REPORT = "DEV_PRINT_REPORT";
    }
}
