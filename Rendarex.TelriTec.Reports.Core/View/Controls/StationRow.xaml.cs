/*
 * Shows a station value as a formatted button that turns into a text box for editing. Setting Text
 * parses the string and pushes it into both the box and the button. Clicking the button collapses
 * it and focuses the box. Pressing Enter or leaving the box shows the button again, reformatted
 * from the box's text. Each valid edit is also written back to the VFEntry at ListIndexSt in the
 * static List, which all rows share.
 */
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.View.UIController;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Rendarex.TelriTec.Reports.Core.View.Controls
{
    public partial class StationRow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Assigned from outside and shared by every StationRow; while it is null, edits are not
        /// written back.
        /// </summary>
        public static ListView List;
        public static DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(StationRow),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(Text_Changed)));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The default of -1 means the row is not linked to a list item, so
        /// tbox_station_TextChanged writes nothing back.
        /// </summary>
        public static DependencyProperty ListIndexStProperty = DependencyProperty.Register(
            "ListIndexSt", typeof(int), typeof(StationRow),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(Index_Changed)));

        public int ListIndexSt
        {
            get { return (int)GetValue(ListIndexStProperty); }
            set { SetValue(ListIndexStProperty, value); }
        }

        static void Index_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e) { }
        static void Text_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StationRow sr = sender as StationRow;
            double newStation;
            string newText = e.NewValue.ToString();

            // For "12.5", the box gets "12.5" and the button shows FormatStation(12.5). For "abc",
            // the box keeps its old text and the button shows FormatStation(0).
            if (double.TryParse(newText, out newStation))
            {
                sr.tbox_station.Text = newText;
            }
            else
            {
                newStation = 0;
            }

            sr.btn_station.Content = ReportUtils.FormatStation(newStation);
        }

        public StationRow()
        {
            InitializeComponent();
            
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            UIControllerUtils.ValidateOnPasteAsNumber((sender as TextBox), e);
            // The pasting event fires before the paste is applied, so the box's text here is still
            // its earlier content.
            btn_station.Content = Rendarex.TelriTec.Reports.Core.Controller.ReportUtils.FormatStation((sender as TextBox).Text);
        }

        private void OnInput_Changed(object sender, TextCompositionEventArgs e)
        {
            UIControllerUtils.ValidateInputAsNumber(e, false);
            btn_station.Content = Rendarex.TelriTec.Reports.Core.Controller.ReportUtils.FormatStation((sender as TextBox).Text);
        }

        private void IntroKey_Pressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_station.Visibility = Visibility.Visible;
                double newStation;
                // If the text does not parse, the button becomes visible again but keeps its
                // previous label.
                if (double.TryParse(tbox_station.Text, out newStation))
                {
                    btn_station.Content = Controller.ReportUtils.FormatStation(newStation);
                }
                   
            }
        }

        private void lost_focus(object sender, RoutedEventArgs e)
        {
            btn_station.Visibility = Visibility.Visible;

            //tryparse
            double newStation;
            if (double.TryParse(tbox_station.Text, out newStation))
            {
                btn_station.Content = Controller.ReportUtils.FormatStation(newStation);
            }
        }

        private void btn_enable_input_Click(object sender, RoutedEventArgs e)
        {
            btn_station.Visibility = Visibility.Collapsed;
            // Sets logical focus inside the station_content focus scope so that typing goes into
            // the box once the button is collapsed.
            System.Windows.Input.FocusManager.SetFocusedElement(station_content, this.tbox_station);
        }

        private void tbox_station_TextChanged(object sender, TextChangedEventArgs e)
        {
            double n;
            // A write-back needs all three: a linked index, an assigned list and text that parses.
            // The item at that index is cast to VFEntry.
            if(this.ListIndexSt != -1 && List != null && double.TryParse((sender as TextBox).Text, out n))
            {
                ((List.Items[ListIndexSt]) as VFEntry).Station = n;
            }
           
        }
    }
}
