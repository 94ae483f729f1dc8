/*
 * Lets the user pick an EST point or a PV point on the drawing and runs the pick through the
 * options' validation. Each method builds a Picker inside an EditorUserInteractionWrapper bound to
 * the dialog control, runs it, and returns whatever ValidateEst or ValidatePV makes of the point.
 */
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Runtime;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using System.Drawing;

namespace Rendarex.SelneLor.Control
{
    public class CC_Actions
    {
        internal static Point3d SelectEST(System.Windows.Forms.Control control, OptionsCC opt)
        {

            var selPoint = new EditorUserInteractionWrapper<object, Point3d>(control, (data) =>
            {
                Picker picker = new Picker(Notices.SelPt_Est, false);
                Point3d outPt;
                // A cancelled or failed pick yields the origin, which validation then checks like
                // any other point.
                return picker.Point(out outPt, "") ? outPt : new Point3d();

            });

            var result = selPoint.Run();
            return opt.ValidateEst(result);
        }

        internal static Point3d SelectPV(System.Windows.Forms.Control control, OptionsCC opt)
        {

            var selPoint = new EditorUserInteractionWrapper<object, Point3d>(control, (data) =>
            {
                Picker picker = new Picker(Notices.SelPt_PV, false);
                Point3d outPt;
                return picker.Point(out outPt, "") ? outPt : new Point3d();

            }); 

            var result = selPoint.Run();
            return opt.ValidatePV(result);
        }
    }
}
