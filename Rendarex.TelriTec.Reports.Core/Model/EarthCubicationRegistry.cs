/*
 * Plain value type grouping a surface with partial and total volumes.
 */
using Rendarex.TelriTec.Reports.Core.Controller.Reports.CL;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public struct EarthCubicationRegistry
    {
        public double Surface;
        public double VolumeParcial;
        public double VolumeTotal;
    }
}
