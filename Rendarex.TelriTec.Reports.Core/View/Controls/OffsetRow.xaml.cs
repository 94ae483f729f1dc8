/*
 * Edits one offset entry of a list as a row with a left and a right numeric box, where one side is
 * active at a time. A static ListView holds the entries, and each row reaches its entry through
 * ListIndex. Until both are set, changes only update the row's own controls. Switching sides
 * stores the orientation in the entry and swaps which enable button shows. A parsed number in a
 * box becomes the entry's left or right distance.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Rendarex.TelriTec.Reports.Core.View.UIController;
using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.View.Controls
{
    /// <summary>
    /// Interaction logic for OffsetRow.xaml
    /// </summary>
    public partial class OffsetRow : UserControl
    {
        /// <summary>
        /// Shared by every OffsetRow instance. It must be assigned, and hold VFEntry items, before
        /// any row can write to its entry.
        /// </summary>
        public static ListView List;
        /// <summary>
        /// Defaults to null, so no side is chosen until a button click or a binding sets it.
        /// </summary>
        public static DependencyProperty IsLeftOffsetProperty = DependencyProperty.Register("IsLeftOffset",
            typeof(bool?), typeof(OffsetRow),
            new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsRender, IsLeftOffset_Changed));

        public static DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(OffsetRow),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(Text_Changed)));

        /// <summary>
        /// -1 means the row is not tied to an entry; any other value is the position of its VFEntry
        /// in List.Items.
        /// </summary>
        public static DependencyProperty ListIndexProperty = DependencyProperty.Register("ListIndex",
            typeof(int), typeof(OffsetRow),
            new FrameworkPropertyMetadata((int)-1,
            FrameworkPropertyMetadataOptions.AffectsRender, Index_Changed));

        public int ListIndex
        {
            get => (int)GetValue(ListIndexProperty);
            set => SetValue(ListIndexProperty, value);
        }

        public bool? IsLeftOffset
        {
            get => (bool?)GetValue(IsLeftOffsetProperty);
            set => SetValue(IsLeftOffsetProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Sets the box text directly rather than through the Text property. The box's TextChanged
        /// handler still runs and may write the entry.
        /// </summary>
        public string LeftOffset
        {
            get => tbox_lft.Text;
            set => tbox_lft.Text = value;
        }

        public string RightOffset
        {
            get => tbox_rgt.Text;
            set => tbox_rgt.Text = value;
        }

        private static void Text_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OffsetRow row = sender as OffsetRow;
            string value = e.NewValue.ToString();
            // Only the active side's box receives the text; its TextChanged then stores the
            // distance in the entry. While no side is set, the right side is the active one.
            if (row.IsLeftOffset == true)
            {
                row.tbox_lft.Text = value;
            }
            else
            {
                row.tbox_rgt.Text = value;
            }
        }

        private static void Index_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public OffsetRow()
        {
            InitializeComponent();
        }

        private static void IsLeftOffset_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OffsetRow row = sender as OffsetRow;
            // The side is stored in the entry only when the row has an index and the shared list
            // exists.
            if (row.ListIndex != -1)
            {
                if (List != null)
                {
                    (List.Items[row.ListIndex] as VFEntry).LeftOrientation = (bool)e.NewValue;
                }
            }

            // The active side's enable button is hidden, so only the other side's button can be
            // clicked. For example, true hides the left button and shows the right one.
            if ((bool)e.NewValue)
            {
                row.btn_enable_lft.Visibility = Visibility.Hidden;
                row.btn_enable_rgt.Visibility = Visibility.Visible;
            }
            else
            {
                row.btn_enable_rgt.Visibility = Visibility.Hidden;
                row.btn_enable_lft.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Pasted and typed input both go through the numeric checks in UIControllerUtils.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            UIControllerUtils.ValidateOnPasteAsNumber(sender as TextBox, e);
        }

        private void OnInput_Changed(object sender, TextCompositionEventArgs e)
        {
            UIControllerUtils.ValidateInputAsNumber(e, false);
        }

        /// <summary>
        /// Each button makes its own side the active one, which runs IsLeftOffset_Changed and swaps
        /// the buttons.
        /// </summary>
        private void btn_enable_lft_Click(object sender, RoutedEventArgs e)
        {
            IsLeftOffset = true;
        }

        private void btn_enable_rgt_Click(object sender, RoutedEventArgs e)
        {
            IsLeftOffset = false;
        }

        /// <summary>
        /// Text that does not parse as a double, such as an empty box, leaves the entry unchanged.
        /// The distance written follows IsLeftOffset, not which box raised the event, so a null
        /// side writes DistanceRight.
        /// </summary>
        private void tbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;
            if (ListIndex != -1)
            {
                if (List != null)
                {
                    if (double.TryParse((sender as TextBox).Text, out value))
                    {
                        if (IsLeftOffset == true)
                        {
                            (List.Items[ListIndex] as VFEntry).DistanceLeft = value;
                        }
                        else
                        {
                            (List.Items[ListIndex] as VFEntry).DistanceRight = value;
                        }
                    }
                }
            }
        }
    }
}
