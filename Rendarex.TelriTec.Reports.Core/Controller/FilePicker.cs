using Microsoft.Win32;
using Rendarex.TelriTec.Reports.Core.Assets;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    /// <summary>
    /// Wraps an OpenFileDialog that allows one file, limited to the extensions given at
    /// construction.
    /// </summary>
    public class FilePicker
    {
        public string[] ExtensionFilter;
        public string InitialDirectory;

        public FilePicker(params string[] allowedExtensions)
        {
            ExtensionFilter = allowedExtensions;
        }

        /// <summary>
        /// Launches an OpenFileDialog to pick one file.
        /// </summary>
        /// <param name="catName">Name of the category of files.</param>
        /// <param name="fileDialogTitle">Window Title.</param>
        /// <param name="selPath">Path of the selected file.</param>
        /// <returns>True if user clicked Ok, false any other option.</returns>
        public bool PickPath(string catName, string fileDialogTitle, out string selPath)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            // An out parameter must be set on every path. An empty string means nothing was
            // picked.
            selPath = string.Empty;
            ofd.Filter = ReportUtils.FormatFileFilter(ExtensionFilter, catName);
            ofd.Title = fileDialogTitle;
            ofd.Multiselect = false;

            bool clickedOk = ofd.ShowDialog().Value;

            // Cancelling or closing the dialog returns false and leaves selPath empty.
            if (clickedOk)
            {
                selPath = ofd.FileName;
            }
            return clickedOk;
        }
    }
}
