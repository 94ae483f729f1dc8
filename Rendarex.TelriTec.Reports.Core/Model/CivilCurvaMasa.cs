/*
 * Holds one point as station, elevation and offset; ToString lists them in the order station,
 * offset, elevation.
 */
namespace Rendarex.TelriTec.Reports.Core.Model
{
    public struct CivilCurvaMasa
    {
        public double Station;
        public double Elevation;
        public double Offset;

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", Station, Offset, Elevation);
        }
    }
}
