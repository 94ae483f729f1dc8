/*
 * Fills an HTML report template from one header and a sequence of rows. DefineReport joins each
 * row's ToHTMLFormat output into the rows placeholder and then substitutes every header field.
 * Each setter calls HtmlReport.Replace, which edits only the first template line that still holds
 * the placeholder. A setter therefore has an effect only once per loaded template, until the
 * template is loaded again.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Model;
using System.Collections.Generic;

namespace Rendarex.TelriTec.Reports.Core.Controller.Reports.CL
{
    public interface IHTMLReportable
    {
        string ToHTMLFormat();
    }

    public abstract class ChileReport<T> : HtmlReport
    {
        public ChileReport(string reportName) : base(reportName)
        { }
        public abstract void CreateReport(CLReportHeaders header, IEnumerable<T> data);

        protected void DefineReport(CLReportHeaders header, IEnumerable<IHTMLReportable> data)
        {
            // With no rows the result stays empty, so $rows is replaced by nothing and the table
            // body is left blank.
            string cont = string.Empty;
            foreach (IHTMLReportable htmlT in data)
            {
                cont += htmlT.ToHTMLFormat();
            }

            SetContent(cont);
            SetADm(header.ADm);
            SetDm(header.Dm);
            SetMonth(header.Month);
            SetRoad(header.Road);
            SetSector(header.Sector);
            SetYear(header.Year);
        }

        public void SetMonth(string month)
        {
            Replace(Constants.VAR_TAB_MONTH, month);
        }

        /// <summary>
        /// The year is formatted with the current culture before substitution.
        /// </summary>
        public void SetYear(int year)
        {
            Replace(Constants.VAR_TAB_YEAR, year.ToString());
        }

        public void SetRoad(string road)
        {
            Replace(Constants.VAR_ROAD, road);
        }

        public void SetSector(string sector)
        {
            Replace(Constants.VAR_SECTOR, sector);
        }

        public void SetDm(string dm)
        {
            Replace(Constants.VAR_DM, dm);
        }

        public void SetADm(string adm)
        {
            Replace(Constants.VAR_ADM, adm);
        }

        public void SetContent(string content)
        {
            Replace(Constants.VAR_ROWS, content);
        }

    }
}
