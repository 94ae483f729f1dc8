/*
 * Lists alignment entries and, on Ok, builds a RectaCurvaRow report with CLReportBuilder and
 * RectasCurvasController, taking headers from the tableHeader control and rows from
 * CivilUtils.GetRectaCurvaRows for the chosen alignment. The constructor only stores the entries,
 * and the Loaded handler fills the list from them. The click handler tells the buttons apart by
 * caption, so any caption other than "Ok" sets DialogResult to false.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.Generic;
using System.Windows.Controls;
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.View.Windows
{
    /// <summary>
    /// Lógica de interacción para RectaCurvaRowView.xaml
    /// </summary>
    public partial class RectaCurvaRowView : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Enumerated only once, in the Loaded handler, to fill the alignment list.
        /// </summary>
        IEnumerable<EntityNameItem> Entities;

        public RectaCurvaRowView(IEnumerable<EntityNameItem> entities)
        {
            Entities    = entities;
            InitializeComponent();
        }

        private async void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((sender as System.Windows.Controls.Button).Content.ToString() == "Ok") {
                CLReportBuilder<RectaCurvaRow> report = new CLReportBuilder<RectaCurvaRow>(typeof(RectasCurvasController));
                // The header lambda reads the control's Data when the builder calls it, so the
                // headers hold whatever is typed at that time.
                report.CreateHeaders = () =>
                {
                    return this.tableHeader.Data;
                };
                // Receives the Entity passed to CreateReport. With "as", anything that is not an
                // Alignment arrives as null.
                report.GetReportData = (data) =>
                {
                    return CivilUtils.GetRectaCurvaRows(data as Alignment);
                };
                string message, reportPath;

                // With an empty list the index stays at -1 and only the warning is shown.
                if (this.listOfAlignments.SelectedIndex != -1) {
                    report.CreateReport((this.listOfAlignments.SelectedItem as EntityNameItem).Entity);

                    // Save fills message and reportPath, and ShowReportResult receives them
                    // together with Save's return value.
                    await ReportUtils.ShowReportResult(this, report.Save(out message, out reportPath), message, reportPath);
                }
                else {
                    await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_REPORT, Assets.Strings.WAR_NO_ALIGMENT_SEL);
                }
            }
            else {
                this.DialogResult = false;
            }
            // This runs after either branch, so the window also closes after the warning or the
            // report result.
            this.Close();
        }

        private void MetroWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (EntityNameItem value in this.Entities) {
                this.listOfAlignments.Items.Add(value);
            }
            // Selecting the first alignment lets Ok work without an explicit choice.
            if (this.listOfAlignments.Items.Count > 0) {
                this.listOfAlignments.SelectedIndex = 0;
            }
        }
    }
}
