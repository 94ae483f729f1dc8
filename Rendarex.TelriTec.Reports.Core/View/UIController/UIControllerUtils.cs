/*
 * Extension methods that keep a TextBox numeric. A paste is cancelled when the pasted string does
 * not parse as a double. A typed character is rejected by marking the composition event handled.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rendarex.TelriTec.Reports.Core.View.UIController
{
    /// <summary>
    /// Métodos utilitarios para controles.
    /// </summary>
    public static class UIControllerUtils
    {
        public static void ValidateOnPasteAsNumber(this TextBox sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = (string)e.DataObject.GetData(typeof(string));
                // The whole pasted string has to parse; otherwise the paste is cancelled.
                if (double.TryParse(text, out double x) == false)
                {
                    e.CancelCommand();
                }
            }
        }

        public static void ValidateInputAsNumber(this TextCompositionEventArgs e, bool allowNegatives = false)
        {
            // Counts the dots and minus signs already in the box so that the keystroke can be
            // checked against them.
            var decimalCount = (e.Source as TextBox).Text.Count(x => x == '.');
            var minusCount = (e.Source as TextBox).Text.Count(x => x == '-');
            var isNumber = double.TryParse(e.Text, out _);

            // Only digits, '.' and '-' pass this test; any other text reaches the final line and
            // is rejected.
            if ("0123456789.-".Contains(e.Text))
            {
                // With negatives allowed, only one '-' is accepted, wherever it is typed.
                if (allowNegatives & minusCount > 0 & e.Text == "-")
                {
                    e.Handled = true;
                    return;
                }
                if (allowNegatives == false & e.Text == "-")
                {
                    e.Handled = true;
                    return;
                }
                // A second decimal point is blocked.
                if (decimalCount > 0 & e.Text == ".")
                {
                    e.Handled = true;
                    return;
                }
                return;
            }

            e.Handled = true;
        }
    }
}
