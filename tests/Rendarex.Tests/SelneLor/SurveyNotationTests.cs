/*
 * Checks the survey text conversions: bearings and azimuths built from an angle measured
 * counter-clockwise from the x-axis, and the padded, grouped number format used in the tables.
 */
using System;
using System.Globalization;
using System.Threading;
using Rendarex.SelneLor.Control;
using Xunit;

namespace Rendarex.Tests.SelneLor
{
    public class SurveyNotationTests
    {
        /// <summary>
        /// Azimuth is 90° minus this angle, so 60° from x becomes azimuth 30°, which is N 30° E.
        /// </summary>
        private static double Radians(double degreesFromX) => degreesFromX * Math.PI / 180;

        [Theory]
        [InlineData(60, "N 30°00'00.00\" E", "30°00'00.00\"")]
        [InlineData(-60, "S 30°00'00.00\" E", "150°00'00.00\"")]
        [InlineData(240, "S 30°00'00.00\" W", "210°00'00.00\"")]
        [InlineData(120, "N 30°00'00.00\" W", "330°00'00.00\"")]
        public void BearingByQuadrantAndAzimuthFromNorth(double degreesFromX, string rumbo, string azimut)
        {
            Assert.Equal(rumbo, AcadUnitConvertor.GetRumbo(Radians(degreesFromX)));
            Assert.Equal(azimut, AcadUnitConvertor.GetAzimut(Radians(degreesFromX)));
        }

        [Fact]
        public void RoundingCarriesIntoMinutesDegreesAndTheFullTurn()
        {
            // 29°59'59.996" rounds to 30°; a hair west of north rounds to north itself.
            Assert.Equal("30°00'00.00\"", AcadUnitConvertor.GetAzimut(Radians(90 - (30 - 0.004 / 3600))));
            // Just west of north the azimuth is 359.999…°, which rounds up to the full turn and is
            // printed as 0°.
            Assert.Equal("0°00'00.00\"", AcadUnitConvertor.GetAzimut(Radians(90 + 1e-9)));
            Assert.Equal("N 0°00'00.00\" E", AcadUnitConvertor.GetRumbo(Radians(90 + 1e-9)));
        }

        [Theory]
        [InlineData(1.05, 2, "001.05")]
        [InlineData(-0.5, 2, "-000.50")]
        [InlineData(1234.567, 2, "1,234.57")]
        [InlineData(double.NaN, 2, "")]
        [InlineData(5.0, 0, "005")]
        [InlineData(1234.567, 2, "1.234,57", "de-DE")]
        [InlineData(5.5, 2, "005,50", "de-DE")]
        public void TableNumbersPadSmallValuesAndGroupLargeOnes(double value, int decimals, string expected, string culture = "")
        {
            // FormatNumber follows the current culture's separators, so each case sets the culture
            // and the finally block restores the invariant culture for later tests.
            Thread.CurrentThread.CurrentCulture = culture == "" ? CultureInfo.InvariantCulture : new CultureInfo(culture);
            try
            {
                // The integer part is padded to three digits, values of 1,000 or more are grouped,
                // and NaN gives an empty string.
                Assert.Equal(expected, value.FormatNumber(decimals));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            }
        }
    }
}
