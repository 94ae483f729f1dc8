using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Windows.Forms;

namespace Rendarex.SelneLor.Runtime
{
    /// <summary>
    /// An encapsulation of an action run while the
    /// editor takes the user interaction from a dialog.
    /// This version receives an input but does not retur anything.
    /// </summary>
    /// <typeparam name="Input">The input datatype.</typeparam>
    public class EditorUserInteractionVoidWrapper<Input>
    {
        public delegate void ActionTransaction(params Input[] trParameters);
        private ActionTransaction trAction;
        private System.Windows.Forms.Control Dialog;

        /// <summary>
        /// Constructor of the wrapper.
        /// </summary>
        /// <param name="dialog">The Control dialog to stop or start user interaction with editor.</param>
        /// <param name="action">A void-valued lambda to perform the operation.</param>
        public EditorUserInteractionVoidWrapper(System.Windows.Forms.Control dialog,ActionTransaction action)
        {
            trAction = action;
            Dialog = dialog;
        }

        /// <summary>
        /// Runs the action with its parameters.
        /// This method handles the user interaction
        /// between an active modal dialog.
        /// </summary>
        /// <param name="trParameters">A variable number of the Input parameter
        /// to the action transaction.</param>
        public void Run(params Input[] trParameters)
        {
            var DocMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            var doc = DocMgr.MdiActiveDocument;
            var ed = doc.Editor;

            // While the interaction is active the editor hides the modal dialog so the user can
            // pick in the drawing. End brings the dialog back.
            using (var ui =EditorExtension.StartUserInteraction(ed,Dialog))
            {
                // Any exception from the action is reported on the command line. Run never throws
                // because of the action, and End and Focus always run.
                try { trAction(trParameters); }
                catch (Exception e) { ed.WriteMessage("\n" + e.Message); }
                ui.End();
                // Gives keyboard focus back to the dialog after it reappears.
                Dialog.Focus();
            }
        }


    }
}
