/*
 * Holds two command-name strings as compile-time constants for use across the program.
 */
using Autodesk.AutoCAD.Colors;
using Rendarex.SelneLor.Model;
using Rendarex.Libraries;

namespace Rendarex.SelneLor.Runtime
{
    public static class CMD_Constants
    {
        public const string CMD_RETICULA = "RTUTM_CK";
        public const string CMD_CCPOL_MEX = "CCMEX";
    }
}
