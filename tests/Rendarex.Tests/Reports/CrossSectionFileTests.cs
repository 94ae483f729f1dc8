/*
 * Checks the cross-section entries without their window. Test files are written to the temp folder
 * and parsed by VFParser and CSVVFParser. Describe flattens each resulting entry into one string,
 * so a whole parse compares as a list. The first test also parses again under a decimal-comma
 * culture. The second expects exceptions with fixed Spanish messages, and the third builds a
 * station and a distance through ReportUtils and AddDistance.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Rendarex.TelriTec.Reports.Core.Controller;
using Rendarex.TelriTec.Reports.Core.Model;
using Xunit;

namespace Rendarex.Tests.Reports
{
    /// <summary>
    /// The cross-section editor below its window: the files its Open button parses, and the entries
    /// its Station and Distance buttons add.
    /// </summary>
    public class CrossSectionFileTests
    {
        private static string Write(string extension, string content)
        {
            // A new GUID name keeps the files of different tests and runs apart.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Station entries have no parent and print as st&lt;station&gt;@&lt;elevation&gt;.
        /// Distance entries print d and end with their parent's station. A negative offset shows as
        /// L with a positive distance, so -3.5 becomes L:3.5.
        /// </summary>
        private static string Describe(VFEntry e) =>
            string.Format("{0}:{1}:{2}:{3}:{4}", e.Parent == null ? "st" + e.Station + "@" + e.Elevation : "d", e.LeftOrientation ? "L" : "R", e.Distance, e.Desnivel, e.Parent?.Station);

        [Fact]
        public void VFAndCsvFilesParseIntoStationsWithTheirDistances()
        {
            // VF: number, station, elevation, then level difference and signed offset pairs (a zero offset is skipped).
            var vf = new VFParser(Write(".VF", "1 0 100.5 0.5 -3.5 0.2 4 0.1 0\n2 0 100.5 0 0 -0.3 6\n\n3 20 101 -0.4 -2\n"));
            vf.Parse();
            // The file's second line repeats station 0, so its distance joins the first station
            // instead of opening a new one, and the blank line adds nothing.
            Assert.Equal(new[] { "st0@100.5:L:0:0:", "d:L:3.5:0.5:0", "d:R:4:0.2:0", "d:R:6:-0.3:0", "st20@101:L:0:0:", "d:L:2:-0.4:20" }, vf.Content.Select(Describe));

            // CSV: a header line, then station, elevation, signed offset and level difference.
            var csv = new CSVVFParser(Write(".CSV", "station,elev,offset,desnivel\n0,100.5,-3.5,0.5\n0,100.5,4,0.2\n20,101,-2,-0.4\n"));
            csv.Parse();
            // Unlike VF, a CSV station entry carries its first row's offset and level difference
            // (L:3.5:0.5). Every row, that first one included, also appears as a distance.
            Assert.Equal(new[] { "st0@100.5:L:3.5:0.5:", "d:L:3.5:0.5:0", "d:R:4:0.2:0", "st20@101:L:2:-0.4:", "d:L:2:-0.4:20" }, csv.Content.Select(Describe));

            // A culture with decimal commas reads the files' decimal points the same way.
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 100,5 for 100.5, so this re-parse shows that the parsers do not read
            // with the current culture. The finally restores the culture for the tests that
            // follow.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                vf.Parse();
                csv.Parse();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("st0@100.5:L:0:0:", Describe(vf.Content[0]));
            Assert.Equal("st0@100.5:L:3.5:0.5:", Describe(csv.Content[0]));
        }

        [Fact]
        public void UnreadableLinesAndMissingFilesAreReported()
        {
            var vf = new VFParser(Write(".VF", "1 0 100 0 -3\n2 x 100 0 -3\n"));
            // The non-numeric station on the second line is what names that line in the message.
            Assert.Equal("Error al interpretar el valor en la línea 2 del archivo", Assert.Throws<Exception>(() => vf.Parse()).Message);
            var csv = new CSVVFParser(Write(".CSV", "header\n0,100,-3,0.5,\n0,100,-3\n"));
            Assert.Equal("Error al interpretar el valor en la línea 3 del archivo", Assert.Throws<Exception>(() => csv.Parse()).Message);
            // A missing file is refused by the constructor itself, before any Parse call.
            Assert.Equal("No se encontró el archivo.", Assert.Throws<Exception>(() => new VFParser("/no/such/file.VF")).Message);
        }

        [Fact]
        public void AddedStationAndDistanceKeepTheirSideAndParent()
        {
            var station = ReportUtils.CreateStation(40, 102, 0, true, 0);
            var distance = station.AddDistance(5, station.LeftOrientation, 0.3);

            Assert.Same(station, distance.Parent);
            Assert.Equal(5, distance.DistanceLeft);
            Assert.Equal(0, distance.DistanceRight);
            // A left distance becomes a negative offset: station 40, offset -5 and elevation 102 +
            // 0.3 = 102.3.
            Assert.Equal("40, -5, 102.3", new CivilCurvaMasa { Station = 40, Offset = -distance.Distance, Elevation = station.Elevation + distance.Desnivel }.ToString());
        }
    }
}
