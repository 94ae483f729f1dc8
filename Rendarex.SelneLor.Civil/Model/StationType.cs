/*
 * Enumerates station kinds with None fixed at -1, so PST, PC, PT and PI take the values 0 to 3 in
 * declaration order.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DataShortcuts;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Civil.Model;

namespace Rendarex.SelneLor.Civil.Model
{
    public enum StationType
    {
        None= -1,
        PST,
        PC,
        PT,
        PI,
    }
}
