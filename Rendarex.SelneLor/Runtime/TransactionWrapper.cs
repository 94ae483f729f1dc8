/*
 * Runs a caller-supplied delegate inside one transaction on the active document's database and
 * returns the delegate's result. Success commits the transaction; any exception aborts it and is
 * thrown again, so none of its changes are committed.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;

namespace Rendarex.SelneLor.Runtime
{
    public class TransactionWrapper<Input, Output> 
    {       
        /// <summary>
        /// The delegate receives the document, the open transaction and Run's parameters passed
        /// through as one array.
        /// </summary>
        public delegate Output ActionTransaction( Document doc, Transaction tr, params Input[] trParameters);
        private ActionTransaction trAction;

        public TransactionWrapper(ActionTransaction action) 
        {
            this.trAction = action;
        }
        public Output Run(params Input[] trParameters) 
        {
            Output output = default(Output);

            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction()) 
            {
                try 
                {
                    output = trAction.Invoke(doc, tr, trParameters);
                    tr.Commit();
                }
                catch (Exception ex) 
                {
                    tr.Abort();
                    throw ex;
                }
            }
            return output;
        }
    }
}
