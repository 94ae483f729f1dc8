/*
 * Registers the AutoCAD commands for the grid, the construction table, the alignment table dialog
 * and the cross-section editor window. The civil alignment command first makes sure the Spanish
 * resource cultures are set, then shows the alignment dialog as a modal AutoCAD dialog.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Rendarex.TelriTec.Reports.Core.View.Windows;
using Rendarex.SelneLor.Civil.Model;
using Rendarex.SelneLor.Civil.Runtime;
using Rendarex.SelneLor.Civil.View;

namespace Rendarex.SelneLor.Civil
{
    public class Commands
    {
        [CommandMethod(CMD_Constants.CMD_RETICULA)]
        public void CreateGrid() => Rendarex.SelneLor.Commands.CreateGridCMD();

        [CommandMethod(CMD_Constants.CMD_CCPOL_MEX)]
        public void ShowCC() => Rendarex.SelneLor.Commands.CreateShowCC(new Rendarex.SelneLor.Civil.Model.CCCivSelectionOptions());

        [CommandMethod(CMD_Constants.CMD_CC_CIV_POL_MEX)]
        public void ShowCC_Civil() => CreateShowCC_Civil();

        [CommandMethod("editor")]
        public void SummonVFEditor() => new CrossSectionEditorWindow().ShowDialog();

        /// <summary>
        /// Static, so only the first call of CreateShowCC_Civil builds it and sets the resource
        /// cultures.
        /// </summary>
        private static CCCIV_Langle CurrentLangle = null;

        public static void CreateShowCC_Civil()
        {
            try
            {
                // This must run before the dialog is shown, because the dialog's Load handler
                // reads its localized title from UI_CCAlignment_Dialog.
                if (CurrentLangle == null) CurrentLangle = new CCCIV_Langle();
                Application.ShowModalDialog(new CC_Aligment_Dialog());

            }
            catch (System.Exception err)
            {
                // Any exception from building or showing the dialog is printed on the active
                // document's command line instead of being passed on to AutoCAD.
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(err.Message);
            }
        }
    }
}
