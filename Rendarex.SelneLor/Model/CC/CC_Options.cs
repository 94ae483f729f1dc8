/*
 * Turns a polyline, a start vertex (EST) and an adjacent vertex (PV) into the rows of a
 * bearing-and-distance table. ValidateEst and ValidatePV vet user picks, IsValid confirms both
 * points are vertices, and CalculateDirection stores the EST vertex index and whether PV lies
 * forward along the polyline. ProcessPolyline relies on those two stored values, so
 * CalculateDirection must succeed before it is called.
 */
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Control.Transactions;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.Runtime;
using System.Windows.Forms;

namespace Rendarex.SelneLor.Model.CC
{
    public class CC_Options : OptionsCC
    {
        public Polyline Pl;

        public string AreaFormatted
        {
            get { return string.Format(App_Constants.AREA_FORMAT, StringUtility.FormatNumber(Pl.Area, NumOfDecimals)); }
        }

        public List<CC_Row> ProcessPolyline()
        {
            var rows = new List<CC_Row>();
            // indexes[0] is used as the EST vertex, and consecutive entries are treated as
            // consecutive corners of the traverse.
            var indexes = DrawerTransactions.GetPolylineVerticesInOrder(Pl, PtEstIndex, NextDirection);

            Point2d initPt;
            Point2d startPt;
            // The first row only places the starting vertex: Est and Pv stay -1, which Data
            // renders as blank cells, and it has no bearing or distance.
            rows.Add(new CC_Row(Pl, IsAzimuth, NumOfDecimals, VertexStartIndex, Pl.GetPoint2dAt(indexes[0])));

            CC_Row Row;
            int counter = 0;
            for (int i = 1; i < indexes.Length; i++)
            {
                var pt = Pl.GetPoint2dAt(indexes[i]);
                var prevPt = Pl.GetPoint2dAt(indexes[i-1]);

                // Numbering example with VertexStartIndex 1: i = 1 gives Est 1, Pv 2, V 2 and i =
                // 2 gives Est 2, Pv 3, V 3, so each row describes the side arriving at vertex V.
                Row = new CC_Row()
                {
                    UseAzimuth = IsAzimuth,
                    Est = VertexStartIndex + counter,
                    Pv = VertexStartIndex + 1 + counter,
                    V = VertexStartIndex + 1 + counter,
                    X = pt.X,
                    Y = pt.Y,
                    NumOfDecimals = NumOfDecimals,
                    Parent = Pl
                };
                counter++;

                // Segment k runs from vertex k to the next one, so walking forward the side prevPt
                // to pt is segment indexes[i-1] and walking backward it is indexes[i]. The chord
                // length set by ExtractFromLineSegment is then replaced by the arc length for arc
                // segments.
                if (NextDirection)
                {
                    var SegType = Pl.GetSegmentType(indexes[i - 1]);
                    ExtractFromLineSegment(ref Row, pt, prevPt);
                    if (SegType == SegmentType.Arc)
                    {
                        Row.Distancia = SetArcDistance(indexes[i - 1]);
                    }
                }
                else
                {
                    var SegType = Pl.GetSegmentType(indexes[i]);
                    ExtractFromLineSegment(ref Row, pt, prevPt);
                    if (SegType == SegmentType.Arc)
                    {
                        Row.Distancia = SetArcDistance(indexes[i]);
                    }
                }


                rows.Add(Row);
            }

            // The closing row runs from the last vertex in the order back to the first, whose
            // segment starts at the last index when forward or at indexes[0] when backward; with 4
            // vertices and VertexStartIndex 1 it gets Est 4, Pv 1, V 1.
            initPt = Pl.GetPoint2dAt(indexes[0]);
            startPt = Pl.GetPoint2dAt(indexes[indexes.Length - 1]);
            Row = new CC_Row()
            {
                UseAzimuth = IsAzimuth,
                Est = VertexStartIndex + indexes.Length - 1,
                Pv = VertexStartIndex,
                V = VertexStartIndex,
                X = initPt.X,
                Y = initPt.Y,
                NumOfDecimals = NumOfDecimals,
                Parent = Pl
            };

            if (NextDirection)
            {
                var SegType = Pl.GetSegmentType(indexes[indexes.Length - 1]);
                ExtractFromLineSegment(ref Row, initPt, startPt);
                if (SegType == SegmentType.Arc)
                {
                    Row.Distancia = SetArcDistance(indexes[indexes.Length - 1]);
                }
            }
            else
            {
                var SegType = Pl.GetSegmentType(indexes[0]);
                ExtractFromLineSegment(ref Row, initPt, startPt);
                if (SegType == SegmentType.Arc)
                {
                    Row.Distancia = SetArcDistance(indexes[0]);
                }
            }

            rows.Add(Row);

            return rows;
        }

