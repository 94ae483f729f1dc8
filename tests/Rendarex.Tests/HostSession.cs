using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Table = Autodesk.AutoCAD.DatabaseServices.Table;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

// The host stand-in keeps one active document and reads standard input: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rendarex.Tests
{
    /// <summary>
    /// Runs a command as the host does: a drawing file opened as the active document, the user's
    /// answers on standard input, the command line's text captured.
    /// </summary>
    public static class HostSession
    {
        public static string Run(string drawing, string answers, Action command)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, drawing);
            Application.DocumentManager.Open(file);
            File.Delete(file);
            var stdin = Console.In;
            var stdout = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(answers));
            Console.SetOut(output);
            // Labels and tables are formatted in the current culture; the expectations are written in the invariant one.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                command();
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        /// <summary>The texts of a table row, cell by cell.</summary>
        public static string[] Row(Table table, int row) =>
            Enumerable.Range(0, table.Columns.Count).Select(c => table.Cells[row, c].TextString).ToArray();

        /// <summary>The colour of a layer of the drawing.</summary>
        public static Autodesk.AutoCAD.Colors.Color LayerColor(string name)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (db.TransactionManager.StartTransaction())
                return ((LayerTableRecord)((LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead))[name].GetObject(OpenMode.ForRead)).Color;
        }

        /// <summary>The entities of model space, or of paper space, after the command.</summary>
        public static List<Entity> Entities(bool paperSpace = false)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)(paperSpace ? db.PaperSpaceId : db.ModelSpaceId).GetObject(OpenMode.ForRead);
                return space.Cast<ObjectId>().Select(id => (Entity)id.GetObject(OpenMode.ForRead)).ToList();
            }
        }
    }
}
