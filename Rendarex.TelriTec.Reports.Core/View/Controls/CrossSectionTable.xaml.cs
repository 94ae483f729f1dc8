/*
 * Shows the entries of a single profile in a ListView, with a progress overlay. Fill clears the
 * list and records how many entries are expected, then a worker task queues each entry onto the
 * dispatcher at Background priority. Each queued Add numbers the entry and calls ReportProgress,
 * which updates the percentage text and hides the overlay once all have arrived. Pop removes the
 * last row, CivilReport turns the rows into station, offset and elevation records, and the input
 * handlers pass validation to UIControllerUtils.
 */
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.View.UIController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Rendarex.TelriTec.Reports.Core.View.Controls
{
    /// <summary>
    /// Contiene una tabla con las entradas de un perfil único.
    /// </summary>
    public partial class CrossSectionTable : UserControl
    {

        public bool ProgressVisibility
        {
            get
            {
                return progress_area.Visibility == Visibility.Visible;
            }
            set
            {
                if (value)
                {
                    progress_area.Visibility = Visibility.Visible;
                    return;
                }
                // Hidden rather than Collapsed, so the overlay keeps its layout space.
                progress_area.Visibility = Visibility.Hidden;
            }
        }

        public ListView List { get => table; }

        public VFEntry Last
        {
            get
            {
                // Gives the last row's Parent when it has one, otherwise the row itself, and null
                // on an empty list.
                if (table.Items.Count > 0)
                {
                    var item = table.Items[table.Items.Count - 1] as VFEntry;
                    return item.Parent == null ? item : item.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// Holds the value returned by the latest successful Pop.
        /// </summary>
        public VFEntry Popped;

        public CrossSectionTable()
        {
            InitializeComponent();
        }

        public void Add(VFEntry entry)
        {
            // The count before adding becomes the index, so rows are numbered 0, 1, 2 in arrival
            // order.
            entry.Index = List.Items.Count;
            List.Items.Add(entry);
            
            ReportProgress();
        }

        /// <summary>
        /// entry_count is the total Fill expects, and entry_progress counts the Adds since Fill
        /// started.
        /// </summary>
        private int entry_count;
        private int entry_progress;

        /// <summary>
        /// Reporta pogreso estandar.
        /// </summary>
        private void ReportProgress()
        {
            if (entry_count > 0)
            {
                entry_progress++;
                // For example, 3 of 8 gives 0.375, then 37.50, shown as "Cargando 37.50%
                // (3/8)...".
                var percent = (double)entry_progress / (double)entry_count;
                percent *= 100;

                tag_progress.Text = string.Format("Cargando {2:N2}% ({0}/{1})...", entry_progress, entry_count, percent);
                if (entry_progress >= entry_count)
                {
                    ProgressVisibility = false;
                    // Zeroing the count stops later Add calls outside Fill from touching the
                    // progress text.
                    entry_count = 0;
                }
            }
        }

        /// <summary>
        /// Llena la lista con las entradas del perfil actual en el dibujo.
        /// </summary>
        public async Task Fill(IEnumerable<VFEntry> entries)
        {
            ProgressVisibility = true;

            List.Items.Clear();
            entry_count = entries.Count();
            entry_progress = 0;

            // With no entries no Add ever runs to hide the overlay, so it is hidden here.
            ProgressVisibility = entry_count > 0;

            // The awaited task only queues the adds with BeginInvoke, so Fill can finish before
            // the rows appear.
            await Task.Factory.StartNew(() =>
            {
                // Without a WPF Application object, the control's own Dispatcher receives the
                // adds.
                if (Application.Current == null)
                {
                    foreach (var entry in entries)
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Add(entry);
                        }), DispatcherPriority.Background);
                    }
                    return;
                }

                foreach (var entry in entries)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Add(entry);
                    }), DispatcherPriority.Background);
                }
            });

        }

        public VFEntry Pop()
        {
            if (List.Items.Count > 0)
            {
                // Last is read before the removal and may be the removed row's Parent, so Popped
                // is not the removed item when the row has a parent.
                Popped = Last;
                List.Items.RemoveAt(List.Items.Count - 1);
                return Popped;
            }

            return null;
        }

        public CivilCurvaMasa[] CivilReport()
        {

            var lst = new List<CivilCurvaMasa>();

            foreach (VFEntry item in List.Items)
            {
                // A child row takes its parent's station, and its own Desnivel is added to the
                // parent's elevation.
                var x = (item.Parent == null) ? item.Station : item.Parent.Station;
                // Left-oriented rows get a negative offset, so Distance 5 on the left becomes -5.
                var y = (item.LeftOrientation) ? item.Distance * -1 : item.Distance;
                // For example, a base elevation of 100 with Desnivel -0.5 gives 99.5.
                var z = (item.Parent == null) ? item.Elevation + item.Desnivel : item.Parent.Elevation + item.Desnivel;

                lst.Add(new CivilCurvaMasa()
                {
                    Station = x,
                    Offset = y,
                    Elevation = z
                });
            }

            return lst.ToArray();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            OffsetRow.List = table;
            StationRow.List = table;

            h_desnivel.Text = Strings.H_DESNIVEL;
            h_distance.Text = Strings.H_DIST;
            h_distance_lft.Text = Strings.H_IZQ;
            h_distance_rgt.Text = Strings.H_DER;
            h_elevation.Text = Strings.H_ELEVATION;
            h_station.Text = Strings.H_STATION;

            ProgressVisibility = false;
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            (sender as TextBox).ValidateOnPasteAsNumber(e);
        }

        private void OnInput_Changed(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.ValidateInputAsNumber();
        }

        private void OnInputNeg_Changed(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.ValidateInputAsNumber(true);
        }
    }
}
