/*
 * Drives the parcel construction-table command through HostSession with a scripted drawing and a
 * scripted stream of dialog button names, field assignments and picked points, then reads back the
 * inserted table, the vertex tags and the layer colours. The first two cases go through the
 * dialog. The third builds CC_Options directly on a polyline opened by handle, and it calls
 * CalculateDirection before ProcessPolyline because the walk direction comes from the EST and PV
 * points.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Model.CC;
using Xunit;
using Table = Autodesk.AutoCAD.DatabaseServices.Table;

namespace Rendarex.Tests.SelneLor
{
    public class ConstructionTableTests
    {
        /// <summary>
        /// Closed four-vertex polyline with handle 2A on layer LOTE; relative to its first vertex
        /// the corners are (0,0), (100,0), (120,80) and (10,60), so the shoelace sum 8000 + 6400 =
        /// 14400 halves to the 7,200 m2 area asserted below.
        /// </summary>
        private const string Parcel = "layer LOTE 3\npline 2A LOTE closed 350000,6280000 350100,6280000 350120,6280080 350010,6280060\n";

        private static void RunCCMEX() => new Rendarex.SelneLor.Commands().ShowCCGRID();

        [Fact]
        public void DialogPicksParcelAndInsertsTableWithSidesAreaAndVertexTags()
        {
            // EST at vertex 1 and PV at vertex 2 give a forward walk; the script sets three
            // decimals and text sizes 2 and 3, and places the table at 350200,6280100.
            HostSession.Run(Parcel,
                "btn_selPolyline\n2A\nbtn_selEstPt\n350000,6280000\nbtn_selPV\n350100,6280000\n" +
                "fieldDecimalPoint=3\nfieldTextSize=2\nfieldLabeledTextSize=3\nbtn_InsertarCuadro\n350200,6280100\nbtn_Close\n",
                RunCCMEX);

            var table = HostSession.Entities().OfType<Table>().Single();
            Assert.Equal("C-ANOT-CUADRO-CONST", table.Layer);
            Assert.True(table.Position.IsEqualTo(new Point3d(350200, 6280100, 0)));
            Assert.Equal(9, table.Rows.Count);
            Assert.Equal(new[] { "LADO", "", "Rumbo", "DISTANCIA", "VERTICE", "COORDENADAS", "" }, HostSession.Row(table, 1));
            // Row 3 holds only the starting vertex, so the side and bearing columns stay blank;
            // rows 4 to 7 are the four sides, ending with the closing side back to vertex 1.
            Assert.Equal(new[] { "", "", "", "", "1", "6,280,000.000", "350,000.000" }, HostSession.Row(table, 3));
            Assert.Equal(new[] { "1", "2", "N 90°00'00.00\" E", "100.000", "2", "6,280,000.000", "350,100.000" }, HostSession.Row(table, 4));
            // Side 2→3 runs 20 east and 80 north: atan(20/80) = 14°02'10.48" and √6800 = 82.462,
            // padded to three integer digits as 082.462.
            Assert.Equal(new[] { "2", "3", "N 14°02'10.48\" E", "082.462", "3", "6,280,080.000", "350,120.000" }, HostSession.Row(table, 5));
            Assert.Equal(new[] { "3", "4", "S 79°41'42.55\" W", "111.803", "4", "6,280,060.000", "350,010.000" }, HostSession.Row(table, 6));
            Assert.Equal(new[] { "4", "1", "S 9°27'44.36\" W", "060.828", "1", "6,280,000.000", "350,000.000" }, HostSession.Row(table, 7));
            Assert.Equal("ÁREA: 7,200.000 m2", HostSession.Row(table, 8)[0]);
            var tags = HostSession.Entities().OfType<DBText>().ToList();
            // One tag per vertex, numbered from 1 in polyline order; the third sits on vertex 3
            // and takes the labelled text size 3.
            Assert.Equal(new[] { "1", "2", "3", "4" }, tags.Select(t => t.TextString));
            Assert.True(tags[2].Position.IsEqualTo(new Point3d(350120, 6280080, 0)) && tags[2].Height == 3 && tags[2].Layer == "C-ANOT-CC-VERT");
            Assert.Equal(new[] { "ByAci 7", "ByAci 1" }, new[] { "C-ANOT-CUADRO-CONST", "C-ANOT-CC-VERT" }.Select(HostSession.LayerColor).Select(c => c.ColorMethod + " " + c.ColorIndex));
        }

        [Fact]
        public void FailedPicksShowTheirMessagesAndTheDialogStaysUsable()
        {
            var drawing = Parcel + "pline 2B LOTE 0,0 10,0 10,10\nline 2C LOTE 0,0 5,5\n";
            var output = HostSession.Run(drawing,
                "btn_selPolyline\n2C\n2B\n" +          // a line is refused at the prompt, an open polyline by the dialog
                "btn_InsertarCuadro\n" +               // nothing picked yet: no table
                "btn_selPolyline\n2A\nbtn_selEstPt\n350001,6280000\n" +   // not a vertex
                "btn_selEstPt\n350000,6280000\nbtn_selPV\n350120,6280080\n" + // not next to EST
                "btn_selPV\n350010,6280060\nbtn_InsertarCuadro\n\n" +      // insertion point cancelled with Enter
                "btn_InsertarCuadro\n350200,6280100\n", RunCCMEX);

            Assert.Contains("El objeto seleccionado no es del tipo permitido.", output);
            Assert.Contains("[Mensaje] La polilínea no está cerrada.", output);
            Assert.Contains("[Mensaje] El punto no es un vértice de la polilínea.", output);
            Assert.Contains("[Mensaje] El PV debe ser el vértice siguiente o anterior al EST.", output);
            // EST 1 going backwards to PV at the last vertex: the table is still built after the failures.
            var table = HostSession.Entities().OfType<Table>().Single();
            // No decimal field is set in this run, so the table shows two decimals; side 1→4 runs
            // 10 east and 60 north, which gives N 9°27'44.36" E and 060.83.
            Assert.Equal(new[] { "1", "2", "N 9°27'44.36\" E", "060.83", "2", "6,280,060.00", "350,010.00" }, HostSession.Row(table, 4));
        }

        [Fact]
        public void BackwardWalkTakesArcLengthForArcSidesAndAddsArcSegmentToArea()
        {
            // A 100 x 100 square whose east side is a half circle bulging outwards (bulge 1).
            HostSession.Run("pline 2A 0 closed 350000,6280000 350100,6280000,1 350100,6280100 350000,6280100\n", "", () => { });
            Polyline pl;
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
                pl = (Polyline)db.GetObjectId(new Handle(0x2A)).GetObject(OpenMode.ForRead);
            // EST is vertex 2 and PV is vertex 1, the previous one, so the walk runs backwards.
            var options = new CC_Options { Pl = pl, PtEst = new Point3d(350100, 6280000, 0), PtPV = new Point3d(350000, 6280000, 0), NumOfDecimals = 3, VertexStartIndex = 1 };

            Assert.True(options.CalculateDirection());
            Assert.False(options.NextDirection);
            var rows = options.ProcessPolyline();
            Assert.Equal(new[] { "350,100.000", "350,000.000", "350,000.000", "350,100.000", "350,100.000" }, rows.Select(r => r.Data[6]));
            Assert.Equal(new[] { "", "S 90°00'00.00\" W", "N 0°00'00.00\" E", "N 90°00'00.00\" E", "S 0°00'00.00\" W" }, rows.Select(r => r.Data[2]));
            // The last side is the half circle of radius 50, traversed from vertex 3 back to
            // vertex 2, so its length is 50π = 157.080 rather than the 100 chord; its bearing S 0°
            // W is the chord's.
            Assert.Equal("157.080", rows[4].Data[3]);
            Assert.Equal("100.000", rows[3].Data[3]);
            // The square's 10,000 plus the half disc π·50²/2 = 3,926.991.
            Assert.Equal("ÁREA: 13,926.991 m2", options.AreaFormatted);
        }
    }
}
