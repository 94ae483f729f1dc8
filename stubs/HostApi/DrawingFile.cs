// Part of the host stand-in: a drawing read from a small plain file that a user can write.
// One entity per line; # starts a comment; texts with spaces go in double quotes; H is a hex handle
// (or - for the next free one); points are x,y:
//   layer NAME [colour]
//   space model|paper                   following entities go there; the last one is current on open
//   line H LAYER x,y x,y
//   pline H LAYER [closed] x,y[,bulge] x,y[,bulge] ...
//   point H LAYER x,y
//   text H LAYER x,y HEIGHT "TEXT"
//   viewport H LAYER cx,cy WIDTH HEIGHT viewcx,viewcy VIEWHEIGHT   (a window on the model, in paper units)
// and the civil objects (see DrawingFile.Civil.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class DocumentCollection
    {
        /// <summary>Opens a drawing file and makes it the active document.</summary>
        public Document Open(string fileName)
        {
            var db = new Database();
            var reader = new DrawingFile(db);
            var number = 0;
            foreach (var raw in File.ReadAllLines(fileName))
            {
                number++;
                var tokens = DrawingFile.Tokens(raw);
                if (tokens.Count == 0) continue;
                try { reader.Read(tokens); }
                catch (Exception e) { throw new InvalidDataException(string.Format("{0}:{1}: {2}", fileName, number, e.Message), e); }
            }
            var doc = new Document(Path.GetFileName(fileName), db);
            MdiActiveDocument = doc;
            return doc;
        }
    }

    internal sealed partial class DrawingFile
    {
        private readonly Database db;
        private BlockTableRecord space;

        public DrawingFile(Database database)
        {
            db = database;
            space = (BlockTableRecord)db.ModelSpaceId.Resolve();
        }

        public static List<string> Tokens(string line)
        {
            var hash = line.IndexOf('#');
            if (hash >= 0 && line.Substring(0, hash).Count(c => c == '"') % 2 == 0) line = line.Substring(0, hash);
            return Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                        .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        }

        public void Read(List<string> t)
        {
            switch (t[0].ToLowerInvariant())
            {
                case "layer": Layer(t[1], t.Count > 2 ? short.Parse(t[2], CultureInfo.InvariantCulture) : (short)7); break;
                case "space":
                    db.CurrentSpaceId = t[1].ToLowerInvariant() == "paper" ? db.PaperSpaceId : db.ModelSpaceId;
                    space = (BlockTableRecord)db.CurrentSpaceId.Resolve();
                    break;
                case "line": Append(t, new Line(P3(t[3]), P3(t[4]))); break;
                case "point": Append(t, new DBPoint(P3(t[3]))); break;
                case "text": Append(t, new DBText { Position = P3(t[3]), Height = Num(t[4]), TextString = t[5] }); break;
                case "viewport":
                    Append(t, new Viewport { CenterPoint = P3(t[3]), Width = Num(t[4]), Height = Num(t[5]), ViewCenter = P2(t[6]), ViewHeight = Num(t[7]) });
                    break;
                case "pline":
                    var pl = new Polyline { Closed = t[3].ToLowerInvariant() == "closed" };
                    foreach (var v in t.Skip(pl.Closed ? 4 : 3))
                    {
                        var n = HostConsole.Numbers(v, ',') ?? throw new FormatException("bad vertex " + v);
                        pl.AddVertexAt(pl.NumberOfVertices, new Point2d(n[0], n[1]), n.Length > 2 ? n[2] : 0, 0, 0);
                    }
                    Append(t, pl);
                    break;
                default:
                    if (!ReadCivil(t)) throw new FormatException("unknown entry " + t[0]);
                    break;
            }
        }

        partial void ReadCivilEntry(List<string> t, ref bool done);

        private bool ReadCivil(List<string> t)
        {
            var done = false;
            ReadCivilEntry(t, ref done);
            return done;
        }

        private void Layer(string name, short color)
        {
            var table = (LayerTable)db.LayerTableId.Resolve();
            if (!table.Has(name)) table.Add(new LayerTableRecord { Name = name, Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, color) });
        }

        /// <summary>Adds the entity with the handle and layer of the line to the current space.</summary>
        private void Append(List<string> t, Entity entity)
        {
            Layer(t[2], 7);
            space.AppendEntity(entity, t[1] == "-" ? 0 : long.Parse(t[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            entity.Layer = t[2];
        }

        private static double Num(string s) => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        private static Point2d P2(string s)
        {
            var n = HostConsole.Numbers(s, ',');
            if (n == null || n.Length < 2) throw new FormatException("bad point " + s);
            return new Point2d(n[0], n[1]);
        }

        private static Point3d P3(string s)
        {
            var p = P2(s);
            return new Point3d(p.X, p.Y, 0);
        }
    }
}
