// Example host (stand-in for the CAD host program):
//   Host.exe DRAWING PLUGIN.dll COMMAND     opens the drawing, loads the plug-in, runs the command
//                                           registered under that name (answers on standard input)
//                                           and prints the drawing's entities afterwards;
//   Host.exe subassembly ASSEMBLY.dll CLASS creates the subassembly class by name and calls its four
//                                           methods, as the host does with ProxyDllTemplate.tpl beside it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            if (args.Length == 3 && args[0] == "subassembly") return RunSubassembly(args[1], args[2]);
            if (args.Length == 3) return RunCommand(args[0], args[1], args[2]);
            Console.Error.WriteLine("usage: Host.exe DRAWING PLUGIN.dll COMMAND\n       Host.exe subassembly ASSEMBLY.dll CLASS");
            return 2;
        }

        private static int RunCommand(string drawing, string plugin, string command)
        {
            Application.DocumentManager.Open(drawing);
            var method = FindCommand(Assembly.LoadFrom(plugin), command);
            if (method == null)
            {
                Console.Error.WriteLine("Unknown command: " + command);
                return 2;
            }
            Console.WriteLine("Command: " + command);
            try
            {
                method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("\nCommand failed: " + e.InnerException);
            }
            PrintDrawing();
            return 0;
        }

        /// <summary>The method registered under the command's name; types that do not load here (WPF windows under Mono) are passed over.</summary>
        private static MethodInfo FindCommand(Assembly assembly, string command)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var type in types)
            {
                try
                {
                    var method = type.GetMethods().FirstOrDefault(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => string.Equals(a.GlobalName, command, StringComparison.OrdinalIgnoreCase)));
                    if (method != null) return method;
                }
                catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException) { }
            }
            return null;
        }

        private static int RunSubassembly(string assembly, string className)
        {
            var type = Assembly.LoadFrom(assembly).GetType(className, true);
            var subassembly = Activator.CreateInstance(type, true);
            foreach (var name in new[] { "Draw", "GetLogicalNames", "GetInputParameters", "GetOutputParameters" })
                type.GetMethod(name).Invoke(subassembly, null);
            return 0;
        }

        private static void PrintDrawing()
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var spaceId in new[] { db.ModelSpaceId, db.PaperSpaceId })
                {
                    var space = (BlockTableRecord)spaceId.GetObject(OpenMode.ForRead);
                    Console.WriteLine("\n" + space.Name + ":");
                    foreach (ObjectId id in space) Console.WriteLine("  " + Describe((Entity)id.GetObject(OpenMode.ForRead)));
                }
                tr.Commit();
            }
        }

        private static string N(double v) => v.ToString("0.####", CultureInfo.InvariantCulture);
        private static string P(Point3d p) => "(" + N(p.X) + "," + N(p.Y) + ")";
        private static string P(Point2d p) => "(" + N(p.X) + "," + N(p.Y) + ")";

        private static string Describe(Entity e)
        {
            var head = e.GetType().Name + " " + e.Handle + " layer=" + e.Layer + " ";
            switch (e)
            {
                case Line l: return head + P(l.StartPoint) + "-" + P(l.EndPoint);
                case DBPoint p: return head + P(p.Position);
                case DBText t: return head + P(t.Position) + " h=" + N(t.Height) + " rot=" + N(t.Rotation * 180 / Math.PI) + " \"" + t.TextString + "\"";
                case Viewport v: return head + "center=" + P(v.CenterPoint) + " " + N(v.Width) + "x" + N(v.Height) + " view=" + P(v.ViewCenter) + " viewHeight=" + N(v.ViewHeight);
                case Polyline pl:
                    var vertices = Enumerable.Range(0, pl.NumberOfVertices).Select(i => P(pl.GetPoint2dAt(i)) + (pl.GetBulgeAt(i) != 0 ? "b" + N(pl.GetBulgeAt(i)) : ""));
                    return head + (pl.Closed ? "closed " : "") + string.Join(" ", vertices) + (pl.Closed ? " area=" + N(pl.Area) : "");
                case Table tb:
                    var text = head + "at " + P(tb.Position) + " " + tb.Rows.Count + "x" + tb.Columns.Count
                             + " widths=" + string.Join(",", Enumerable.Range(0, tb.Columns.Count).Select(c => N(tb.Columns[c].Width)))
                             + " merged=" + string.Join(" ", tb.MergedRanges);
                    for (int r = 0; r < tb.Rows.Count; r++)
                        text += "\n    row " + r + ": " + string.Join(" | ", Enumerable.Range(0, tb.Columns.Count).Select(c => tb.Cells[r, c].TextString.Replace("\n", " / ")));
                    return text;
                default: return head.TrimEnd();
            }
        }
    }
}
