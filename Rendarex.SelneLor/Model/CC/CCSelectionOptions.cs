/*
 * Implements parcel selection by prompting the user to pick one entity restricted to AutoCAD
 * polylines.
 */
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Control.Transactions;
using Rendarex.SelneLor.Resources;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;

namespace Rendarex.SelneLor.Model.CC
{
    public class CCSelectionOptions : SelectionOptions
    {
        public override bool SelectParcel(out object obj)
        {
            var picker = new Picker(Notices.SelEntity + "polilínea", false);
            Entity ent;
            bool status = picker.Entity(new Type[] { typeof(Polyline) }, out ent, "");

            // On success the picked entity is handed back as a Polyline; on failure obj is null
            // and the picker's false status is returned.
            if (status)
            {
                obj = ent as Polyline;
                return status;
            }

            obj = null;
            return status;
        }
    }
}
