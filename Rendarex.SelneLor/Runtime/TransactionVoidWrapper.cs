using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;

namespace Rendarex.SelneLor.Runtime
{
    /// <summary>
    /// An encapsulation of database action in 
    /// transaction who will save the changes or rollback them.
    /// This version receives an input but does not retur anything.
    /// </summary>
    /// <typeparam name="Input">The input datatype.</typeparam>
    public class TransactionVoidWrapper<Input>
    {
        public delegate void ActionTransaction(Document doc, Transaction tr, params Input[] trParameters);
        private ActionTransaction trAction;
    

        public TransactionVoidWrapper(ActionTransaction action)
        {
            trAction = action;
        }

        public void Run(params Input[] trParameters)
        {
            var DocMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            var doc = DocMgr.MdiActiveDocument;
            var db = doc.Database;

            // One transaction per Run. The action should make all its database changes through tr.
            using (var tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    trAction(doc,tr,trParameters);
                    // Commits only when the action returns normally.
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    // On any exception the changes are rolled back and the exception is rethrown
                    // to the caller. The using block then disposes the transaction.
                    tr.Abort();
                    throw ex;
                }

            }
        }
    }
}
