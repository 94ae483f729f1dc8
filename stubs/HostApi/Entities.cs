// Stand-in of the CAD host's drawing entities: lines, light-weight polylines with bulges, points,
// single-line texts, paper-space viewports and tables, with their geometry computed for real.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum SegmentType
    {
        Line = 0,
        Arc = 1,
        Coincident = 2,
        Point = 3,
        Empty = 4
    }

    public class Line : Entity
    {
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }

        public Line() { }
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }

        public override Extents3d GeometricExtents => Extents3d.Of(new[] { StartPoint, EndPoint });
    }

    public class DBPoint : Entity
    {
        public Point3d Position { get; set; }

        public DBPoint() { }
        public DBPoint(Point3d position) { Position = position; }

        public override Extents3d GeometricExtents => new Extents3d(Position, Position);
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public string TextString { get; set; } = string.Empty;
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }

        /// <summary>
        /// The extents here are only the insertion point, whatever the text, height or rotation.
        /// AutoCAD's DBText gives the box around the drawn characters.
        /// </summary>
        public override Extents3d GeometricExtents => new Extents3d(Position, Position);
    }

    public class Polyline : Entity
    {
        private struct Vertex
        {
            public Point2d Point;
            public double Bulge;
        }

        private List<Vertex> vertices = new List<Vertex>();

        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public int NumberOfVertices => vertices.Count;

        public void AddVertexAt(int index, Point2d point, double bulge, double startWidth, double endWidth)
        {
            // The start and end widths are dropped in this stub, so no vertex keeps a width.
            // AutoCAD's polyline stores both widths for each vertex.
            vertices.Insert(index, new Vertex { Point = point, Bulge = bulge });
        }

        public void RemoveVertexAt(int index)
        {
            CheckIndex(index);
            vertices.RemoveAt(index);
        }

        public Point2d GetPoint2dAt(int index) { CheckIndex(index); return vertices[index].Point; }
        public Point3d GetPoint3dAt(int index) { var p = GetPoint2dAt(index); return new Point3d(p.X, p.Y, Elevation); }
        public double GetBulgeAt(int index) { CheckIndex(index); return vertices[index].Bulge; }

        /// <summary>Segment i runs from vertex i to the next; the last one exists only when closed.</summary>
        public SegmentType GetSegmentType(int index)
        {
            if (index < 0 || index >= SegmentCount) return SegmentType.Empty;
            if (vertices.Count == 1) return SegmentType.Point;
            var start = vertices[index].Point;
            var end = vertices[(index + 1) % vertices.Count].Point;
            if (start.IsEqualTo(end)) return SegmentType.Coincident;
            return vertices[index].Bulge == 0 ? SegmentType.Line : SegmentType.Arc;
        }

        public CircularArc2d GetArcSegment2dAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc) throw new InvalidOperationException("eNotApplicable: segment " + index + " is not an arc");
            return new CircularArc2d(vertices[index].Point, vertices[(index + 1) % vertices.Count].Point, vertices[index].Bulge);
        }

        private int SegmentCount => Closed ? vertices.Count : Math.Max(0, vertices.Count - 1);

        /// <summary>Enclosed area: the polygon of the vertices plus or minus the circular segment of each arc.</summary>
        public double Area
        {
            get
            {
                if (vertices.Count < 3 && !vertices.Any(v => v.Bulge != 0)) return 0;
                double twice = 0, arcs = 0;
                for (int i = 0; i < vertices.Count; i++)
                {
                    var a = vertices[i].Point;
                    var b = vertices[(i + 1) % vertices.Count].Point;
                    twice += a.X * b.Y - b.X * a.Y;
                    if (GetSegmentType(i) == SegmentType.Arc)
                    {
                        var arc = GetArcSegment2dAt(i);
                        var segment = arc.Radius * arc.Radius / 2 * (arc.Sweep - Math.Sin(arc.Sweep));
                        arcs += Math.Sign(vertices[i].Bulge) * segment;
                    }
                }
                return Math.Abs(twice / 2 + arcs);
            }
        }

        public override Extents3d GeometricExtents
        {
            get
            {
                var points = vertices.Select(v => new Point3d(v.Point.X, v.Point.Y, Elevation)).ToList();
                for (int i = 0; i < SegmentCount; i++)
                {
                    if (GetSegmentType(i) != SegmentType.Arc) continue;
                    // An arc also reaches each axis direction (0, 90, 180, 270 degrees) that lies within its sweep.
                    var arc = GetArcSegment2dAt(i);
                    var from = arc.IsClockWise ? arc.EndAngle : arc.StartAngle;
                    for (int q = 0; q < 4; q++)
                    {
                        var angle = q * Math.PI / 2;
                        var delta = angle - from;
                        while (delta < 0) delta += 2 * Math.PI;
                        if (delta <= arc.Sweep)
                            points.Add(new Point3d(arc.Center.X + arc.Radius * Math.Cos(angle), arc.Center.Y + arc.Radius * Math.Sin(angle), Elevation));
                    }
                }
                return Extents3d.Of(points);
            }
        }

        private void CheckIndex(int index)
        {
            if (index < 0 || index >= vertices.Count) throw new ArgumentOutOfRangeException(nameof(index), "eInvalidIndex: " + index);
        }

        protected override void CopyCollections() { vertices = new List<Vertex>(vertices); }
    }

    /// <summary>A paper-space window on model space: a rectangle on the sheet showing a view of the model.</summary>
    public class Viewport : Entity
    {
        public Point3d CenterPoint { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Point2d ViewCenter { get; set; }
        public double ViewHeight { get; set; }

        public override Extents3d GeometricExtents =>
            new Extents3d(new Point3d(CenterPoint.X - Width / 2, CenterPoint.Y - Height / 2, CenterPoint.Z),
                          new Point3d(CenterPoint.X + Width / 2, CenterPoint.Y + Height / 2, CenterPoint.Z));
    }

    public enum CellAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9
    }

    public sealed class CellRange
    {
        public int TopRow { get; }
        public int LeftColumn { get; }
        public int BottomRow { get; }
        public int RightColumn { get; }

        private CellRange(int top, int left, int bottom, int right) { TopRow = top; LeftColumn = left; BottomRow = bottom; RightColumn = right; }

        public static CellRange Create(Table table, int topRow, int leftColumn, int bottomRow, int rightColumn)
        {
            if (topRow < 0 || leftColumn < 0 || bottomRow < topRow || rightColumn < leftColumn
                || bottomRow >= table.Rows.Count || rightColumn >= table.Columns.Count)
                throw new ArgumentOutOfRangeException("range", string.Format("eInvalidInput: cells ({0},{1})-({2},{3})", topRow, leftColumn, bottomRow, rightColumn));
            return new CellRange(topRow, leftColumn, bottomRow, rightColumn);
        }

        public override string ToString() => string.Format("[{0},{1}]-[{2},{3}]", TopRow, LeftColumn, BottomRow, RightColumn);
    }

    public sealed class Cell
    {
        public string TextString { get; set; } = string.Empty;
        public double? TextHeight { get; set; }
        public CellAlignment? Alignment { get; set; }
    }

    public sealed class Row
    {
        public double Height { get; set; }
    }

    public sealed class Column
    {
        public double Width { get; set; }
    }

    public sealed class RowsCollection
    {
        internal readonly List<Row> Items = new List<Row>();
        public int Count => Items.Count;
    }

    public sealed class ColumnsCollection
    {
        internal readonly List<Column> Items = new List<Column>();
        public int Count => Items.Count;
        public Column this[int index] => Items[index];
    }

    public sealed class CellCollection
    {
        internal Cell[,] Items = new Cell[0, 0];
        public Cell this[int row, int column] => Items[row, column];
    }

    /// <summary>A grid of text cells whose insertion point is its top-left corner.</summary>
    public class Table : Entity
    {
        public Point3d Position { get; set; }
        public RowsCollection Rows { get; private set; } = new RowsCollection();
        public ColumnsCollection Columns { get; private set; } = new ColumnsCollection();
        public CellCollection Cells { get; private set; } = new CellCollection();
        public List<CellRange> MergedRanges { get; private set; } = new List<CellRange>();

        public void SetSize(int rows, int columns)
        {
            Rows = new RowsCollection();
            Columns = new ColumnsCollection();
            Cells = new CellCollection { Items = new Cell[rows, columns] };
            for (int r = 0; r < rows; r++) Rows.Items.Add(new Row { Height = 1 });
            for (int c = 0; c < columns; c++) Columns.Items.Add(new Column { Width = 1 });
            for (int r = 0; r < rows; r++) for (int c = 0; c < columns; c++) Cells.Items[r, c] = new Cell();
            MergedRanges = new List<CellRange>();
        }

        public void SetRowHeight(double height) => Rows.Items.ForEach(r => r.Height = height);

        /// <summary>
        /// This stub only records the range in MergedRanges, while AutoCAD merges the cells so that
        /// the range shows as one cell.
        /// </summary>
        public void MergeCells(CellRange range) => MergedRanges.Add(range);

        /// <summary>
        /// The body is empty in this stub, so nothing is recomputed and the extents follow only the
        /// stored widths and heights. AutoCAD's GenerateLayout updates the table's layout.
        /// </summary>
        public void GenerateLayout() { }

        public override Extents3d GeometricExtents
        {
            get
            {
                var width = Columns.Items.Sum(c => c.Width);
                var height = Rows.Items.Sum(r => r.Height);
                return new Extents3d(new Point3d(Position.X, Position.Y - height, Position.Z), new Point3d(Position.X + width, Position.Y, Position.Z));
            }
        }
    }
}
