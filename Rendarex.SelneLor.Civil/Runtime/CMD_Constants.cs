/*
 * Holds three command name strings as compile-time constants, which the compiler copies into the
 * code that uses them.
 */
namespace Rendarex.SelneLor.Civil.Runtime
{
    public static class CMD_Constants
    {
        public const string CMD_RETICULA = "RTUTM";
        public const string CMD_CCPOL_MEX = "CCMEX";
        public const string CMD_CC_CIV_POL_MEX = "CCALIMEX";
    }
}
