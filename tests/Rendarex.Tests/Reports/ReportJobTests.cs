using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;
using Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.Runtime;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Rendarex.Tests.Reports
{
    /// <summary>
    /// The report commands below their windows: the objects a command gathers from the drawing go
    /// through the row builders and CLReportBuilder with the window's controller, as its Ok button does.
    /// </summary>
    public class ReportJobTests
    {
        /// <summary>
        /// AssertHeaders looks for road, month and year, Dm and ADm in every report's header.
        /// Sector is set but never looked for.
        /// </summary>
        private static readonly CLReportHeaders Headers = new CLReportHeaders { Month = "12", Year = 2026, Road = "Ruta 5", Sector = "Norte", Dm = "1000", ADm = "1635" };

        private static T Open<T>(string drawing, long handle) where T : DBObject
        {
            // An empty command is enough, because Run opens the drawing before calling it and the
            // document stays active for the lookup below.
            HostSession.Run(drawing, "", () => { });
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (db.TransactionManager.StartTransaction())
                return (T)db.GetObjectId(new Handle(handle)).GetObject(OpenMode.ForRead);
        }

        private static string Html<T>(Type controller, Func<object, IEnumerable<T>> rows, object selected)
        {
            // Each row function receives the selection as an object and casts it back, so this one
            // helper serves alignments, profiles and the earth-cubication argument array.
            var builder = new CLReportBuilder<T>(controller) { CreateHeaders = () => Headers, GetReportData = rows };
            builder.CreateReport(selected);
            return string.Join("\n", builder.Report.HTML);
        }

        private static string Cells(params string[] values) =>
            string.Concat(values.Select(v => v.StartsWith("<") ? v : "<td class=\"tg-baqh-none-center\">" + v + "</td>"));

        private static void AssertHeaders(string html)
        {
            Assert.Contains("CAMINO: Ruta 5", html);
            Assert.Contains("Dm: 1000", html);
            Assert.Contains("ADm: 1635", html);
            Assert.Contains("FECHA: 12 / 2026", html);
            // No '$' left in the HTML means every template placeholder was replaced.
            Assert.DoesNotContain("$", html);
        }

        [Fact]
        public void RectasCurvasReportHasStartVertexAndEndRowsOfTwoStraightsAndAnArc()
        {
            // East 150 m, a 150 m radius arc turning 90° left at the PI (station 1300), then north 250 m.
            var alignment = Open<Alignment>("alignment 100 0 \"Eje\" 1000 350000,6280000 350300,6280000,150 350300,6280400\n", 0x100);

            // The PI lies 300 m from the start, and a 90° turn with radius 150 has tangents of
            // 150·tan 45° = 150. So the straights are 300 − 150 = 150 and 400 − 150 = 250, and the
            // arc is 150·π/2 = 235.619. V-1 sits at station 1000 + 300, and the end at 1000 + 150
            // + 235.619 + 250 = 1635.619.
            var html = Html(typeof(RectasCurvasController), data => CivilUtils.GetRectaCurvaRows(data as Alignment), alignment);

            AssertHeaders(html);
            Assert.Contains(Cells("INICIO", "0.000", "150.000", "", "", "", "", "150.000", "1,000.000", ""), html);
            Assert.Contains(Cells("V-1", "300.000", "300.000", "150.000", "", "150.000", "235.619", "", "1,300.000", ""), html);
            Assert.Contains(Cells("FIN", "100.000", "250.000", "", "", "", "", "250.000", "1,635.619", ""), html);
            // The vertex row has to come before FIN, and FIN has to lie inside the table.
            Assert.True(html.IndexOf(">V-1<") < html.IndexOf(">FIN<") && html.IndexOf("</table>") > html.IndexOf(">FIN<"));
        }

        [Fact]
        public void RectaCurvaDistancesFollowTheVertexPolygonAndAnOpeningArcIsTakenToo()
        {
            // A straight, an arc, a 320.156 m side with a straight between the curves, an arc and a last straight.
            var rows = Open<Alignment>("alignment 100 0 \"Eje\" 0 0,0 300,0,150 500,250,200 500,600\n", 0x100).GetRectaCurvaRows();
            Assert.Equal(new[] { "INICIO", "V-1", "V-2", "FIN" }, rows.Select(r => r.VertexName));
            // Distance follows the vertex polygon rather than the built path: 300 to the first PI,
            // then 300 + √(200² + 250²) = 620.156 to the second.
            Assert.Equal(300, rows[1].Distance, 6);
            Assert.Equal(300 + Math.Sqrt(200 * 200 + 250 * 250), rows[2].Distance, 6);

            // The arc's tangent (150) reaches back to the first point: there is no opening straight.
            rows = Open<Alignment>("alignment 100 0 \"Eje\" 0 0,0 150,0,150 150,300\n", 0x100).GetRectaCurvaRows();
            // With no opening straight, the INICIO row is left out and the list starts at V-1.
            Assert.Equal(new[] { "V-1", "FIN" }, rows.Select(r => r.VertexName));
        }

        [Fact]
        public void KFactorDividesTheArcByItsChangeOfGradeAndSlopeRowsAddToTheHtml()
        {
            // Grades of +2 % and -3 % on the tangents: a change of 5.
            var arc = Open<Alignment>("alignment 100 0 \"Eje\" 0 0,0 100,2,1000 200,-1\n", 0x100).Entities.OfType<AlignmentArc>().Single();
            arc.CalculateKFactor(out double k);
            // K is the curve length over the change of grade in percent, here 2 − (−3) = 5.
            Assert.Equal(arc.Length / 5, k, 6);

            var row = SlopeElementRow.LastRow(100, 250);
            // AddSlopeElementRow appends the row's HTML to the string it is called on.
            Assert.Equal("<table>" + row.ToHTMLFormat(), "<table>".AddSlopeElementRow(row));
        }

        [Fact]
        public void SlopeElementsReportHasTangentsAndEveryKindOfVerticalCurve()
        {
            // The grades between the PVIs are 5/250 = 2 %, −7/250 = −2.8 %, 3/150 = 2 % and −1/150
            // ≈ −0.667 %.
            var profile = Open<Profile>("profile 110 0 \"Rasante\" 0,100 250,105,120 500,98,60,40 650,101,50,circular 800,100\n", 0x110);

            var html = Html(typeof(SlopeElementsController), data => CivilUtils.GetSlopeElementRows(data as Profile), profile);

            AssertHeaders(html);
            const string at = "<td class=\"tg-baqh-none-center\" colspan=\"2\">";
            Assert.Contains(Cells("INICIO", "", at + "0.000</td>", "", "", "", "", "", "100.000"), html);
            // The tangent row carries the 2 % grade and its 190 m length from the start to PC1.
            Assert.Contains(Cells("", "", at + "</td>", "", "", "", "2.000", "190.000", ""), html);
            // PC1 is half the 120 m curve before the PVI, at 190 with elevation 100 + 0.02·190 =
            // 103.8. FC1 is 60 m after the PVI, at 105 − 0.028·60 = 103.32.
            Assert.Contains(Cells("", "PC1", at + "190.000</td>", "", "", "", "", "", "103.800"), html);
            // K is length over change of grade. V-1 gets 120 / 4.8 = 25 in one column, V-3 gets
            // 100 / 4.8 = 20.833 in the next, and V-5 gets 49.997 / 2.667 ≈ 18.749 in the first
            // again.
            Assert.Contains(Cells("V-1", "", at + "250.000</td>", "120.000", "25.000", "", "", "", "105.000"), html);
            Assert.Contains(Cells("", "FC1", at + "310.000</td>", "", "", "", "", "", "103.320"), html);
            // The asymmetric parabola (60 m + 40 m) and the circular curve are sag and crest curves.
            Assert.Contains(Cells("V-3", "", at + "500.000</td>", "100.000", "", "20.833", "", "", "98.000"), html);
            Assert.Contains(Cells("V-5", "", at + "650.000</td>", "49.997", "18.749", "", "", "", "101.000"), html);
            Assert.Contains(Cells("FIN", "", at + "800.000</td>", "", "", "", "", "", "100.000"), html);
        }

        [Fact]
        public void EarthCubicationGathersSpaceObjectsAndReportsVolumesByAverageEndArea()
        {
            var drawing = string.Join("\n",
                "alignment 100 0 \"Eje\" 0 0,0 100,0",
                "samplelinegroup 120 0 \"Grupo\"",
                "sampleline 123 0 \"40\" 120 40", "sampleline 121 0 \"0\" 120 0", "sampleline 122 0 \"20\" 120 20",
                "material 120 \"Terreno\" 0:10:0 20:12:2 40:8:6",
                "samplelinegroup 150 0 \"Sin materiales\"",
                "corridor 130 0 \"Obra\"",
                "masshaulview 140 0 \"Masa\" 120", "");
            // The sample lines are listed out of station order (40, 0, 20), and the assertions
            // below expect them back sorted by station.
            HostSession.Run(drawing, "", () => { });
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            var corridors = new List<EntityNameItem>();
            var alignments = new List<EntityNameItem>();
            var groups = new List<EntityNameItem>();
            var materials = new Dictionary<ObjectId, string[]>();
            var massHauls = new Dictionary<ObjectId, EntityNameItem[]>();
            string html;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead);
                CommandUtils.CollectEarthCubicationSources(space, corridors, alignments, groups, materials, massHauls);

                var group = groups.Single(g => g.Name == "Grupo");
                Assert.Equal(new[] { "Obra" }, corridors.Select(c => c.Name));
                Assert.Equal(new[] { "Eje" }, alignments.Select(a => a.Name));
                Assert.Equal(new[] { 0.0, 20, 40 }, ((List<SampleLine>)group.Extra).Select(l => l.Station));
                // Materials and mass-haul views are keyed by the sample-line group's id, and a
                // group with no material gets no key at all.
                Assert.Equal(new[] { "Terreno" }, materials[group.Entity.Id]);
                Assert.False(materials.ContainsKey(groups.Single(g => g.Name == "Sin materiales").Entity.Id));
                Assert.Equal(new[] { "Masa" }, massHauls[group.Entity.Id].Select(m => m.Name));

                html = Html(typeof(EarthCubicationController),
                            data => CivilUtils.GetEarthCubicationRows((data as object[])[0] as EntityNameItem, (data as object[])[1] as Alignment, (data as object[])[2] as string),
                            new object[] { group, alignments[0].Entity, "Terreno" });
            }

            AssertHeaders(html);
            const string two = "<td class=\"tg-baqh-none-center\" colspan=\"2\">";
            // Volumes come from average end areas. For the first quantity, 0 to 20 adds (10 +
            // 12)/2·20 = 220, then (12 + 8)/2·20 = 200, for 420 in all. The second quantity gives
            // (0 + 2)/2·20 = 20 and (2 + 6)/2·20 = 80, for 100.
            Assert.Contains(Cells("0.000", two + "0.000</td>", "10.000", "0.000", "0.000", two + "0.000</td>", "0.000", "0.000"), html);
            Assert.Contains(Cells("20.000", two + "20.000</td>", "12.000", "220.000", "220.000", two + "2.000</td>", "20.000", "20.000"), html);
            Assert.Contains(Cells("40.000", two + "20.000</td>", "8.000", "200.000", "420.000", two + "6.000</td>", "80.000", "100.000"), html);
        }

        [Fact]
        public void SnoopedAlignmentPropertiesNestObjectsInTheJson()
        {
            var alignment = Open<Alignment>("alignment 100 0 \"Eje 1\" 0 0,0 100,0 100,50\n", 0x100);

            // Nested objects become nested JSON. Entities holds the two straights (0,0 to 100,0 to
            // 100,50), and Length is 100 + 50.
            var json = CommandUtils.GetProperties(null, alignment);

            Assert.Equal("Eje 1", (string)json["Name"]);
            Assert.Equal(150.0, (double)json["Length"]);
            Assert.Equal(2, (int)json["Entities"]["Count"]);
            Assert.Equal(100.0, (double)json["GeometricExtents"]["MaxPoint"]["X"]);
        }

        [Fact]
        public void PrintReportWritesTheReportFolderWhereTemplatesOnDiskComeFirst()
        {
            var output = HostSession.Run("", "", () => new Commands().PrintReport());

            var folder = new HtmlReport("RectasCurvasView.html").ReportFolder;
            // The command writes only the folder path, with no prompt or newline around it.
            Assert.Equal(folder, output);
            Assert.EndsWith(Path.Combine("View", "Reports"), folder);
            Directory.CreateDirectory(folder);
            var onDisk = Path.Combine(folder, "SlopeElementsView.html");
            var existed = File.Exists(onDisk);
            var saved = existed ? File.ReadAllText(onDisk) : null;
            try
            {
                // A file in the report folder under a template's name takes the place of the
                // built-in template, so the controller's HTML becomes that file's single line.
                File.WriteAllText(onDisk, "<p>$rows</p>");
                Assert.Equal(new[] { "<p>$rows</p>" }, new SlopeElementsController().HTML);
            }
            finally
            {
                // The earlier file is written back, or the test's file deleted. The check after it
                // shows that the template with the $rows placeholder is in use again.
                if (existed) File.WriteAllText(onDisk, saved); else File.Delete(onDisk);
            }
            Assert.Contains("$rows", string.Join("\n", new SlopeElementsController().HTML));
        }

        [Fact]
        public void MissingTemplateAndIncompleteBuilderAreRefused()
        {
            // The unknown template's name appears in the message.
            Assert.Contains("Otro.html", Assert.Throws<Exception>(() => new HtmlReport("Otro.html")).Message);
            var builder = new CLReportBuilder<RectaCurvaRow>(typeof(RectasCurvasController));
            // With neither CreateHeaders nor GetReportData set, CreateReport throws instead of
            // building.
            Assert.Equal("El reporte esta incompleto, no se puede crear un reporte", Assert.Throws<Exception>(() => builder.CreateReport(null)).Message);
        }
    }
}
