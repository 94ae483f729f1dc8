// Stand-in of the civil add-on's objects: alignments (straights, arcs, spiral-curve-spiral groups)
// built from their points of intersection, profiles built from their vertical PVIs, sample line
// groups whose material areas give volumes by average end area, corridors and mass haul views.
// Every value is computed from the drawing file's data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Aec.DatabaseServices
{
    /// <summary>Base of the civil objects that live in the drawing: an entity with a name.</summary>
    public abstract class Entity : Autodesk.AutoCAD.DatabaseServices.Entity
    {
        public string Name { get; set; }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    /// <summary>COM view of a straight of an alignment.</summary>
    public interface AeccAlignmentTangent
    {
    }
}

namespace Autodesk.Civil.Settings
{
    // Namespace of the add-on's settings; the plug-ins import it without using a member.
    internal static class Placeholder { }
}

namespace Autodesk.Civil.DataShortcuts
{
    // Namespace of the add-on's data shortcuts; the plug-ins import it without using a member.
    internal static class Placeholder { }
}

namespace Autodesk.Civil.DatabaseServices
{
    internal static class Plane
    {
        public static Vector2d Direction(double angle) => new Vector2d(Math.Cos(angle), Math.Sin(angle));
        public static double Normalize(double angle) => (angle % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI);
    }

    /// <summary>
    /// AlignmentEntity has no members in this stub, while in Civil 3D every alignment element
    /// carries its own identity and kind, such as EntityId and EntityType.
    /// </summary>
    public abstract class AlignmentEntity
    {
    }

    /// <summary>An element of the alignment with its stations and end points.</summary>
    public abstract class AlignmentCurve : AlignmentEntity
    {
        public double StartStation { get; internal set; }
        public double EndStation => StartStation + Length;
        public abstract double Length { get; }
        public Point2d StartPoint { get; internal set; }
        public Point2d EndPoint { get; internal set; }
    }

    public class AlignmentLine : AlignmentCurve
    {
        public override double Length => StartPoint.GetDistanceTo(EndPoint);
    }

    /// <summary>A circular arc from a start point and direction, turning left for a positive angle.</summary>
    public class AlignmentSubEntityArc
    {
        internal AlignmentSubEntityArc(Point2d start, double startDirection, double radius, double signedDelta)
        {
            var side = Math.Sign(signedDelta);
            var d = Plane.Direction(startDirection);
            CenterPoint = start + new Vector2d(-d.Y, d.X) * (side * radius);
            var fromCenter = CenterPoint.GetVectorTo(start).Angle + signedDelta;
            StartPoint = start;
            EndPoint = CenterPoint + Plane.Direction(fromCenter) * radius;
            Radius = radius;
            Delta = Math.Abs(signedDelta);
            StartDirection = Plane.Normalize(startDirection);
            EndDirection = Plane.Normalize(startDirection + signedDelta);
        }

        public Point2d CenterPoint { get; }
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }
        public double Radius { get; }
        public double Delta { get; }
        public double StartDirection { get; }
        public double EndDirection { get; }
        public double StartStation { get; internal set; }
        public double Length => Radius * Delta;
        /// <summary>Distance from the arc's ends to the intersection of its tangents.</summary>
        public double ExternalTangent => Radius * Math.Tan(Delta / 2);
        public double PIStation => StartStation + ExternalTangent;
    }

    public class AlignmentArc : AlignmentCurve
    {
        private readonly AlignmentSubEntityArc arc;

        internal AlignmentArc(AlignmentSubEntityArc geometry)
        {
            arc = geometry;
            StartPoint = arc.StartPoint;
            EndPoint = arc.EndPoint;
        }

        public override double Length => arc.Length;
        public Point2d CenterPoint => arc.CenterPoint;
        public double Radius => arc.Radius;
        public double StartDirection => arc.StartDirection;
        public double EndDirection => arc.EndDirection;
        public double ExternalTangent => arc.ExternalTangent;
        public double PIStation => StartStation + ExternalTangent;
    }

    /// <summary>A clothoid of length L ending (or starting) on a radius R: A² = R·L.</summary>
    public class AlignmentSubEntitySpiral
    {
        internal AlignmentSubEntitySpiral(double radius, double length, double startDirection)
        {
            var theta = length / (2 * radius);
            X = length * (1 - Math.Pow(theta, 2) / 10 + Math.Pow(theta, 4) / 216);
            Y = length * (theta / 3 - Math.Pow(theta, 3) / 42 + Math.Pow(theta, 5) / 1320);
            Length = length;
            A = Math.Sqrt(radius * length);
            P = Y - radius * (1 - Math.Cos(theta));
            K = X - radius * Math.Sin(theta);
            LongTangent = X - Y / Math.Tan(theta);
            Theta = theta;
            Direction = Plane.Normalize(startDirection);
        }

        public double Length { get; }
        public double A { get; }
        public double P { get; }
        public double K { get; }
        public double LongTangent { get; }
        /// <summary>Direction of the tangent where the spiral starts.</summary>
        public double Direction { get; }
        internal double X { get; }
        internal double Y { get; }
        internal double Theta { get; }
    }

    public class AlignmentSCS : AlignmentCurve
    {
        public AlignmentSubEntitySpiral SpiralIn { get; internal set; }
        public AlignmentSubEntityArc Arc { get; internal set; }
        public AlignmentSubEntitySpiral SpiralOut { get; internal set; }
        public override double Length => SpiralIn.Length + Arc.Length + SpiralOut.Length;
    }

    /// <summary>
    /// Only Count and enumeration exist in this stub, whereas the Civil 3D collection also finds
    /// elements, for example with EntityAtId, and adds new ones, for example with AddFixedLine.
    /// </summary>
    public class AlignmentEntityCollection : IEnumerable<AlignmentEntity>
    {
        internal readonly List<AlignmentEntity> Items = new List<AlignmentEntity>();
        public int Count => Items.Count;
        public IEnumerator<AlignmentEntity> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Alignment : Aec.DatabaseServices.Entity
    {
        public AlignmentEntityCollection Entities { get; } = new AlignmentEntityCollection();
        public double StartingStation { get; private set; }
        public double Length => Entities.Items.Cast<AlignmentCurve>().Sum(c => c.Length);

        /// <summary>
        /// The extents here span only each element's start and end points, so an arc that bulges
        /// beyond its chord lies partly outside them; host extents bound the whole drawn geometry.
        /// </summary>
        public override Extents3d GeometricExtents =>
            Extents3d.Of(Entities.Items.Cast<AlignmentCurve>().SelectMany(c => new[] { c.StartPoint, c.EndPoint }).Select(p => new Point3d(p.X, p.Y, 0)));

        /// <summary>
        /// Lays out the alignment from its points of intersection: at each inner one a circular arc of
        /// the given radius, between spirals of the given length when that is not zero, joined by straights.
        /// </summary>
        internal static Alignment FromIntersections(double startStation, IList<Point2d> pis, IList<double> radii, IList<double> spirals)
        {
            var alignment = new Alignment { StartingStation = startStation };
            var at = pis[0];
            var station = startStation;
            for (int i = 1; i < pis.Count; i++)
            {
                var dirIn = pis[i - 1].GetVectorTo(pis[i]).Angle;
                AlignmentCurve curve = null;
                if (i < pis.Count - 1 && radii[i] > 0)
                {
                    var delta = Plane.Normalize(pis[i].GetVectorTo(pis[i + 1]).Angle - dirIn + Math.PI) - Math.PI;
                    curve = spirals[i] > 0 ? Group(pis[i], dirIn, radii[i], spirals[i], delta) : Simple(pis[i], dirIn, radii[i], delta);
                }
                var lineEnd = curve != null ? curve.StartPoint : pis[i];
                if (at.GetDistanceTo(lineEnd) > 1e-9)
                {
                    var along = at.GetVectorTo(lineEnd).GetNormal();
                    if (along.X * Math.Cos(dirIn) + along.Y * Math.Sin(dirIn) < 0.999999) throw new FormatException("curves overlap before intersection " + i);
                    station = alignment.Add(new AlignmentLine { StartPoint = at, EndPoint = lineEnd }, station);
                }
                if (curve == null) { at = lineEnd; continue; }
                station = alignment.Add(curve, station);
                at = curve.EndPoint;
            }
            return alignment;
        }

        private double Add(AlignmentCurve curve, double station)
        {
            curve.StartStation = station;
            if (curve is AlignmentSCS group) group.Arc.StartStation = station + group.SpiralIn.Length;
            Entities.Items.Add(curve);
            return station + curve.Length;
        }

        private static AlignmentCurve Simple(Point2d pi, double dirIn, double radius, double delta)
        {
            var tangent = radius * Math.Tan(Math.Abs(delta) / 2);
            var start = pi + Plane.Direction(dirIn) * -tangent;
            return new AlignmentArc(new AlignmentSubEntityArc(start, dirIn, radius, delta));
        }

        private static AlignmentCurve Group(Point2d pi, double dirIn, double radius, double spiral, double delta)
        {
            var side = Math.Sign(delta);
            var spiralIn = new AlignmentSubEntitySpiral(radius, spiral, dirIn);
            var arcDelta = Math.Abs(delta) - 2 * spiralIn.Theta;
            if (arcDelta < 0) throw new FormatException("spirals longer than the curve at " + pi);
            var tangent = (radius + spiralIn.P) * Math.Tan(Math.Abs(delta) / 2) + spiralIn.K;
            var d = Plane.Direction(dirIn);
            var start = pi + d * -tangent;
            var arcStart = start + d * spiralIn.X + new Vector2d(-d.Y, d.X) * (side * spiralIn.Y);
            var arc = new AlignmentSubEntityArc(arcStart, dirIn + side * spiralIn.Theta, radius, side * arcDelta);
            return new AlignmentSCS
            {
                SpiralIn = spiralIn,
                Arc = arc,
                SpiralOut = new AlignmentSubEntitySpiral(radius, spiral, arc.EndDirection),
                StartPoint = start,
                EndPoint = pi + Plane.Direction(dirIn + delta) * tangent
            };
        }
    }

    /// <summary>One element of a profile, between two stations with their elevations.</summary>
    public abstract class ProfileEntity
    {
        public double StartStation { get; internal set; }
        public double EndStation { get; internal set; }
        public double StartElevation { get; internal set; }
        public double EndElevation { get; internal set; }
        public double Length => EndStation - StartStation;
    }

    public class ProfileTangent : ProfileEntity
    {
        /// <summary>Rise over run, as a ratio.</summary>
        public double Grade => (EndElevation - StartElevation) / Length;
    }

    /// <summary>A vertical curve at a PVI between an incoming and an outgoing grade; K is its length per percent of grade change.</summary>
    public abstract class ProfileCurve : ProfileEntity
    {
        public double PVIStation { get; internal set; }
        public double PVIElevation { get; internal set; }
        public double GradeIn { get; internal set; }
        public double GradeOut { get; internal set; }
        public double K => Length / Math.Abs((GradeOut - GradeIn) * 100);
    }

    public class ProfileParabolaSymmetric : ProfileCurve { }

    public class ProfileParabolaAsymmetric : ProfileCurve { }

    public class ProfileCircular : ProfileCurve { }

    public class ProfileEntityCollection : IEnumerable<ProfileEntity>
    {
        internal readonly List<ProfileEntity> Items = new List<ProfileEntity>();
        public int Count => Items.Count;
        public IEnumerator<ProfileEntity> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Profile : Aec.DatabaseServices.Entity
    {
        public ProfileEntityCollection Entities { get; } = new ProfileEntityCollection();
        public double StartingStation { get; private set; }

        /// <summary>
        /// Builds the profile from its PVIs (station, elevation, and for inner ones the curve: a
        /// length for a symmetric parabola, two lengths for an asymmetric one, or a length and
        /// "circular"), joined by tangents.
        /// </summary>
        internal static Profile FromPVIs(IList<string[]> pvis)
        {
            Func<string[], int, double> num = (p, i) => double.Parse(p[i], System.Globalization.CultureInfo.InvariantCulture);
            var profile = new Profile { StartingStation = num(pvis[0], 0) };
            double station = profile.StartingStation, elevation = num(pvis[0], 1);
            for (int i = 1; i < pvis.Count; i++)
            {
                double s = num(pvis[i], 0), e = num(pvis[i], 1);
                ProfileCurve curve = null;
                if (i < pvis.Count - 1 && pvis[i].Length > 2)
                {
                    double gIn = (e - num(pvis[i - 1], 1)) / (s - num(pvis[i - 1], 0)), gOut = (num(pvis[i + 1], 1) - e) / (num(pvis[i + 1], 0) - s);
                    double before, after, riseBefore, riseAfter;
                    if (pvis[i].Length > 3 && pvis[i][3].ToLowerInvariant() == "circular")
                    {
                        curve = new ProfileCircular();
                        double tIn = Math.Atan(gIn), tOut = Math.Atan(gOut), radius = num(pvis[i], 2) / Math.Abs(tOut - tIn);
                        var tangent = radius * Math.Tan(Math.Abs(tOut - tIn) / 2);
                        before = tangent * Math.Cos(tIn); riseBefore = tangent * Math.Sin(tIn);
                        after = tangent * Math.Cos(tOut); riseAfter = tangent * Math.Sin(tOut);
                    }
                    else
                    {
                        var asymmetric = pvis[i].Length > 3;
                        curve = asymmetric ? (ProfileCurve)new ProfileParabolaAsymmetric() : new ProfileParabolaSymmetric();
                        before = asymmetric ? num(pvis[i], 2) : num(pvis[i], 2) / 2;
                        after = asymmetric ? num(pvis[i], 3) : before;
                        riseBefore = gIn * before; riseAfter = gOut * after;
                    }
                    curve.PVIStation = s; curve.PVIElevation = e; curve.GradeIn = gIn; curve.GradeOut = gOut;
                    curve.StartStation = s - before; curve.StartElevation = e - riseBefore;
                    curve.EndStation = s + after; curve.EndElevation = e + riseAfter;
                }
                var tangentEnd = curve?.StartStation ?? s;
                if (tangentEnd < station - 1e-9) throw new FormatException("vertical curves overlap before PVI " + i);
                if (tangentEnd > station + 1e-9)
                    profile.Entities.Items.Add(new ProfileTangent { StartStation = station, StartElevation = elevation, EndStation = tangentEnd, EndElevation = curve?.StartElevation ?? e });
                if (curve == null) { station = s; elevation = e; continue; }
                profile.Entities.Items.Add(curve);
                station = curve.EndStation;
                elevation = curve.EndElevation;
            }
            return profile;
        }
    }

    public class SampleLine : Aec.DatabaseServices.Entity
    {
        public double Station { get; internal set; }
        public ObjectId GroupId { get; internal set; }
    }

    public class QTOAreaResult
    {
        public double CutArea { get; internal set; }
        public double FillArea { get; internal set; }
        /// <summary>
        /// The factored areas here equal the raw cut and fill areas, so every factor counts as 1,
        /// unlike Civil 3D, which applies the material list's cut and fill factors; the factored
        /// moments below follow the same rule.
        /// </summary>
        public double FactoredCutArea => CutArea;
        public double FactoredFillArea => FillArea;
        public double FactoredUsableArea => CutArea - FillArea;
        /// <summary>Moments are taken about station zero.</summary>
        internal double Station;
        public double MomentOfCutArea => CutArea * Station;
        public double MomentOfFillArea => FillArea * Station;
        public double MomentOfFactoredCutArea => FactoredCutArea * Station;
        public double MomentOfFactoredFillArea => FactoredFillArea * Station;
        public double MomentOfFactoredUsableArea => FactoredUsableArea * Station;
    }

    public class QTOVolumeResult
    {
        public double IncrementalCutVolume { get; internal set; }
        public double IncrementalFillVolume { get; internal set; }
        public double IncrementalUsableVolume => IncrementalCutVolume - IncrementalFillVolume;
        public double CumulativeCutVolume { get; internal set; }
        public double CumulativeFillVolume { get; internal set; }
        public double CumulativeUsableVolume => CumulativeCutVolume - CumulativeFillVolume;
    }

    public class QTOSectionalResult
    {
        public double Station { get; internal set; }
        public QTOAreaResult AreaResult { get; internal set; }
        public QTOVolumeResult VolumeResult { get; internal set; }
    }

    public class QTOMaterialListResult
    {
        private readonly QTOSectionalResult[] results;

        internal QTOMaterialListResult(QTOSectionalResult[] sectionalResults) { results = sectionalResults; }

        public QTOSectionalResult[] GetResultsAlongSampleLines() => results;
    }

    public class SampleLineGroup : Aec.DatabaseServices.Entity
    {
        /// <summary>Cut and fill areas of each material, by station.</summary>
        internal readonly Dictionary<string, Dictionary<double, double[]>> Materials = new Dictionary<string, Dictionary<double, double[]>>();
        private readonly Dictionary<string, Guid> mappings = new Dictionary<string, Guid>();

        internal void AddMaterial(string name, Dictionary<double, double[]> areas)
        {
            Materials[name] = areas;
            mappings[name] = Guid.NewGuid();
        }

        public string[] GetQTOMappingNames() => Materials.Keys.ToArray();

        public Guid GetMappingGuid(string name) => mappings.TryGetValue(name, out var guid) ? guid : Guid.Empty;

        /// <summary>The group's sample lines, in station order.</summary>
        public ObjectIdCollection GetSampleLineIds()
        {
            var ids = new ObjectIdCollection();
            foreach (var line in Database.Objects.Values.OfType<SampleLine>().Where(l => l.GroupId == ObjectId).OrderBy(l => l.Station)) ids.Add(line.ObjectId);
            return ids;
        }

        /// <summary>Areas at each sample line, and the volumes between consecutive ones by average end area.</summary>
        public QTOMaterialListResult GetTotalVolumeResultDataForMaterialList(Guid mappingGuid)
        {
            var name = mappings.FirstOrDefault(m => m.Value == mappingGuid).Key ?? throw new ArgumentException("No material list with mapping " + mappingGuid);
            var results = new List<QTOSectionalResult>();
            QTOSectionalResult previous = null;
            foreach (ObjectId id in GetSampleLineIds())
            {
                var station = ((SampleLine)id.Resolve()).Station;
                Materials[name].TryGetValue(station, out var areas);
                var area = new QTOAreaResult { CutArea = areas?[0] ?? 0, FillArea = areas?[1] ?? 0, Station = station };
                var volume = new QTOVolumeResult();
                if (previous != null)
                {
                    var distance = station - previous.Station;
                    volume.IncrementalCutVolume = (previous.AreaResult.CutArea + area.CutArea) / 2 * distance;
                    volume.IncrementalFillVolume = (previous.AreaResult.FillArea + area.FillArea) / 2 * distance;
                    volume.CumulativeCutVolume = previous.VolumeResult.CumulativeCutVolume + volume.IncrementalCutVolume;
                    volume.CumulativeFillVolume = previous.VolumeResult.CumulativeFillVolume + volume.IncrementalFillVolume;
                }
                previous = new QTOSectionalResult { Station = station, AreaResult = area, VolumeResult = volume };
                results.Add(previous);
            }
            return new QTOMaterialListResult(results.ToArray());
        }
    }

    /// <summary>
    /// Corridor has no members in this stub, whereas the Civil 3D corridor exposes its data, such
    /// as its Baselines.
    /// </summary>
    public class Corridor : Aec.DatabaseServices.Entity
    {
    }

    public class MassHaulView : Aec.DatabaseServices.Entity
    {
        /// <summary>The sample line group whose volumes the view draws.</summary>
        public ObjectId SampleLineGroupId { get; internal set; }
    }
}
