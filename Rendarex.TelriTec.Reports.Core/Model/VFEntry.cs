/*
 * Holds one row of the vertical diagram. This is either a visible station with elevation, or, when
 * Parent is set, a further distance attached to that station with station and elevation hidden.
 */
using System.Windows;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    /// <summary>
    /// Represents an station entry for the Vertical Mountain Diagram (VF).
    /// </summary>
    public class VFEntry
    {
        public int Index { get; set; }
        public double Station { get; set; }
        public double Elevation { get; set; }
        /// <summary>
        /// The setter stores the value on the side chosen by LeftOrientation and zeroes the other
        /// side, so LeftOrientation must be set first. With true, setting 5 gives DistanceLeft 5
        /// and DistanceRight 0.
        /// </summary>
        public double Distance
        {
            get
            {
                return LeftOrientation ? DistanceLeft : DistanceRight;
            }
            set
            {
                if (LeftOrientation)
                {
                    DistanceLeft = value;
                    DistanceRight = 0;
                }
                else
                {
                    DistanceRight = value;
                    DistanceLeft = 0;
                }
            }
        }
        public double DistanceLeft { get; set; }
        public double DistanceRight { get; set; }
        public double Desnivel { get; set; }
        public bool LeftOrientation { get; set; }
        public Visibility StationVisibility { get; set; }
        public Visibility ElevationVisibility { get; set; }
        public VFEntry Parent;
    }
}
