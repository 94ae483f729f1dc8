// Part of the host stand-in: a modal dialog is shown for real (under X, or Xvfb) and worked from
// standard input, one line per action, as a user would click and type:
//   btn_name            clicks the button of that control name
//   field_name=value    sets a number box, a check box (true/false), a list (item text or index) or a text box
// The end of input closes the dialog. A message box that the plug-in shows is printed and acknowledged.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.EditorInput
{
    internal static class DialogScript
    {
        public static DialogResult Run(Form dialog)
        {
            var watcher = new Timer { Interval = 20 };
            watcher.Tick += (s, e) => AcknowledgeMessageBoxes(dialog);
            dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() => Step(dialog)));
            watcher.Start();
            try
            {
                return dialog.ShowDialog();
            }
            finally
            {
                watcher.Stop();
                watcher.Dispose();
            }
        }

        /// <summary>A button with a dialog result (Cancel, OK) ends the dialog once its click is handled.</summary>
        private static bool IsOpen(Form dialog) => !dialog.IsDisposed && dialog.Visible && dialog.DialogResult == DialogResult.None;

        private static void Step(Form dialog)
        {
            if (!IsOpen(dialog)) return;
            var line = HostConsole.Ask("[" + dialog.Text + "] ");
            if (line == null)
            {
                dialog.Close();
                return;
            }
            if (line.Length > 0)
            {
                try { Apply(dialog, line); }
                catch (Exception e) { HostConsole.Tell("Error: " + (e.InnerException ?? e).Message); }
            }
            if (IsOpen(dialog)) dialog.BeginInvoke(new Action(() => Step(dialog)));
        }

        private static void Apply(Form dialog, string line)
        {
            var eq = line.IndexOf('=');
            var name = (eq < 0 ? line : line.Substring(0, eq)).Trim();
            var control = dialog.Controls.Find(name, true).FirstOrDefault();
            if (control == null)
            {
                HostConsole.Tell("No hay un control llamado " + name + ".");
                return;
            }
            if (eq < 0)
            {
                var button = control as Button ?? throw new InvalidOperationException(name + " no es un botón; escriba " + name + "=valor");
                button.PerformClick();
                return;
            }
            var value = line.Substring(eq + 1).Trim();
            if (control is NumericUpDown number) number.Value = decimal.Parse(value, CultureInfo.InvariantCulture);
            else if (control is CheckBox check) check.Checked = bool.Parse(value);
            else if (control is ComboBox list)
            {
                var index = list.FindStringExact(value);
                int position;
                if (index < 0 && int.TryParse(value, out position)) index = position;
                list.SelectedIndex = index;
            }
            else control.Text = value;
        }

        /// <summary>Prints the text of any message box the plug-in opened, and closes it as its OK button would.</summary>
        private static void AcknowledgeMessageBoxes(Form dialog)
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.GetType().FullName.Contains("MessageBox")).ToList())
            {
                var text = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box) as string)
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? box.Text;
                HostConsole.Tell("[Mensaje] " + text);
                box.DialogResult = DialogResult.OK;
            }
        }
    }
}
