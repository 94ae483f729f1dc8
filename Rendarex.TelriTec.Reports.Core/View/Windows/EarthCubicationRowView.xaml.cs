/*
 * Dialog that collects the inputs for an earth-cubication report, then builds and saves it on Ok.
 * The constructor stores ready-made entity lists and two lookups keyed by sample line group
 * ObjectId: material names and mass haul views. Loaded fills the lists and selects the first item
 * of each. Changing the sample line group refills the material and mass haul lists from the
 * lookups. On Ok, a CLReportBuilder receives a header delegate and a data delegate, then
 * CreateReport and Save run in that order.
 */
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using MahApps.Metro.Controls.Dialogs;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.View.Windows
{
    /// <summary>
    /// Interaction logic for EarthCubicationRowView.xaml
    /// </summary>
    public partial class EarthCubicationRowView : MahApps.Metro.Controls.MetroWindow
    {
        IEnumerable<EntityNameItem>                     Entities;
        IEnumerable<EntityNameItem>                     Alignments;
        IEnumerable<EntityNameItem>                     SampleLinesGroups;
        /// <summary>
        /// Keyed by the sample line group entity's Id. A group without an entry shows the
        /// placeholder "Ninguno" in the material list.
        /// </summary>
        Dictionary<ObjectId,string[]>                   MaterialList;
        Dictionary<ObjectId, EntityNameItem[]>          MassHaulViews;

        public EarthCubicationRowView(IEnumerable<EntityNameItem> entities, IOrderedEnumerable<EntityNameItem> alignments, IEnumerable<EntityNameItem> smpLineGrps,Dictionary<ObjectId,string[]> materialList, Dictionary<ObjectId, EntityNameItem[]> massHauls)
        {
            this.Alignments     = alignments;
            this.SampleLinesGroups = smpLineGrps;
            this.MaterialList   = materialList;
            this.MassHaulViews  = massHauls;
            this.Entities       = entities;
            InitializeComponent();
        }

        private async void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((sender as System.Windows.Controls.Button).Content.ToString() == "Ok") {
                CLReportBuilder<EarthCubicationRow> report = new CLReportBuilder<EarthCubicationRow>(typeof(EarthCubicationController));
                report.CreateHeaders = () =>
                {
                    return this.tableHeader.Data;
                };
                // Receives the array given to CreateReport. Positions must match the order built
                // below: the sample line group item, the alignment entity and the material string.
                // If the entity is not an Alignment, the "as" cast passes null.
                report.GetReportData = (data) =>
                {
                    object[] sources = data as object[];
                    
                    return CivilUtils.GetEarthCubicationRows(
                        sources[0] as EntityNameItem,
                        sources[1] as Alignment,
                        sources[2] as string);
                };
                String message, reportPath;
                // Alignment, material and sample line group must all be selected. If any one is
                // missing, the user gets a warning instead of a report.
                if (this.listOfAlignments.SelectedIndex != -1 &&
                    this.listOfMaterials.SelectedIndex != -1 &&
                    this.listOfLineGroups.SelectedIndex != -1) {

                    EntityNameItem smpLineGrp = this.listOfLineGroups.SelectedItem as EntityNameItem;
                    // When the group has no materials, the selected item is the "Ninguno"
                    // placeholder. It passes the check above and is sent as the material.
                    String material = this.listOfMaterials.SelectedItem as String;
                    report.CreateReport(new object[] {
                        smpLineGrp,
                        (this.listOfAlignments.SelectedItem as EntityNameItem).Entity ,
                        material});
                    // Save reports success and fills in a message and the report path.
                    // ShowReportResult presents all three to the user.
                    await ReportUtils.ShowReportResult(this, report.Save(out message, out reportPath), message, reportPath);
                }
                else {
                    await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_REPORT, Assets.Strings.WAR_NO_CORRIDOR_SEL);
                }
            }
            else {
                this.DialogResult = false;
            }
            // Runs on every path, including after the missing-selection warning, so the dialog
            // always closes. DialogResult is set only on the cancel path.
            this.Close();
        }
        private void MetroWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Fixed report title handed to the header control. It is the title the user sees when
            // editing headers.
            this.tableHeader.ReportTitle = "CUBICACIÓN DE TIERRAS";
            // Fill list of Corridors Entries.
            foreach (EntityNameItem  value in this.Entities) {
                this.listOfCorridors.Items.Add(value);
            }
            // Fill list of Alignment Entries.
            foreach (EntityNameItem value in this.Alignments) {
                this.listOfAlignments.Items.Add(value);
            }
            // Fill list of SampleLineGroups.
            foreach (EntityNameItem value in this.SampleLinesGroups) {
                this.listOfLineGroups.Items.Add(value);
            }
            // Setting SelectedIndex in code raises SelectionChanged as a user click would.
            // Selecting the first line group therefore fills the material and mass haul lists.
            if (this.listOfCorridors.Items.Count > 0)
                this.listOfCorridors.SelectedIndex = 0;
            if (this.listOfAlignments.Items.Count > 0)
                this.listOfAlignments.SelectedIndex = 0;
            if (this.listOfLineGroups.Items.Count > 0)
                this.listOfLineGroups.SelectedIndex = 0;

        }

        private void listOfLineGroups_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Both dependent lists are cleared first, so entries from the previously selected
            // group never remain.
            this.listOfMaterials.Items.Clear();
            this.listOfMassHaul.Items.Clear();
            
            if (this.listOfLineGroups.SelectedIndex != -1) {
                EntityNameItem sentItem = (this.listOfLineGroups.SelectedItem as EntityNameItem);
                // The lookup uses the selected item's entity Id, the same key type the
                // constructor's dictionaries use.
                if (this.MaterialList.ContainsKey(sentItem.Entity.Id)) {
                    this.MaterialList[sentItem.Entity.Id].ToList().ForEach(x => this.listOfMaterials.Items.Add(x));
                }
                else {
                    this.listOfMaterials.Items.Add("Ninguno");
                }
                if (this.MassHaulViews.ContainsKey(sentItem.Entity.Id)) {
                    this.MassHaulViews[sentItem.Entity.Id].ToList().ForEach(x => this.listOfMassHaul.Items.Add(x));
                }
                else {
                    this.listOfMassHaul.Items.Add("Ninguno");
                }
            }
            else {
                this.listOfMaterials.Items.Add("Ninguno");
                this.listOfMassHaul.Items.Add("Ninguno");
            }
            // Index 0 exists whenever the placeholder was added or the looked-up array had at
            // least one element.
            this.listOfMaterials.SelectedIndex  = 0;
            this.listOfMassHaul.SelectedIndex   = 0;
        }
    }
}
