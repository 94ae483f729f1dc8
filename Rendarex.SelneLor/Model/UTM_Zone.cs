/*
 * Declares ResourceRegion, which the country and assembly constants use, and the GridStyleUTM
 * options.
 */
using Autodesk.AutoCAD.DatabaseServices;
namespace Rendarex.SelneLor.Model
{
    public enum ResourceRegion
    {
        Mexico,
        CAC,
        Panama,
        Colombia,
        Argentina,
        Chile_Paraguay_Uruguay
    }


    public enum GridStyleUTM
    {
        Points,
        Lines,
        Cross,
        Plus
    }

}
