/*
 * Exercises the Civil commands. It builds the alignment table from a scripted alignment, calls
 * CC_Aligment_Options.ProcessAligment directly on an alignment opened by handle, and checks that a
 * non-alignment pick is refused. It also runs the grid and parcel table commands through the Civil
 * Commands class. Stations print as thousands + remainder, counted from the start station given in
 * the script.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Rendarex.SelneLor.Civil.Model;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Commands = Rendarex.SelneLor.Civil.Commands;
using Table = Autodesk.AutoCAD.DatabaseServices.Table;

namespace Rendarex.Tests.SelneLorCivil
{
    public class CivilCommandTests
    {
        // East 150 m, a 150 m radius arc turning 90° left at the PI (station 1+300), then north 250 m.
        private const string LineArcLine = "alignment 100 0 \"Eje\" 1000 350000,6280000 350300,6280000,150 350300,6280400\n";

        [Fact]
        public void AlignmentTableListsStationsAzimuthsArcDataAndLength()
        {
            // Polyline 2A is refused at the alignment prompt and 100 is picked next; the Azimut
            // choice gives the bearing column the title Az.
            HostSession.Run(LineArcLine + "pline 2A 0 closed 0,0 10,0 10,10\n",
                "btn_selPolyline\n2A\n100\nlistRumboAzi=Azimut\nfieldTextSize=2\nbtn_InsertarCuadro\n351000,6280000\nbtn_Close\n",
                () => new Commands().ShowCC_Civil());

            var table = HostSession.Entities().OfType<Table>().Single();
            Assert.True(table.Position.IsEqualTo(new Point3d(351000, 6280000, 0)));
            Assert.Equal(new[] { "Alineamiento", "", "Az", "Dist.", "Vértice", "Coordenadas", "" }, HostSession.Row(table, 1));
            Assert.Equal(new[] { "", "", "", "", "PST=1+000.00", "6,280,000.00", "350,000.00" }, HostSession.Row(table, 3));
            Assert.Equal(new[] { "PST=1+000.00", "PC=1+150.00", "90°00'00.00\"", "150.00", "PC=1+150.00", "6,280,000.00", "350,150.00" }, HostSession.Row(table, 4));
            // The arc row packs arc length, chord and tangent into one distance cell and adds the
            // PI station under the PT; its azimuth of 45° is the chord direction, halfway between
            // east and north.
            Assert.Equal(new[] { "PC=1+150.00", "PT=1+385.62", "45°00'00.00\"", "235.62\nLc = 212.13\nST = 150.00", "PT=1+385.62\nPI=1+300.00", "6,280,150.00", "350,300.00" }, HostSession.Row(table, 5));
            Assert.Equal(new[] { "PT=1+385.62", "PST=1+635.62", "0°00'00.00\"", "250.00", "PST=1+635.62", "6,280,400.00", "350,300.00" }, HostSession.Row(table, 6));
            // 150 + 235.62 + 250 = 635.62.
            Assert.Equal("LONGITUD: 635.62 m", HostSession.Row(table, 7)[0]);
        }

        [Fact]
        public void RowsOfEachElementCarryStationTypesChordTangentAndPI()
        {
            // A straight, a simple arc, a straight, a spiral-curve-spiral group and a last straight.
            HostSession.Run("alignment 100 0 \"Eje\" 0 0,0 300,0,150 500,250,200,40 500,600\n", "", () => { });
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (db.TransactionManager.StartTransaction())
            {
                var options = new CC_Aligment_Options { Axi = (Alignment)db.GetObjectId(new Handle(0x100)).GetObject(OpenMode.ForRead), NumOfDecimals = 3 };
                var rows = options.ProcessAligment();

                // One start row plus one row per straight or curve group: five elements give six
                // rows.
                Assert.Equal(6, rows.Count);
                // The start row has no chord and no previous station, and it sits at station 0.
                Assert.True(double.IsNaN(rows[0].Cuerda) && double.IsNaN(rows[0].Est) && rows[0].V == 0);
                Assert.Equal("PST PC PT PC PT", string.Join(" ", rows.Skip(1).Select(r => r.StartStation)));
                Assert.Equal("PC PT PC PT PST", string.Join(" ", rows.Skip(1).Select(r => r.EndStation)));
                Assert.True(double.IsNaN(rows[1].Cuerda) && double.IsNaN(rows[3].Cuerda) && double.IsNaN(rows[5].Cuerda));
                // The simple arc: tangent 150·tan(Δ/2) with Δ = atan(250/200), its chord, and the PI 300 m from the start.
                var delta = Math.Atan2(250, 200);
                Assert.Equal(150 * Math.Tan(delta / 2), rows[2].ST, 9);
                Assert.Equal(2 * 150 * Math.Sin(delta / 2), rows[2].Cuerda, 9);
                Assert.Equal(300, rows[2].PI, 9);
                // Each row's Est repeats the previous row's Pv, which chains the rows along the
                // alignment.
                Assert.Equal(rows[1].Pv, rows[2].Est);
                Assert.Equal(rows[2].Pv, rows[3].Est);
                // The spiral group is a curve too; its rows end on the alignment's last point.
                Assert.False(double.IsNaN(rows[4].Cuerda));
                Assert.Equal(options.Axi.Length, rows[5].V, 9);
                Assert.Equal(new[] { 500.0, 600 }, new[] { rows[5].X, rows[5].Y });
                Assert.Equal("LONGITUD: " + options.Axi.Length.ToString("N3", System.Globalization.CultureInfo.InvariantCulture) + " m", options.LengthFormatted);
            }
        }

        [Fact]
        public void WrongEntityPickedForAnAlignmentIsRefusedWithItsMessage()
        {
            // The second answer is empty, so after the polyline is refused nothing is picked and
            // the insert button builds no table.
            var output = HostSession.Run(LineArcLine + "pline 2A 0 closed 0,0 10,0 10,10\n", "btn_selPolyline\n2A\n\nbtn_InsertarCuadro\n0,0\n",
                () => new Commands().ShowCC_Civil());

            Assert.Contains("El objeto seleccionado no es del tipo permitido.", output);
            Assert.Empty(HostSession.Entities().OfType<Table>());
        }

        [Fact]
        public void GridAndParcelTableRunThroughTheCivilCommands()
        {
            HostSession.Run("", "0,0\n40,40\n20\n\n", () => new Commands().CreateGrid());
            // A 40 × 40 window at spacing 20 gives three lines each way.
            Assert.Equal(6, HostSession.Entities().OfType<Line>().Count());

            // Alignment 100 is refused by the parcel table's pick, then triangle 2A is taken; its
            // area is 100·100/2 = 5,000.
            var output = HostSession.Run(LineArcLine + "pline 2A 0 closed 350000,6280000 350100,6280000 350100,6280100\n",
                "btn_selPolyline\n100\n2A\nbtn_selEstPt\n350000,6280000\nbtn_selPV\n350100,6280000\nbtn_InsertarCuadro\n350200,6280000\n",
                () => new Commands().ShowCC());
            Assert.Contains("El objeto seleccionado no es del tipo permitido.", output);
            // Row 7 is the area row here: the header is at row 1, the start vertex at row 3 and
            // the three sides at rows 4 to 6.
            Assert.Equal("ÁREA: 5,000.00 m2", HostSession.Entities().OfType<Table>().Single().Cells[7, 0].TextString);
        }
    }
}
