/*
 * Groups build constants and per-country settings as compile-time consts, so each value is copied
 * into the code that uses it. Each country class pairs an initials code, a display name, a culture
 * name and a ResourceRegion.
 */
using Rendarex.SelneLor.Model;

namespace Rendarex.Libraries 
{
    public class AppVersionData
    {
        // VERSION Autocad,Compilación, Netframework
        public const string AUTOCAD_VERSION = "R24_2";
        public const string COMPILE_YEAR = "2022";
        public const string FRAMEWORK_VERSION = "4.7.2";

        // COPYRIGHT AñO
        public const string APP_COPYRIGHT_FROM_YEAR = "2015";
        public const string APP_COPYRIGHT_TO_YEAR = "2022";
        public const string AUTODESK_COPYRIGHT_TO_YEAR = "2022";
    }

    /// <summary>
    /// Chile maps to the combined Chile_Paraguay_Uruguay region, which matches the region and
    /// culture in AssemblyData.
    /// </summary>
    public class AppVersionDataCL
    {
        public const string CK_INTIALS = "CL";
        //COUNTRY
        public const string COUNTRY = "Chile";
        public const string CULTURE = "es-CL";
        public const ResourceRegion REGION = ResourceRegion.Chile_Paraguay_Uruguay;
    }

    /// <summary>
    /// .NET matches culture names without regard to case, so es-Mx resolves like es-MX.
    /// </summary>
    public class AppVersionDataMX
    {
        public const string CK_INTIALS = "MX";
        //COUNTRY
        public const string COUNTRY = "México";
        public const string CULTURE = "es-Mx";
        public const ResourceRegion REGION = ResourceRegion.Mexico;
    }

    public class AppVersionDataAr
    {
        public const string CK_INTIALS = "AR";
        //COUNTRY
        public const string COUNTRY = "Argentina";
        public const string CULTURE = "es-AR";
        public const ResourceRegion REGION = ResourceRegion.Argentina;
    }

    /// <summary>
    /// Uses the neutral culture name es, which has no country part, unlike the other classes.
    /// </summary>
    public class AppVersionDataCac
    {
        public const string CK_INTIALS = "CAC";
        //COUNTRY
        public const string COUNTRY = "Centro América";
        public const string CULTURE = "es";
        public const ResourceRegion REGION = ResourceRegion.CAC;
    }

    public class AppVersionDataCo
    {
        public const string CK_INTIALS = "CO";
        //COUNTRY
        public const string COUNTRY = "Colombia";
        public const string CULTURE = "es-CO";
        public const ResourceRegion REGION = ResourceRegion.Colombia;
    }

    public class AppVersionDataPa
    {
        public const string CK_INTIALS = "PA";
        //COUNTRY
        public const string COUNTRY = "Panamá";
        public const string CULTURE = "es-PA";
        public const ResourceRegion REGION = ResourceRegion.Panama;
    }
}