        /// <summary>
        /// Bulge is the tangent of a quarter of the arc's included angle, so 4·atan(|bulge|)
        /// recovers that angle and multiplying by the radius gives the arc length; bulge 1 is a
        /// half circle, giving π·r.
        /// </summary>
        private double SetArcDistance(int plIndex)
        {
            var arc = Pl.GetArcSegment2dAt(plIndex);

            return 4 * Math.Atan(Math.Abs(Pl.GetBulgeAt(plIndex))) * arc.Radius;
        }

        private void ExtractFromLineSegment(ref CC_Row row, Point2d p0, Point2d pn)
        {
            // The segment runs from pn to p0, so the bearing is taken in the direction of travel,
            // from the previous vertex to the current one, and Distancia is the straight chord.
            LineSegment2d line = new LineSegment2d(pn, p0);
            double AngleRads = line.Direction.Angle;
            row.Rumbo = AcadUnitConvertor.GetRumbo(AngleRads);
            row.Azimut = AcadUnitConvertor.GetAzimut(AngleRads);
            row.Distancia = line.Length;
        }

        internal bool IsValid()
        {
            // A null Pl returns false without a message; otherwise one message names which of EST
            // and PV is not a vertex.
            if (Pl != null)
            {
                bool isVertexEst = Validator.IsVertexValid(PtEst, Pl);
                bool isVertexPV = Validator.IsVertexValid(PtPV, Pl);

                if (isVertexEst && isVertexPV)
                {
                    return true;
                }else if (!isVertexEst && !isVertexPV)
                {
                    MessageBox.Show(Errors.BothPointsMissing);
                    return false;
                }else if (isVertexEst && !isVertexPV)
                {
                    MessageBox.Show(Errors.PVPointsMissing);
                    return false;
                }else if(!isVertexEst && isVertexPV)
                {
                    MessageBox.Show(Errors.ESTPointsMissing);
                    return false;
                }
            }

            return false;
        }

        public override Point3d ValidateEst(Point3d pt)
        {
            // Returns the point when it is a polyline vertex distinct from PV; otherwise shows the
            // first failing reason and returns the origin.
            bool isVertex = Validator.IsVertexValid(pt, Pl);
            bool isNotEqPV = !pt.IsEqualTo(PtPV);
            //Validador de vertices
            if(isVertex && isNotEqPV)
                return pt;

            //Mensajes de error
            if(!isVertex)
                MessageBox.Show(Errors.PtNotBelong);
            else if(!isNotEqPV)
                MessageBox.Show(Errors.PtDefinedAsPV);
            else
                MessageBox.Show(Errors.PtInvalid);

            return new Point3d();
        }

        public override Point3d ValidatePV(Point3d pt)
        {
            // PV can only be accepted after a valid EST, must be a different vertex and must be
            // adjacent to EST along the polyline; any failure shows one message, checked in that
            // order, and returns the origin.
            bool isVertex = Validator.IsVertexValid(pt, Pl);
            bool isVertexEst = Validator.IsVertexValid(PtEst, Pl);
            bool isNotEqEst = !pt.IsEqualTo(PtEst);
            //Validador de vertice
            if(isVertex && isNotEqEst && isVertexEst)
            {
                //Validador de pt siguiente a PtEst
                if (Validator.IsNextOrBefore(pt, PtEst, Pl)){
                    return pt;
                }
                else
                {
                    MessageBox.Show(Errors.PVMustBeNextOrBefore);
                    return new Point3d();
                }
            }

            //Mensajes ed error
            if (!isVertexEst)
                MessageBox.Show(Errors.SelFirstPtEst);
            else if (!isVertex)
                MessageBox.Show(Errors.PtNotBelong);
            else if (!isNotEqEst)
                MessageBox.Show(Errors.PtDefinedAsEST);
            else
                MessageBox.Show(Errors.PtInvalid);

            return new Point3d();
        }

        internal bool CalculateDirection()
        {
            bool success = IsValid();
            PtEstIndex = -1;
            var ptPVIndex = -1;

            if (success)
            {
                for (int i = 0; i < Pl.NumberOfVertices; i++)
                {
                    if (Pl.GetPoint3dAt(i).IsEqualTo(PtEst))
                    {
                        PtEstIndex = i;
                    }
                    else if (Pl.GetPoint3dAt(i).IsEqualTo(PtPV))
                    {
                        ptPVIndex = i;
                    }

                    if (PtEstIndex != -1 && ptPVIndex != -1)
                        break;
                }

                // True when PV directly follows EST, including the wrap from the last vertex to
                // vertex 0: with 5 vertices, EST 4 and PV 0 gives true, while EST 2 and PV 1 gives
                // false.
                NextDirection = (PtEstIndex == ptPVIndex - 1) || (PtEstIndex == Pl.NumberOfVertices - 1 && ptPVIndex == 0);
            }

            return success;
            
        }
    }
}
