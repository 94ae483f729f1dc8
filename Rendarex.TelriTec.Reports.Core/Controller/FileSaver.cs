/*
 * Shows a save dialog and, once the user confirms a non-empty file name, passes that name and any
 * extra parameters to the SaveHandler given to the constructor, which writes the file. The path is
 * stored only after the handler returns, so SavedFileName keeps its earlier value, null at first,
 * when the user cancels or the handler throws.
 */
using Microsoft.Win32;
using Rendarex.TelriTec.Reports.Core.Assets;
using System;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    public class FileSaver
    {
        /// <summary>
        /// This delegate takes the SaveAction method to execute to the file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="savingParameters"></param>
        public delegate void SaveHandler(string filename, params object[] savingParameters);

        private string savedFilePath;

        public string[] ExtensionFilter;

        public string SavedFileName
        {
            get { return savedFilePath; }
        }

        private SaveHandler SaveAction;

        public FileSaver(SaveHandler action, params string[] allowedExtensions)
        {
            string filter = string.Empty;

            foreach (string ext in allowedExtensions)
            {
                filter += ext + ", ";
            }

            // With no extensions the string is empty and Substring receives a length of -2, so the
            // constructor throws ArgumentOutOfRangeException.
            filter = filter.Substring(0, filter.Length - 2);
            ExtensionFilter = allowedExtensions;
            SaveAction = action;
        }

        public void Save(string catName, string saveTitle, params object[] savingParameters)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();

                sfd.Filter = ReportUtils.FormatFileFilter(ExtensionFilter, catName);
                sfd.Title = saveTitle;
                // ShowDialog returns a nullable bool here, and Value reads it directly.
                if (sfd.ShowDialog().Value && sfd.FileName != string.Empty)
                {
                    SaveAction.Invoke(sfd.FileName, savingParameters);

                    savedFilePath = sfd.FileName;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
