/*
 * Declares the contract for picking a parcel: return whether selection succeeded and hand back the
 * selected object.
 */
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Control.Transactions;
using Rendarex.SelneLor.Resources;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;

namespace Rendarex.SelneLor.Model
{
    public abstract class SelectionOptions
    {
        public abstract Boolean SelectParcel(out Object obj);
    }
}
