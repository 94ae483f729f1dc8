/*
 * Holds one row of an alignment construction table and turns it into the seven text cells the
 * table shows. A row is either the alignment's start point or one alignment element. An element
 * row is drawn as a curve only when Cuerda is set; while Cuerda is NaN it is drawn as a straight.
 * Stations are written as a type label plus km+m, with blanks for unset (NaN) values.
 */
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Model;

namespace Rendarex.SelneLor.Civil.Model
{
    public partial class CC_Aligment_Row : BasicRow
    {
        /// <summary>
        /// These are the labels written before the start station (Est) and the end station (Pv and
        /// V).
        /// </summary>
        public StationType StartStation;
        public StationType EndStation;
        /// <summary>
        /// This is the PI station of a curve; zero means none, and Data then adds no PI line.
        /// </summary>
        public double PI;
        public double Est;
        public double Pv;
        /// <summary>
        /// This is the station shown in the station cell, labelled with EndStation; the start-point
        /// row uses the alignment's start station.
        /// </summary>
        public double V;
        /// <summary>
        /// This is the chord length; NaN marks the row as a straight in Data.
        /// </summary>
        public double Cuerda;
        /// <summary>
        /// Data shows this only on curve rows, under the chord.
        /// </summary>
        public double ST;

        /// <inheritdoc />
        public override Autodesk.AutoCAD.DatabaseServices.Handle Handle =>
            (Parent as Alignment).Handle;

        /// <summary>
        ///     Constructor
        /// </summary>
        public CC_Aligment_Row(Alignment axi, int numOfDecimals, bool isAzimuth, double startStation, Point3d startPoint)
        {
            // Est, Pv and Distancia start as NaN, so their cells stay blank until they are set.
            // Cuerda starts as NaN too, so Data treats the row as a straight until a chord is set.
            Parent = axi;
            Cuerda = double.NaN;
            UseAzimuth = isAzimuth;
            Est = double.NaN;
            Pv = double.NaN;
            V = startStation;
            X = startPoint.X;
            Y = startPoint.Y;
            NumOfDecimals = numOfDecimals;
            Azimut = string.Empty;
            Rumbo = string.Empty;
            Distancia = double.NaN;
            StartStation = StationType.PST;
            EndStation = StationType.PST;
        }

        /// <summary>
        ///     Extract rumbo and azimut
        /// </summary>
        private void ExtractFromLineSegment(Point2d p0, Point2d pn)
        {
            // Rumbo and Azimut both come from the direction angle of the segment from p0 to pn, so
            // swapping the points reverses both.
            var ln = new LineSegment2d(p0, pn);
            var dir = ln.Direction.Angle;
            Rumbo = AcadUnitConvertor.GetRumbo(dir);
            Azimut = AcadUnitConvertor.GetAzimut(dir);
        }

        /// <summary>
        ///     Station Formatted
        /// </summary>
        private string FormatStation(StationType stationTp, double station)
        {
            // An unset station (NaN) gives an empty cell, which is how the start row leaves its
            // EST and PV columns blank.
            if (double.IsNaN(station)) return string.Empty;
            // For example, 1234.5 gives km 1.2345, mt 1 and extramt about 234.5, which yields
            // "PST=1+234.5" before decimal formatting. Truncate rounds toward zero. The station is
            // rounded to the shown decimals first, so 1999.9996 gives 2+000.00 and not 1+1000.00.
            var km = (System.Math.Round(station, NumOfDecimals) / 1000.00);
            var mt = System.Math.Truncate(km);
            var extramt = (km - mt) * 1000.00;
            return $"{stationTp}={mt}+{StringUtility.FormatNumber(extramt, NumOfDecimals)}";
        }

        /// <summary>
        ///     Data
        /// </summary>
        public override string[] Data
        {
            get
            {
                var distanceCell = string.Empty;
                var stationCell = FormatStation(EndStation, V);
                // A zero length gives an empty distance cell on both straight and curve rows.
                if (Distancia == 0) distanceCell = string.Empty;
                else
                {
                    if (double.IsNaN(Cuerda))
                    {
                        distanceCell = StringUtility.FormatNumber(Distancia, NumOfDecimals);
                        // A negative length is also left blank.
                        if (Distancia <= 0) distanceCell = string.Empty;
                    }
                    else
                    {
                        // A curve's distance cell holds three lines: the arc length, then "Lc" for
                        // the chord, then "ST".
                        var chord = new StringBuilder();
                        chord.Append(StringUtility.FormatNumber(Distancia, NumOfDecimals));
                        chord.Append($"\nLc = {StringUtility.FormatNumber(Cuerda, NumOfDecimals)}");
                        chord.Append($"\nST = {StringUtility.FormatNumber(ST, NumOfDecimals)}");
                        distanceCell = chord.ToString();
                        // On curve rows with a PI, the PI station goes on a second line of the
                        // station cell.
                        if (PI != 0) stationCell += $"\n{FormatStation(StationType.PI, PI)}";
                    }
                }

                // The cells are always in this order: start station, end station, bearing,
                // distance, station, Y, X. Y comes before X.
                return new[]
                {
                    FormatStation(StartStation, Est),
                    FormatStation(EndStation, Pv),
                    UseAzimuth ? Azimut : Rumbo,
                    distanceCell,
                    stationCell,
                    StringUtility.FormatNumber(Y, NumOfDecimals),
                    StringUtility.FormatNumber(X, NumOfDecimals)
                };
            }
        }

        /// <summary>
        /// Each Data access builds the whole array again, so this rebuilds all seven cells once for
        /// every cell it prints.
        /// </summary>
        public override string ToString() =>
            $"EST:{Data[0]} PV: {Data[1]} {(UseAzimuth?"Azimut":"Rumbo")}: {Data[2]} D:{Data[3]} V:{Data[4]} Y:{Data[5]} X:{Data[6]}";
    }
}
