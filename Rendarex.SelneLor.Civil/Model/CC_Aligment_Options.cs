using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Runtime;

namespace Rendarex.SelneLor.Civil.Model
{
    public class CC_Aligment_Options : OptionsCC
    {
        public Alignment Axi;
        /// <summary>
        /// This reads Axi.Length, so Axi must be set first.
        /// </summary>
        public string LengthFormatted => string.Format(App_Constants.LENGTH_FORMAT,
            StringUtility.FormatNumber(Axi.Length, NumOfDecimals));

        /// <summary>
        /// One row for the alignment's start point, then one per element in station order, each
        /// ending where the element ends, so the last row ends at the alignment's last point. A
        /// straight starts at a PT after a curve and ends at a PC before one.
        /// </summary>
        public List<CC_Aligment_Row> ProcessAligment()
        {
            var elements = Axi.Entities.OfType<AlignmentCurve>().OrderBy(x => x.StartStation).ToList();
            var first = elements.First();
            var rows = new List<CC_Aligment_Row>
            {
                new CC_Aligment_Row(Axi, NumOfDecimals, IsAzimuth, first.StartStation, new Point3d(first.StartPoint.X, first.StartPoint.Y, 0))
            };
            for (int i = 0; i < elements.Count; i++)
            {
                var start = i > 0 && !(elements[i - 1] is AlignmentLine) ? StationType.PT : StationType.PST;
                var end = i < elements.Count - 1 && !(elements[i + 1] is AlignmentLine) ? StationType.PC : StationType.PST;
                rows.Add(new CC_Aligment_Row(Axi, elements[i], start, end, NumOfDecimals, IsAzimuth));
            }
            return rows;
        }

        /// <summary>
        /// The alignment table picks no EST or PV point: a point is taken as given.
        /// </summary>
        public override Point3d ValidateEst(Point3d point3d) => point3d;

        public override Point3d ValidatePV(Point3d point3d) => point3d;
    }
}
