// Stand-in of the CAD host's geometry library: plain 2D/3D points, vectors, line and arc segments,
// computed for real. Only the members the plug-ins and the stand-in itself call.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    internal static class Tol
    {
        public const double Point = 1e-10;
    }

    public struct Point2d
    {
        public double X { get; }
        public double Y { get; }

        public Point2d(double x, double y) { X = x; Y = y; }

        public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
        public double GetDistanceTo(Point2d p) => GetVectorTo(p).Length;
        public bool IsEqualTo(Point2d p) => GetDistanceTo(p) <= Tol.Point;
        public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public double DistanceTo(Point3d p) => GetVectorTo(p).Length;
        public bool IsEqualTo(Point3d p) => DistanceTo(p) <= Tol.Point;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Vector2d
    {
        public double X { get; }
        public double Y { get; }

        public Vector2d(double x, double y) { X = x; Y = y; }

        public double Length => Math.Sqrt(X * X + Y * Y);

        /// <summary>Angle from +X, counter-clockwise, in [0, 2π).</summary>
        public double Angle
        {
            get
            {
                var a = Math.Atan2(Y, X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }

        public Vector2d GetNormal() => new Vector2d(X / Length, Y / Length);

        /// <summary>Unsigned angle between the two vectors, in [0, π].</summary>
        public double GetAngleTo(Vector2d v)
        {
            var cos = (X * v.X + Y * v.Y) / (Length * v.Length);
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        public static Vector2d operator *(Vector2d v, double f) => new Vector2d(v.X * f, v.Y * f);
    }

    public struct Vector3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    public class LineSegment2d
    {
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }

        public LineSegment2d(Point2d start, Point2d end) { StartPoint = start; EndPoint = end; }

        public Vector2d Direction => StartPoint.GetVectorTo(EndPoint).GetNormal();
        public double Length => StartPoint.GetDistanceTo(EndPoint);
    }

    /// <summary>Arc from a start point, an end point and a bulge (tan of a quarter of the swept angle, positive counter-clockwise).</summary>
    public class CircularArc2d
    {
        public Point2d Center { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }
        public bool IsClockWise { get; }

        public CircularArc2d(Point2d start, Point2d end, double bulge)
        {
            var chord = start.GetDistanceTo(end);
            var sweep = 4 * Math.Atan(Math.Abs(bulge));
            Radius = chord / (2 * Math.Sin(sweep / 2));
            IsClockWise = bulge < 0;
            // The centre lies on the chord's perpendicular bisector, to the left of the chord for a
            // counter-clockwise arc of less than half a turn.
            var mid = new Point2d((start.X + end.X) / 2, (start.Y + end.Y) / 2);
            var dir = start.GetVectorTo(end).GetNormal();
            var left = new Vector2d(-dir.Y, dir.X);
            var offset = Radius * Math.Cos(sweep / 2) * (IsClockWise ? -1 : 1);
            Center = mid + left * offset;
            StartAngle = Center.GetVectorTo(start).Angle;
            EndAngle = Center.GetVectorTo(end).Angle;
            Sweep = sweep;
        }

        internal double Sweep { get; }
    }
}
