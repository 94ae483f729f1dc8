using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Rendarex.SelneLor.Civil.Model
{
    public partial class CC_Aligment_Row
    {
        /// <summary>
        /// Row of one alignment element: its start and end stations, the bearing of its chord, its
        /// length, and its end station and point. A straight has no chord (Cuerda is NaN); a curve
        /// runs from PC to PT and also gives its chord Lc, its tangent ST and its PI station.
        /// </summary>
        public CC_Aligment_Row(Alignment axi, AlignmentCurve element, StationType startType, StationType endType, int numOfDecimals, bool isAzimuth)
            : this(axi, numOfDecimals, isAzimuth, element.EndStation, new Point3d(element.EndPoint.X, element.EndPoint.Y, 0))
        {
            Est = element.StartStation;
            Pv = element.EndStation;
            Distancia = element.Length;
            ExtractFromLineSegment(element.StartPoint, element.EndPoint);
            StartStation = startType;
            EndStation = endType;
            if (element is AlignmentLine) return;

            StartStation = StationType.PC;
            EndStation = StationType.PT;
            Cuerda = element.StartPoint.GetDistanceTo(element.EndPoint);
            var arc = element as AlignmentArc;
            var group = element as AlignmentSCS;
            ST = arc != null ? arc.ExternalTangent : group.Arc.ExternalTangent;
            PI = arc != null ? arc.PIStation : group.Arc.PIStation;
        }
    }
}
