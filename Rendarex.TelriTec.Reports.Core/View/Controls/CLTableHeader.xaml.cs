/*
 * Collects the header fields of a report (the ADm and Dm names, month, year, road, sector and
 * report type) and hands them out as a CLReportHeaders object. The Loaded handler sets the label
 * texts from Strings, fills the month combo from a comma-separated list and fills the year combo
 * with 25 years, then selects the current month and year. Data reads and writes the inputs
 * directly, and the ReportTitle dependency property pushes its value into the header text box
 * through a change callback.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Rendarex.TelriTec.Reports.Core.View.Controls
{
    /// <summary>
    /// Interaction logic for CLTableHeader.xaml
    /// </summary>
    public partial class CLTableHeader : UserControl
    {

        public CLReportHeaders Data
        {
            // Builds a new snapshot on each read, and the month and year come from the selected
            // combo items that Loaded fills.
            get
            {
                return new CLReportHeaders()
                {
                    ADm = txt_ADm.Text,
                    Dm = txt_Dm.Text,
                    Month = cbo_month.SelectedItem.ToString(),
                    ReportType = report_Header.Text,
                    Road = txt_road.Text,
                    Sector = txt_sector.Text,
                    Year = (int)cbo_year.SelectedItem
                };
            }
            set
            {
                txt_ADm.Text = value.ADm;
                txt_Dm.Text = value.Dm;
                // IndexOf returns -1 for a month or year missing from the lists, which clears that
                // combo's selection.
                cbo_month.SelectedIndex = cbo_month.Items.IndexOf(value.Month);
                report_Header.Text = value.ReportType;
                txt_road.Text = value.Road;
                txt_sector.Text = value.Sector;
                cbo_year.SelectedIndex = cbo_year.Items.IndexOf(value.Year);
            }
        }

        public string ReportTitle
        {
            get { return (string)GetValue(ReportTitleProperty); }
            set { SetValue(ReportTitleProperty, value); }
        }


        static CLTableHeader()
        {
            // Registered once per type in the static constructor; the callback below keeps
            // report_Header in step with each new value.
            ReportTitleProperty = DependencyProperty.Register("ReportTitle", typeof(string),
            typeof(CLTableHeader), new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsRender,
            new PropertyChangedCallback(ReportTitle_Changed)));

        }
        private static void ReportTitle_Changed(DependencyObject sender,
        DependencyPropertyChangedEventArgs e)
        {
            (sender as CLTableHeader).report_Header.Text = e.NewValue.ToString();
        }

        public static DependencyProperty ReportTitleProperty;


        public CLTableHeader()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            tag_ADm.Text = Strings.TAG_ADM;
            tag_Dm.Text = Strings.TAG_DM;
            tag_Month.Text = Strings.TAG_MONTH;
            tag_road.Text = Strings.TAG_ROAD;
            tag_sector.Text = Strings.TAG_SECTOR;
            tag_year.Text = Strings.TAG_YEAR;

            foreach (var month in Strings.LIST_MONTH.Split(','))
            {
                cbo_month.Items.Add(month);
            }
            // Assumes LIST_MONTH lists months in calendar order, since month 3 selects index 2.
            cbo_month.SelectedIndex = DateTime.Now.Month - 1;

            var year = DateTime.Now.Year;

            // i runs from -10 to 14 and the year added is year - i, so the list goes down from
            // year+10 to year-14, 25 entries in all.
            for (var i = -10; i < 15; i++)
            {
                cbo_year.Items.Add(year - i);
            }
            cbo_year.SelectedIndex = cbo_year.Items.IndexOf(year);
        }
    }
}
