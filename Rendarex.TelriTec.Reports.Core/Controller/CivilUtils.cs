/*
 * Turns Civil 3D objects into report rows. Earthwork rows come from a sample line group's quantity
 * takeoff, plan rows from the alignment's straights, arcs and spiral-curve-spiral groups, and
 * vertical rows from the profile's tangents and vertical curves. Each Get... method orders
 * entities by station and walks them, and a per-type Create... overload builds each row. Vertex
 * and curve counters pass along as locals or ref parameters, so the numbering runs on across
 * entities. Vertex numbers 0 and -1 mark the start and end names, and Load/Save round-trip any
 * DataContract type through a file.
 */
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Rendarex.TelriTec.Reports.Core.Assets;
using Rendarex.TelriTec.Reports.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    /// <summary>
    /// Stateless extension methods; every call builds and returns new rows, so calls can come in
    /// any order.
    /// </summary>
    public static class CivilUtils
    {
        /// <summary>
        /// Vertex 0 and -1 are sentinels for the start and end names; any other number n becomes
        /// "V-n", so 3 gives "V-3".
        /// </summary>
        private static string FormatVertex(this int vIndex)
        {
            if (vIndex == 0) return Constants.VERTEX_INITIAL;
            if (vIndex == -1) return Constants.VERTEX_END;
            return $"V-{vIndex}";
        }

        /// <summary>
        /// Joins the prefix and the number with no separator, so ("P", 12) gives "P12".
        /// </summary>
        private static string FormatStation(this int vIndex, string prefix)
        {
            return $"{prefix}{vIndex}";
        }

        /// <summary>
        /// The file must hold a graph written for the same type T, as Save writes it; a missing
        /// file or a mismatched root makes the open or the read throw.
        /// </summary>
        public static T Load<T>(string filePath) where T : class
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            // FileShare.Read lets other readers open the file while it is being deserialized.
            using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                return (T)serializer.ReadObject(stream);
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, so a failure mid-write
        /// can leave it partly written.
        /// </summary>
        public static void Save<T>(this T obj, string filePath) where T : class
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                serializer.WriteObject(stream, obj);
        }

        /// <summary>
        /// Builds one earthwork row per sample line in the item's Extra list, pairing the n-th
        /// sample line with the n-th takeoff result. The results array must be at least as long as
        /// that list, or indexing throws.
        /// </summary>
        public static List<EarthCubicationRow> GetEarthCubicationRows(this EntityNameItem sampleLineGroup, Alignment alignment, string selMaterial)
        {
            List<EarthCubicationRow> earthCubicationRows = new List<EarthCubicationRow>();
            // The item's Entity must be a SampleLineGroup and Extra a List<SampleLine>; otherwise
            // the casts give null and the next calls throw.
            SampleLineGroup slCollection = sampleLineGroup.Entity as SampleLineGroup;
            Guid guid = slCollection.GetMappingGuid(selMaterial);
            // Takes the total-volume takeoff for the chosen material, one sectional result per
            // sampled station.
            QTOSectionalResult[] qtoSectionalResult = slCollection.GetTotalVolumeResultDataForMaterialList(guid).GetResultsAlongSampleLines();
            double d = 0;
            int vIndex = 0;
            // The loop position, not the sample line itself, selects the result, so the list order
            // must match the result order.
            foreach (SampleLine sampleLine in (sampleLineGroup.Extra as List<SampleLine>).OfType<SampleLine>())
            {
                Dictionary<VolumeReportType, double> quantification = QuantifyAtStation(qtoSectionalResult, vIndex);
                // The partial distance is the gap to the previous station; the first row keeps 0.
                // Stations 0, 20 and 45 give 0, 20 and 25.
                if (vIndex > 0)
                    d = qtoSectionalResult[vIndex].Station - qtoSectionalResult[vIndex - 1].Station;

                // The station itself becomes the accumulated distance of the row.
                earthCubicationRows.Add(CreateEarthCubicationRow(quantification, d, qtoSectionalResult[vIndex].Station));
                vIndex++;
            }

            return earthCubicationRows;
        }

        /// <summary>
        /// Collects the lengths of the alignment entities that are AlignmentCurve instances, sorted
        /// by start station, so the array order follows the alignment.
        /// </summary>
        public static double[] GetDistanceGroup(this Alignment alignment)
        {
            List<double> distances = new List<double>();
            foreach (AlignmentEntity aEnt in alignment.Entities.OfType<AlignmentEntity>()
                                                            .Where(x => x is AlignmentCurve)
                                                            .OrderBy(y => (y as AlignmentCurve).StartStation))
            {
                distances.Add((aEnt as AlignmentCurve).Length);
            }

            return distances.ToArray();
        }

        /// <summary>
        /// Reads only six of the keys that QuantifyAtStation supplies: area, incremental and
        /// cumulative volume for cut and for fill. A dictionary without any of them throws
        /// KeyNotFoundException.
        /// </summary>
        public static EarthCubicationRow CreateEarthCubicationRow(Dictionary<VolumeReportType, double> quantification,
                                                             double distance,
                                                             double distAcum)
        {
            return new EarthCubicationRow()
            {
                Cut = new EarthCubicationRegistry()
                {
                    Surface = quantification[VolumeReportType.CUT_AREA],
                    VolumeParcial = quantification[VolumeReportType.INCREMENTAL_CUT_VOLUME],
                    VolumeTotal = quantification[VolumeReportType.CUMULATIVE_CUT_VOLUME]
                },
                DistAcum = distAcum,
                DistParcial = distance,
                Fill = new EarthCubicationRegistry()
                {
                    Surface = quantification[VolumeReportType.FILL_AREA],
                    VolumeParcial = quantification[VolumeReportType.INCREMENTAL_FILL_VOLUME],
                    VolumeTotal = quantification[VolumeReportType.CUMULATIVE_FILL_VOLUME]
                }
            };
        }

        /// <summary>
        /// Flattens the area and volume results at one index into a 16-entry dictionary keyed by
        /// report type; an index outside the array throws.
        /// </summary>
        public static Dictionary<VolumeReportType, double> QuantifyAtStation(this QTOSectionalResult[] qtoSectionalResult, int index)
        {
            QTOSectionalResult sectionalResult = qtoSectionalResult[index];
            QTOAreaResult areaResult = sectionalResult.AreaResult;
            QTOVolumeResult volumeResult = sectionalResult.VolumeResult;

            return new Dictionary<VolumeReportType, double>()
            {
                { VolumeReportType.CUMULATIVE_CUT_VOLUME, volumeResult.CumulativeCutVolume },
                { VolumeReportType.CUMULATIVE_FILL_VOLUME, volumeResult.CumulativeFillVolume },
                { VolumeReportType.CUMULATIVE_USABLE_VOLUME, volumeResult.CumulativeUsableVolume },
                { VolumeReportType.CUT_AREA, areaResult.CutArea },
                { VolumeReportType.FACTORED_CUT_AREA, areaResult.FactoredCutArea },
                { VolumeReportType.FACTORED_FILL_AREA, areaResult.FactoredFillArea },
                { VolumeReportType.FACTORED_USABLE_AREA, areaResult.FactoredUsableArea },
                { VolumeReportType.FILL_AREA, areaResult.FillArea },
                { VolumeReportType.MOMENT_OF_CUT_AREA, areaResult.MomentOfCutArea },
                { VolumeReportType.MOMENT_OF_FACTORED_CUT_AREA, areaResult.MomentOfFactoredCutArea },
                { VolumeReportType.MOMENT_OF_FACTORED_FILL_AREA, areaResult.MomentOfFactoredFillArea },
                { VolumeReportType.MOMENT_OF_FACTORED_USABLE_AREA, areaResult.MomentOfFactoredUsableArea },
                { VolumeReportType.MOMENT_OF_FILL_AREA, areaResult.MomentOfFillArea },
                { VolumeReportType.INCREMENTAL_CUT_VOLUME, volumeResult.IncrementalCutVolume },
                { VolumeReportType.INCREMENTAL_FILL_VOLUME, volumeResult.IncrementalFillVolume },
                { VolumeReportType.INCREMENTAL_USABLE_VOLUME, volumeResult.IncrementalUsableVolume }
            };
        }

        /// <summary>
        /// Builds the plan-geometry table. An opening straight gives a start row and a closing
        /// straight an end row, with one numbered vertex row per arc or spiral-curve-spiral group
        /// between them. Straights in between add no rows; they only decide how the next arc's
        /// Distance is accumulated.
        /// </summary>
        public static List<RectaCurvaRow> GetRectaCurvaRows(this Alignment alignment)
        {
            List<RectaCurvaRow> rows = new List<RectaCurvaRow>();
            // Numbering starts at 1 because 0 is reserved for the start row.
            int vIndex = 1;
            var curves = alignment.Entities.OfType<AlignmentCurve>().OrderBy(c => c.StartStation);
            AlignmentCurve firstCurve = curves.FirstOrDefault();
            AlignmentCurve lastCurve = curves.LastOrDefault();
            AlignmentCurve prevCurve = null;
            RectaCurvaRow prevRow;
            // A single-straight alignment is both first and last, so it yields a start row and an
            // end row.
            if (firstCurve != null && firstCurve is AlignmentLine)
                rows.Add((firstCurve as AlignmentLine).CreateRectaCurvaRow(0));
            // Straights stay in the loop only so prevCurve records them; they skip the vertex
            // counter.
            foreach (AlignmentCurve curve in curves.Where(x => x is AlignmentArc || x is AlignmentSCS || x is AlignmentLine))
            {
                if (curve is AlignmentLine) { prevCurve = curve; continue; }
                // Null when the alignment opens with an arc, but the Distance branches below then
                // have no previous curve and never read it.
                prevRow = rows.LastOrDefault();
                if (curve is AlignmentArc)
                {
                    rows.Add((curve as AlignmentArc).CreateRectaCurvaRow(vIndex));
                    // An arc that opens the alignment has no vertex before it and keeps its own
                    // length. After the opening straight the INICIO row holds that straight's
                    // length; a straight between two curves adds its length and the previous
                    // vertex's tangent.
                    if (prevCurve is AlignmentLine)
                        rows.LastOrDefault().Distance = (curve as AlignmentArc).ExternalTangent + prevRow.Distance + (prevCurve == firstCurve ? 0 : (prevCurve as AlignmentLine).Length + prevRow.Tangent);
                    else if (prevCurve is AlignmentArc)
                        rows.LastOrDefault().Distance = (curve as AlignmentArc).ExternalTangent + (prevCurve as AlignmentArc).ExternalTangent + prevRow.Distance;
                    else if (prevCurve is AlignmentSCS)
                        rows.LastOrDefault().Distance = (curve as AlignmentArc).ExternalTangent + (prevCurve as AlignmentSCS).SpiralIn.LongTangent + (prevCurve as AlignmentSCS).SpiralOut.LongTangent + prevRow.Distance;
                }
                else if (curve is AlignmentSCS)
                {
                    // The spiral group's Distance is left as its own station span, unlike an
                    // arc's.
                    rows.Add((curve as AlignmentSCS).CreateRectaCurvaRow(vIndex));
                    // Overwrites the spiral tangent set by CreateRectaCurvaRow with (R +
                    // p)·tan(Δ/2) + k, using the outgoing spiral's p and k and a Delta in radians
                    // as Math.Tan expects. R = 100, p = 1, Δ = π/2, k = 20 gives 101·1 + 20 = 121.
                    rows.LastOrDefault().Tangent = ((curve as AlignmentSCS).Arc.Radius + (curve as AlignmentSCS).SpiralOut.P) * Math.Tan((curve as AlignmentSCS).Arc.Delta / 2) + (curve as AlignmentSCS).SpiralOut.K;
                }

                // Incremented only for arcs and spiral groups, so vertex numbers count curves.
                vIndex++;
                prevCurve = curve;
            }
                

            // Vertex -1 makes the row's name the end marker.
            if (lastCurve != null && lastCurve is AlignmentLine)
                rows.Add((lastCurve as AlignmentLine).CreateRectaCurvaRow(-1));

            return rows;
        }

        /// <summary>
        /// Row for a straight. The start row (vIndex 0) sits at the line's start station and every
        /// other row at its end station. The 200/180 factor rescales degrees to gradians, so 90
        /// becomes 100. Curve-only columns are NaN.
        /// </summary>
        public static RectaCurvaRow CreateRectaCurvaRow(this AlignmentLine line, int vIndex)
        {
            string vertexName = vIndex.FormatVertex();
            double axialSlope;
            double tangent;
            line.CalculateSlope(out axialSlope, out tangent);
            double dist = vIndex == 0 ? line.StartStation : line.EndStation;
            return new RectaCurvaRow()
            {
                VertexName = vertexName,
                DistanceTotal = dist,
                Angle = line.GetAngle() * (200d / 180d),
                Clot = double.NaN,
                Tangent = double.NaN,
                Desarrollo = double.NaN,
                Distance = line.EndStation - line.StartStation,
                Radius = double.NaN,
                OBS = string.Empty,
                Rectas = line.Length
            };
        }

        /// <summary>
        /// Row for a simple arc. The central angle is the angle between the radii to the start and
        /// end points, turned from radians to degrees (π/2 becomes 90). ToGradian then gets whether
        /// the start direction exceeds the end direction. The vertex sits at the arc's PI station.
        /// </summary>
        public static RectaCurvaRow CreateRectaCurvaRow(this AlignmentArc arc, int vIndex)
        {
            string vertexName = vIndex.FormatVertex();
            double angle;
            angle = arc.CenterPoint.GetVectorTo(arc.StartPoint).GetAngleTo(arc.CenterPoint.GetVectorTo(arc.EndPoint));
            angle *= 180 / Math.PI;
            return new RectaCurvaRow()
            {
                VertexName = vertexName,
                DistanceTotal = arc.PIStation,
                Angle = ReportUtils.ToGradian(angle, arc.StartDirection - arc.EndDirection > 0),
                Clot = double.NaN,
                Tangent = arc.ExternalTangent,
                Desarrollo = arc.Length,
                Distance = arc.EndStation - arc.StartStation,
                Radius = arc.Radius,
                OBS = string.Empty,
                Rectas = double.NaN
            };
        }

        /// <summary>
        /// Row for a spiral-curve-spiral group, measured on its inner arc in the same way as a
        /// simple arc. The clothoid parameter comes from the incoming spiral, and its long tangent
        /// is replaced when this is called from GetRectaCurvaRows.
        /// </summary>
        public static RectaCurvaRow CreateRectaCurvaRow(this AlignmentSCS spiral, int vIndex)
        {
            string vertexName = vIndex.FormatVertex();
            AlignmentSubEntityArc arc = spiral.Arc;
            double angle;
            angle = arc.CenterPoint.GetVectorTo(arc.StartPoint).GetAngleTo(arc.CenterPoint.GetVectorTo(arc.EndPoint));
            angle *= 180 / Math.PI;
            return new RectaCurvaRow()
            {
                VertexName = vertexName,
                DistanceTotal = spiral.Arc.PIStation,
                Angle = ReportUtils.ToGradian(angle, spiral.SpiralIn.Direction - spiral.SpiralOut.Direction > 0),
                Clot = spiral.SpiralIn.A,
                Tangent = spiral.SpiralIn.LongTangent,
                Desarrollo = spiral.Arc.Length,
                Distance = spiral.EndStation - spiral.StartStation,
                Radius = spiral.Arc.Radius,
                OBS = string.Empty,
                Rectas = double.NaN
            };
        }

        /// <summary>
        /// Builds the vertical-alignment table from profile entities sorted by start station. Each
        /// entity's offset from the profile's starting station picks the start branch (offset
        /// exactly 0), the end branch or the middle branch in its per-type builder. The builders
        /// share vIndex and cIndex by ref so numbering carries over.
        /// </summary>
        public static List<SlopeElementRow> GetSlopeElementRows(this Profile profile)
        {
            List<SlopeElementRow> rows = new List<SlopeElementRow>();
            int vIndex = 0;
            int cIndex = 1;
            int entsCount = profile.Entities.Count;
            // Sorting lets the last element stand for the profile end, and the builders rely on
            // vIndex rising once per entity in station order.
            var entities = profile.Entities.OrderBy(x => x.StartStation);
            ProfileEntity lastEnt = entities.LastOrDefault();

            foreach (ProfileEntity profEnt in entities)
            {
                // The offset from the profile start: with StartingStation 1000 and an entity
                // starting at 1200, it is 200.
                double distanceTotal = profEnt.StartStation - profile.StartingStation;
                // The entity that ends where the last one ends is forced to vIndex entsCount - 1,
                // which sends it into its builder's end branch.
                if (lastEnt.EndStation == profEnt.EndStation)
                    vIndex = entsCount - 1;

                if (profEnt is ProfileTangent)
                {
                    (profEnt as ProfileTangent).CreateSlopeElementRow(ref rows, distanceTotal, ref vIndex, entsCount);
                }
                else if (profEnt is ProfileParabolaSymmetric)
                {
                    (profEnt as ProfileParabolaSymmetric).CreateSlopeElementRow(ref rows, distanceTotal, ref vIndex, ref cIndex, entsCount);
                }
                else if (profEnt is ProfileParabolaAsymmetric)
                {
                    (profEnt as ProfileParabolaAsymmetric).CreateSlopeElementRow(ref rows, distanceTotal, ref vIndex, ref cIndex, entsCount);
                }
                else if (profEnt is ProfileCircular)
                {
                    (profEnt as ProfileCircular).CreateSlopeElementRow(ref rows, distanceTotal, ref vIndex, ref cIndex, entsCount);
                }
            }

            return rows;
        }

        /// <summary>
        /// Tangent rows. The start tangent gives the initial point and its slope, a middle tangent
        /// gives its vertex and slope, and the last tangent only the end point. Grade is multiplied
        /// by 100 for percent, so 0.025 becomes 2.5. The start test comes first, so a profile
        /// holding one tangent gets no end row.
        /// </summary>
        public static void CreateSlopeElementRow(this ProfileTangent line, 
                                                 ref List<SlopeElementRow> rows, 
                                                 double distanceTotal,
                                                 ref int vIndex,
                                                 int entsCount)
        {
            if (distanceTotal == 0)
            {
                rows.Add(SlopeElementRow.InitialRow(line.StartElevation, distanceTotal));
                rows.Add(SlopeElementRow.SlopeRow(line.Grade * 100, line.Length));
            }
            else if (entsCount - 1 == vIndex)
            {
                // The end row is at the tangent's end, offset plus length: 200 + 150 gives 350.
                rows.Add(SlopeElementRow.LastRow(line.EndElevation, distanceTotal + line.Length));
            }
            else
            {
                // A middle tangent's vertex is at its own start, carrying the shared vertex
                // number.
                rows.Add(SlopeElementRow.VertexRow(vIndex, distanceTotal, line.StartElevation));
                rows.Add(SlopeElementRow.SlopeRow(line.Grade * 100, line.Length));
            }

            vIndex++;
        }

        /// <summary>
        /// Symmetric vertical curve: adds a start-point row, a vertex row at the PVI and an
        /// end-point row, and both points share the curve number. The flag is true when the grade
        /// drops across the curve. Offsets add the curve's local span to distanceTotal, so the PVI
        /// lands at PVIStation minus the profile's StartingStation.
        /// </summary>
        public static void CreateSlopeElementRow(this ProfileParabolaSymmetric curve, 
                                                 ref List<SlopeElementRow> rows, 
                                                 double distanceTotal,
                                                 ref int vIndex,
                                                 ref int cIndex,
                                                 int entsCount)
        {
            if (distanceTotal == 0)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                // At the profile start distanceTotal is 0, so the PVI offset is just its distance
                // from the curve start.
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                // Replaces the numbered name so a curve that opens the profile is shown as the
                // start vertex.
                vRow.VertexName = Constants.VERTEX_INITIAL;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else if (entsCount - 1 == vIndex)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    distanceTotal + curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                // Replaces the numbered name so the closing curve is shown as the end vertex.
                vRow.VertexName = Constants.VERTEX_END;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                // A curve starting at offset 200 with its start at station 1200 and PVI at 1260
                // gets a vertex offset of 260.
                rows.Add(SlopeElementRow.VertexCurveRow(vIndex,
                                                        distanceTotal + curve.PVIStation - curve.StartStation,
                                                        curve.Length,
                                                        curve.PVIElevation,
                                                        curve.K, 
                                                        curve.GradeIn > curve.GradeOut));
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }

            // Each curve uses one vertex number and one curve number, so the next entity continues
            // both sequences.
            vIndex++;
            cIndex++;
        }

        /// <summary>
        /// Same three-row layout and naming as the symmetric overload, using the asymmetric curve's
        /// PVI, length and K.
        /// </summary>
        public static void CreateSlopeElementRow(this ProfileParabolaAsymmetric curve,
                                                 ref List<SlopeElementRow> rows,
                                                 double distanceTotal,
                                                 ref int vIndex,
                                                 ref int cIndex,
                                                 int entsCount)
        {
            if (distanceTotal == 0)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                vRow.VertexName = Constants.VERTEX_INITIAL;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else if (entsCount - 1 == vIndex)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    distanceTotal + curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                vRow.VertexName = Constants.VERTEX_END;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                rows.Add(SlopeElementRow.VertexCurveRow(vIndex,
                                                        distanceTotal + curve.PVIStation - curve.StartStation,
                                                        curve.Length,
                                                        curve.PVIElevation,
                                                        curve.K,
                                                        curve.GradeIn > curve.GradeOut));
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }

            vIndex++;
            cIndex++;
        }

        /// <summary>
        /// Same three-row layout and naming as the parabolic overloads, applied to a circular
        /// vertical curve.
        /// </summary>
        public static void CreateSlopeElementRow(this ProfileCircular curve,
                                                 ref List<SlopeElementRow> rows,
                                                 double distanceTotal,
                                                 ref int vIndex,
                                                 ref int cIndex,
                                                 int entsCount)
        {
            if (distanceTotal == 0)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                vRow.VertexName = Constants.VERTEX_INITIAL;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else if (entsCount - 1 == vIndex)
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                SlopeElementRow vRow = SlopeElementRow.VertexCurveRow(vIndex,
                                                                    distanceTotal + curve.PVIStation - curve.StartStation,
                                                                    curve.Length,
                                                                    curve.PVIElevation,
                                                                    curve.K, curve.GradeIn > curve.GradeOut);
                vRow.VertexName = Constants.VERTEX_END;
                rows.Add(vRow);
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }
            else
            {
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal, curve.StartElevation, false));
                rows.Add(SlopeElementRow.VertexCurveRow(vIndex,
                                                        distanceTotal + curve.PVIStation - curve.StartStation,
                                                        curve.Length,
                                                        curve.PVIElevation,
                                                        curve.K,
                                                        curve.GradeIn > curve.GradeOut));
                rows.Add(SlopeElementRow.CurvePointRow(cIndex, distanceTotal + curve.EndStation - curve.StartStation, curve.EndElevation, true));
            }

            vIndex++;
            cIndex++;
        }
    }
}
