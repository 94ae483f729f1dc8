/*
 * Holds assembly metadata as consts so the values can be passed to assembly attributes, which
 * accept only constant values.
 */
using Rendarex.SelneLor.Model;

namespace Rendarex.Libraries
{
    public class AssemblyData
    {
        /// <summary>
        /// The region and culture match AppVersionDataCL, and ASSEMBLY_VERSION and
        /// ASSEMBLY_FILE_VERSION are kept identical.
        /// </summary>
        public const ResourceRegion ASSEMBLY_REGION = ResourceRegion.Chile_Paraguay_Uruguay;

        public const string ASSEMBLY_TITLE = "CLTelriTec [R24_2]";
        public const string ASSEMBLY_DESCRIPTION = "Reportes y tablas para civil 2022";
        public const string ASSEMBLY_FRAMEWORK_VERSION = "[4.7.2]";
        public const string ASSEMBLY_COMPANY = "Autodesk, Inc";
        public const string ASSEMBLY_PRODUCT = "TelriTec CL R24_2";
        public const string ASSEMBLY_COPYRIGHT = "Copyright ©  2015-2022";
        public const string ASSEMBLY_TRADEMARK = "©Autodesk, Inc. 1998-2022. All rights reserved.";
        public const string ASSEMBLY_CULTURE = "es-CL";

        public const string ASSEMBLY_VERSION = "11.0.659.0";
        public const string ASSEMBLY_FILE_VERSION = "11.0.659.0";
        public const string ASSEMBLY_GUID = "EAFC0729-3A26-4D4C-B9AF-2ED7A6E3FF93";
    }
}
