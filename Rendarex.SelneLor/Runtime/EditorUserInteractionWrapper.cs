using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;

namespace Rendarex.SelneLor.Runtime
{
    /// <summary>
    /// An encapsulation of an action run while the
    /// editor takes the user interaction from a dialog.
    /// This version receives an input and returns an output.
    /// </summary>
    /// <typeparam name="Input">The input datatype.</typeparam>
    /// <typeparam name="Output">The return datatype.</typeparam>
    public class EditorUserInteractionWrapper<Input,Output>
    {
        public delegate Output ActionTransaction(params Input[] trParameters);
        private ActionTransaction trAction;
        private System.Windows.Forms.Control Dialog;

        /// <summary>
        /// Constructor of the wrapper.
        /// </summary>
        /// <param name="dialog">The Control dialog to stop or start user interaction with editor.</param>
        /// <param name="action">A lambda that performs the operation and returns its result.</param>
        public EditorUserInteractionWrapper(System.Windows.Forms.Control dialog, ActionTransaction action)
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
        /// <returns>Returns the result of the action.</returns>
        public Output Run(params Input[] trParameters)
        {
            var DocMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            var doc = DocMgr.MdiActiveDocument;
            var ed = doc.Editor;
            // Stays at default(Output), null for reference types, unless the action returns.
            Output result = default(Output);
            using (var ui = EditorExtension.StartUserInteraction(ed, Dialog))
            {
                // There is no catch here. If the action throws, End and Focus are skipped, the
                // using block still disposes the interaction, and the exception reaches the
                // caller.
                result = trAction(trParameters);
                ui.End();
                // Gives keyboard focus back to the dialog after it reappears.
                Dialog.Focus();
            }
            return result;
        }


    }
}
