/*
 * Lets the user pick a profile from a supplied list and produces a slope-elements report for it.
 * Loaded sets the header title and fills the list, selecting the first item. The Ok button builds
 * a CLReportBuilder whose header comes from the header control and whose rows come from
 * CivilUtils.GetSlopeElementRows on the chosen Profile, then saves the report and shows the
 * result. The window closes after either button.
 */
using Autodesk.Civil.DatabaseServices;
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.View.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Rendarex.TelriTec.Reports.Core.View.Windows
{
    /// <summary>
    /// Lógica de interacción para SlopeElementRowView.xaml
    /// </summary>
    public partial class SlopeElementRowView : MahApps.Metro.Controls.MetroWindow
    {

        /// <summary>
        /// Set in the constructor and read only in the Loaded handler.
        /// </summary>
        IEnumerable<EntityNameItem> Entities;

        public SlopeElementRowView(IEnumerable<EntityNameItem> entities)
        {
            Entities = entities;
            InitializeComponent();
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            string message, reportPath;

            // Buttons are told apart by their Content text, and any button other than "Ok" counts
            // as a cancel.
            if ((sender as Button).Content.ToString() == "Ok")
            {

                // RESPUESTA POSITIVA

                var builder = new CLReportBuilder<SlopeElementRow>(typeof(SlopeElementsController));
                // The delegate reads tableHeader.Data when the builder calls it, so the report
                // gets the header values current at that moment.
                builder.CreateHeaders = () => { return tableHeader.Data; };
                builder.GetReportData = (object data) =>
                {
                    // The argument is the selected entity, and the as cast gives null when that
                    // entity is not a Profile.
                    return CivilUtils.GetSlopeElementRows(data as Profile);
                };

                if (listOfProfiles.SelectedIndex != -1)
                {
                    builder.CreateReport((listOfProfiles.SelectedItem as EntityNameItem).Entity);
                    // Save returns its result and fills the message and path, and all three go to
                    // ShowReportResult.
                    await ReportUtils.ShowReportResult(this, builder.Save(out message, out reportPath), message, reportPath);
                }
                else
                {
                    // With nothing selected, a warning is shown and the window still closes below.
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Strings.TITLE_REPORT, Strings.WAR_NO_PROFILE_SEL);
                }

            }
            else
            {
                // RESPUESTA NEGATIVA
                DialogResult = false;
            }
            // Runs after the awaited dialogs in both branches, and the Ok path leaves DialogResult
            // unset.
            Close();
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Goes through the ReportTitle dependency property, whose callback writes it into the
            // header text box.
            tableHeader.ReportTitle = "ELEMENTOS DE LA RASANTE";
            foreach (var item in Entities)
            {
                listOfProfiles.Items.Add(item);
            }
            if (listOfProfiles.Items.Count > 0)
            {
                listOfProfiles.SelectedIndex = 0;
            }
        }
    }
}
