// Compile-time stand-in of MahApps.Metro: the window base class and the message dialog members that
// the 001 windows use. WPF does not run here, so these only have to build.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative = 0,
        AffirmativeAndNegative = 1
    }

    public enum MessageDialogResult
    {
        Canceled = -1,
        Negative = 0,
        Affirmative = 1
    }

    public static class DialogManager
    {
        /// <summary>Shows the message in a plain message box and answers as its buttons do.</summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
                                                                 MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            var answer = MessageBox.Show(window, message, title, buttons);
            return Task.FromResult(answer == MessageBoxResult.Cancel ? MessageDialogResult.Negative : MessageDialogResult.Affirmative);
        }
    }
}
