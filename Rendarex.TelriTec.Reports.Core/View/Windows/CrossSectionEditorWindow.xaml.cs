/*
 * Editor window around a CrossSectionTable control. It loads entries from an Excel-extension or VF
 * file, appends stations or distances, removes rows through the table's Pop, and writes the
 * table's civil report as a text file. Every button handler first checks table.ProgressVisibility;
 * while it is set, the handler only shows a wait message. Errors from opening or saving are caught
 * and shown in a dialog, so they do not escape the async void handlers.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Controller;
using System.Linq;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using Rendarex.TelriTec.Reports.Core.Model;
using System.Windows;

namespace Rendarex.TelriTec.Reports.Core.View.Windows
{
    /// <summary>
    /// Lógica de interacción para CrossSectionEditorWindow.xaml
    /// </summary>
    public partial class CrossSectionEditorWindow : MahApps.Metro.Controls.MetroWindow
    {
        public CrossSectionEditorWindow()
        {
            InitializeComponent();
        }
        // EVENT HANDLERS
        private void MetroWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Title and tooltips are set on Loaded from the Strings resources rather than fixed in
            // the markup.
            this.Title = Assets.Strings.TITLE_CROSS;

            this.btn_add_distance.ToolTip   = Assets.Strings.TIP_ADD_DIST;
            this.btn_add_station.ToolTip    = Assets.Strings.TIP_ADD_STATION;
            this.btn_open.ToolTip           = Assets.Strings.TIP_OPEN_FILE;
            this.btn_remove.ToolTip         = Assets.Strings.TIP_REMOVE;
            this.btn_save.ToolTip           = Assets.Strings.TIP_SAVE_FILE;
        }
        private async void btn_open_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An empty msg means the open succeeded or was cancelled. Any exception text is shown
            // once after the try block.
            String msg = string.Empty;
            if(this.table.ProgressVisibility) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_WAIT);
                return;
            }
            try {
                String[] exts       = new string[] { Constants.EXT_EXCEL, Constants.EXT_VF };
                FilePicker fp       = new FilePicker(exts);
                String filepath;
                if (fp.PickPath(Assets.Strings.CAT_CROSS_SECTION, Assets.Strings.TITLE_CROSS, out filepath)) {
                    System.IO.FileInfo fil = new System.IO.FileInfo(filepath);
                    List<VFEntry> vfEntries = null;
                    IVFParsable parser = null;
                    // The extension keeps its leading dot and is upper-cased before the Contains
                    // test. A match needs the constant's text to appear in that upper-cased form.
                    // The VF test runs first, so an extension that matches both constants goes to
                    // VFParser.
                    if (fil.Extension.ToUpper().Contains(Constants.EXT_VF)) {
                        parser = new VFParser(filepath);

                    }
                    else if (fil.Extension.ToUpper().Contains(Constants.EXT_EXCEL)) {
                        parser = new CSVVFParser(filepath);
                    }
                    // Any other extension leaves parser null, so the table is left as it was and
                    // no message appears.
                    if (parser != null) {
                        parser.Parse();
                        vfEntries = parser.Content;
                        await this.table.Fill(vfEntries);
                    }
                }
            }
            catch (Exception ex) {
                msg = ex.Message;
            }
            if (msg.Length > 0) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, msg);
            }
        }
        private async void btn_save_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.table.ProgressVisibility) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_WAIT);
                return;
            }
            String msg = string.Empty;
            try {
                String[] exts = new string[] { Constants.EXT_TXT };
                // FileSaver calls this callback with the chosen file name and the arguments given
                // to Save. Element 0 is this.table, cast back to CrossSectionTable. Each entry of
                // its CivilReport becomes one text line through ToString.
                FileSaver fs = new FileSaver((filename, savingParameters) =>
                {
                    var rows = ((savingParameters[0] as Controls.CrossSectionTable).CivilReport().Select(x => x.ToString())).ToArray();
                    System.IO.File.WriteAllLines(filename, rows);
                },exts);
                fs.Save(Assets.Strings.CAT_CROSS_SECTION, Assets.Strings.TITLE_CROSS, this.table);
                // The confirmation appears only when SavedFileName holds a non-empty name.
                if (fs.SavedFileName != null && fs.SavedFileName.Length > 0) {
                    await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_FILE_SAVE);
                }
            }
            catch (Exception ex) {
                msg = ex.Message;
            }
            if (msg.Length > 0) {
                // The exception text fills the ERR_SAV_FILE format string.
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, String.Format(Assets.Strings.ERR_SAV_FILE,msg));
            }
        }
        private async void btn_add_station_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.table.ProgressVisibility) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_WAIT);
                return;
            }
            // A new station takes the orientation of the current last row. With an empty table,
            // LeftOrientation defaults to false.
            bool newleft = false;

            if (this.table.Last != null) {
                newleft = this.table.Last.LeftOrientation;
            }
            // The station is created with zero for each numeric argument. The user edits the
            // values afterwards in the table.
            this.table.Add(ReportUtils.CreateStation(0, 0, 0, newleft, 0));
        }
        private async void btn_add_distance_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.table.ProgressVisibility) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_WAIT);
                return;
            }
            // A distance is built from the last row and keeps its orientation, so at least one row
            // must exist. With an empty list, the user is told to add a station first.
            if (this.table.List.Items.Count > 0) {
                this.table.Add(ReportUtils.AddDistance(this.table.Last, 0, this.table.Last.LeftOrientation, 0));
            }
            else {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.WAR_FIRST_ADD_ST);
            }
        }
        private async void btn_remove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.table.ProgressVisibility) {
                await DialogManager.ShowMessageAsync(this, Assets.Strings.TITLE_CROSS, Assets.Strings.MSG_WAIT);
                return;
            }
            this.table.Pop();
        }
    }
}
