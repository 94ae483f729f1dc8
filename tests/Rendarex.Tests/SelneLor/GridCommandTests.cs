/*
 * Runs the grid command under HostSession with scripted corner points, spacing and label format,
 * then checks the lines, coordinate labels and layer colour it leaves in model space or paper
 * space. The inputs are consumed in order, so ending the stream early acts as cancelling the
 * remaining prompts.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Rendarex.Tests.SelneLor
{
    public class GridCommandTests
    {
        private static void RunGrid() => new Rendarex.SelneLor.Commands().CreateGrid();

        [Fact]
        public void ModelSpaceGridDrawsLinesAndLabelsAcrossTheWindow()
        {
            // Spacing on Enter is 20; a 70-unit height rounds to 4 rows, so the grid reaches y = 80.
            HostSession.Run("", "0,0\n100,70\n\nNE\n", RunGrid);

            var lines = HostSession.Entities().OfType<Line>().ToList();
            var texts = HostSession.Entities().OfType<DBText>().ToList();
            // Five horizontal lines for y = 0 to 80 and six vertical ones for x = 0 to 100, at
            // spacing 20.
            Assert.Equal(5 + 6, lines.Count);
            Assert.All(lines.Concat<Entity>(texts), e => Assert.Equal("C-Reticula-UTM", e.Layer));
            Assert.Contains(lines, l => l.StartPoint.IsEqualTo(new Point3d(0, 80, 0)) && l.EndPoint.IsEqualTo(new Point3d(100, 80, 0)));
            Assert.Contains(lines, l => l.StartPoint.IsEqualTo(new Point3d(100, 0, 0)) && l.EndPoint.IsEqualTo(new Point3d(100, 80, 0)));
            // The NE format labels northings with N= along the left edge, unrotated, and eastings
            // with E= along the bottom, rotated a quarter turn.
            var north = texts.Single(t => t.TextString == "N= 20.00");
            Assert.True(north.Position.IsEqualTo(new Point3d(0, 20, 0)) && north.Rotation == 0 && north.Height == 1);
            var east = texts.Single(t => t.TextString == "E= 40.00");
            Assert.True(east.Position.IsEqualTo(new Point3d(40, 0, 0)) && east.Rotation == Math.PI / 2);
            var color = HostSession.LayerColor("C-Reticula-UTM");
            Assert.True(color.ColorMethod == ColorMethod.ByAci && color.ColorIndex == 8);
        }

        [Fact]
        public void CancelledFormatKeepsXYAndCancelledCornerDrawsNothing()
        {
            // Spacing 10, then no answer to the format prompt, so the labels fall back to X= and
            // Y=.
            HostSession.Run("", "0,0\n30,30\n10\n", RunGrid);
            Assert.Contains(HostSession.Entities().OfType<DBText>(), t => t.TextString == "Y= 30.00");
            Assert.Contains(HostSession.Entities().OfType<DBText>(), t => t.TextString == "X= 10.00");

            // Only the first corner is given, so the command ends without drawing anything.
            HostSession.Run("", "0,0\n", RunGrid);
            Assert.Empty(HostSession.Entities());
        }

        [Fact]
        public void PaperSpaceGridDrawsPlusMarksLabelledInModelCoordinates()
        {
            // The viewport is 280 x 190 on the sheet and shows 950 model units of height: 0.2 paper
            // units per model unit. Every prompt takes its default.
            const string layout = "space paper\nviewport 50 VPORTS 150,105 280 190 350500,6280500 950\n";
            // 50 picks the viewport by its handle; the five Enters accept each offered default.
            var output = HostSession.Run(layout, "50\n\n\n\n\n", RunGrid);

            // The prompts offer 140 and the start point 349860, 6279980 as defaults.
            Assert.Contains("<140>", output);
            Assert.Contains("<349860>", output);
            Assert.Contains("<6279980>", output);
            var paper = HostSession.Entities(paperSpace: true);
            var texts = paper.OfType<DBText>().ToList();
            // 140 model units are 28 paper units from the sheet corner (10,10): 9 columns and 6 rows fit.
            Assert.Equal(10 * 7 * 2, paper.OfType<Line>().Count());
            Assert.Equal(10 + 7, texts.Count);
            var x = texts.Single(t => t.TextString == "X= 350,000.00");
            // 350,000 lies 140 model units from 349860, which is 140 × 0.2 = 28 paper units right
            // of the sheet corner x = 10, hence 38.
            Assert.True(x.Position.IsEqualTo(new Point3d(38, 10, 0)));
            var y = texts.Single(t => t.TextString == "Y= 6,280,120.00");
            Assert.True(y.Position.IsEqualTo(new Point3d(10, 38, 0)));
            // Each grid crossing is a plus made of two short lines; this is the horizontal arm,
            // reaching 0.7 to each side of (38,38).
            Assert.Contains(paper.OfType<Line>(), l => l.StartPoint.IsEqualTo(new Point3d(37.3, 38, 0)) && l.EndPoint.IsEqualTo(new Point3d(38.7, 38, 0)));
            // Nothing is added to model space.
            Assert.Empty(HostSession.Entities());

            // The same viewport elsewhere on the sheet holds the same marks.
            HostSession.Run(layout.Replace("150,105", "450,305"), "50\n\n\n\n\n", RunGrid);
            Assert.Equal(10 * 7 * 2, HostSession.Entities(paperSpace: true).OfType<Line>().Count());
        }
    }
}
