/*
 * Represents one line of the bearing-and-distance table and renders it as the seven cell strings
 * used by Table_CC. The parameterized constructor makes the opening vertex row with blank EST and
 * PV and no distance, and the parameterless one sets defaults that ProcessPolyline overwrites
 * through object initialisers.
 */
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Control.Transactions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;

namespace Rendarex.SelneLor.Model.CC
{
    public class CC_Row : BasicRow
    {
        public Int32 Est;
        public Int32 Pv;
        public Int32 V;

        public override string[] Data
        {
            get
            {
                // Order must match the table columns: EST, PV, bearing, distance, vertex, Y, X. An
                // index of -1 becomes an empty cell, and UseAzimuth picks which bearing string is
                // shown.
                return new string[]{
                    Est != -1 ? Est.ToString() : string.Empty,
                    Pv != -1 ? Pv.ToString() : string.Empty,
                    UseAzimuth ? Azimut : Rumbo,
                    StringUtility.FormatNumber(Distancia, NumOfDecimals),
                    V.ToString(),
                    StringUtility.FormatNumber(Y, NumOfDecimals),
                    StringUtility.FormatNumber(X, NumOfDecimals)
                };
            }
        }

        /// <summary>
        /// Throws when Parent is null, as it is after the parameterless constructor, or when Parent
        /// is not a Polyline.
        /// </summary>
        public override Handle Handle => (Parent as Polyline).Handle;

        public CC_Row(Polyline pl, bool isAzimuth, int numOfDecimals, int vertexStartIndex, Point2d vertex)
        {
            UseAzimuth = isAzimuth;
            Est = -1;
            Pv = -1;
            V = vertexStartIndex;
            X = vertex.X;
            Y = vertex.Y;
            NumOfDecimals = numOfDecimals;
            Parent = pl;
            Azimut = string.Empty;
            Rumbo = string.Empty;
            Distancia = double.NaN;
        }

        public CC_Row()
        {
            this.UseAzimuth = false;
            Est = -1;
            Pv = -1;
            V = 1;
            X = double.NaN;
            Y = double.NaN;
            NumOfDecimals = 2;
            Parent = null;
            Azimut = string.Empty;
            Rumbo = string.Empty;
            Distancia = double.NaN;
        }

        public override string ToString()
        {
            return string.Format("EST:{0} " +
                "PV: {1} " +
                "{2}: {3} " +
                "D:{4} " +
                "V:{5} " +
                "Y:{6} " +
                "X:{7}",
                Data[0], Data[1], UseAzimuth? "Azimut" : "Rumbo", Data[2], Data[3], Data[4], Data[5], Data[6]);
        }
    }
}
