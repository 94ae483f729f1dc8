/*
 * Compile-time string constants that supply assembly metadata and product names. Version and year
 * values in AppVersionData are joined into per-country product names and into the AssemblyData
 * fields. Because every value is a const, each concatenation is folded at compile time. Any
 * assembly that references these constants keeps the old values until it is rebuilt.
 */
using System;
using System.Reflection;

namespace Rendarex.TelriTec.Reports.Core
{
    #region APP VERSION
    public class AppVersionData
    {
        public const String AUTOCAD_VERSION = "R24_3";
        public const String COMPILE_YEAR    = "2024";
        public const string FRAMEWORK_VERSION = "4.8";
        public const string APP_COPYRIGHT_FROM_YEAR = "2015";
        public const string APP_COPYRIGHT_TO_YEAR = "2024";
        public const string AUTODESK_COPYRIGHT_TO_YEAR = "2024";
    }
    #endregion
    #region APP COUNTRY VERSION 
    public class AppVersionDataMX
    {
        public const string CK_INTIALS = "MX";
        public const string COUNTRY = "México";
        public const string CULTURE = "es-Mx";
        /// <summary>
        /// With the current values this yields "C3D México Reports R24_3". The Chile name below
        /// follows the same pattern.
        /// </summary>
        public const string PRODUCT_NAME = "C3D México Reports " + AppVersionData.AUTOCAD_VERSION;
    }

    public class AppVersionDataCL
    {
        public const string CK_INTIALS = "CL";
        public const string COUNTRY = "Chile";
        public const string CULTURE = "es-CL";
        public const string PRODUCT_NAME = "C3D Chile Reports " + AppVersionData.AUTOCAD_VERSION;
    }
    #endregion

    public class AssemblyData
    {
        // Assembly Info Summary
        public const String ASSEMBLY_TITLE = "CLCL Reports [" + AppVersionData.AUTOCAD_VERSION + "]";
        public const String ASSEMBLY_DESCRIPTION = "Reportes y tablas para civil " + AppVersionData.COMPILE_YEAR;
        public const String ASSEMBLY_FRAMEWORK_VERSION = "[" + AppVersionData.FRAMEWORK_VERSION + "]";
        public const String ASSEMBLY_COMPANY = "Autodesk, Inc";
        /// <summary>
        /// The product name comes from the Chile class, and ASSEMBLY_CULTURE below is also "es-CL".
        /// The Mexico constants feed no AssemblyData field.
        /// </summary>
        public const string ASSEMBLY_PRODUCT = AppVersionDataCL.PRODUCT_NAME;
        public const String ASSEMBLY_COPYRIGHT = "Copyright ©  " + AppVersionData.APP_COPYRIGHT_FROM_YEAR + "-" + AppVersionData.APP_COPYRIGHT_TO_YEAR;
        public const string ASSEMBLY_TRADEMARK = "©Autodesk, Inc. 1998-" + AppVersionData.AUTODESK_COPYRIGHT_TO_YEAR + ". All rights reserved.";
        public const String ASSEMBLY_CULTURE = "es-CL";
        /// <summary>
        /// The assembly version and the file version are written as the same literal. Changing one
        /// does not change the other.
        /// </summary>
        public const String ASSEMBLY_VERSION = "11.0.659.0";
        public const String ASSEMBLY_FILE_VERSION = "11.0.659.0";
        public const String ASSEMBLY_GUID = "6DAFF09A-8234-4B7B-B80D-60E47E55AE6C";
    }
}
