/*
 * Modal dialog that lets the user fill in headers for a titled report. The caller passes the
 * title, shows the dialog and reads Data once DialogResult is true. The title goes to the embedded
 * tableHeaders control, and Data returns that control's current headers.
 */
using Autodesk.AutoCAD.Windows;
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.View.Windows
{
    /// <summary>
    /// Interaction logic for CLTablePickerWindow.xaml
    /// </summary>
    public partial class CLTablePickerWindow : MahApps.Metro.Controls.MetroWindow
    {
        public Model.CLReportHeaders Data
        {
            get { return this.tableHeaders.Data; }
        }
        public CLTablePickerWindow(string reportTitle)
        {
            InitializeComponent();
            tableHeaders.ReportTitle = reportTitle;
        }
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The choice rests on the button's caption text. Any button whose caption is not
            // exactly "Ok" closes the dialog with a false result.
            if ((sender as System.Windows.Controls.Button).Content.ToString() == "Ok") {
                this.DialogResult = true;
            }
            else {
                this.DialogResult = false;
            }
            this.Close();
        }
    }
}
