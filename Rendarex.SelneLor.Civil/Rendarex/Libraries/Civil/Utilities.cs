using System;
using Rendarex.SelneLor.Model;
using System.Reflection;

namespace Rendarex.Libraries.Civil
{
    /// <summary>
    /// Datos de la aplicación
    /// </summary>
    public class AppVersionData
    {
        /// <summary>
        /// Version de Autocad Civil 3d 2024
        /// </summary>
        public const string AUTOCAD_VERSION = "R24_3";
        /// <summary>
        /// Año de compilación
        /// </summary>
        public const string COMPILE_YEAR = "2024";
        /// <summary>
        /// Version de .net
        /// </summary>
        public const string FRAMEWORK_VERSION = "4.8";
        /// <summary>
        /// Año de creacion del copyright
        /// </summary>
        public const string APP_COPYRIGHT_FROM_YEAR = "2015";
        /// <summary>
        /// Año del copyright
        /// </summary>
        public const string APP_COPYRIGHT_TO_YEAR = "2024";
        /// <summary>
        /// Año de copyright de autocad
        /// </summary>
        public const string AUTODESK_COPYRIGHT_TO_YEAR = "2024";
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataCL
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "CL";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "Chile";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es-CL";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.Chile_Paraguay_Uruguay;
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataMX
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "MX";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "México";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es-Mx";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.Mexico;
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataAr
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "AR";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "Argentina";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es-AR";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.Argentina;
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataCac
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "CAC";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "Centro América";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.CAC;
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataCo
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "CO";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "Colombia";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es-CO";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.Colombia;
    }
    /// <summary>
    /// Clase en donde se almacena la version
    /// </summary>
    public class AppVersionDataPa
    {
        /// <summary>
        /// Iniciales de TelriTec
        /// </summary>
        public const string CK_INTIALS = "PA";
        /// <summary>
        /// Pais 
        /// </summary>
        public const string COUNTRY = "Panamá";
        /// <summary>
        /// Cultura de CK
        /// </summary>
        public const string CULTURE = "es-PA";
        /// <summary>
        /// Region de CK
        /// </summary>
        public const ResourceRegion REGION = ResourceRegion.Panama;
    }

    /// <summary>
    /// Constant values for assembly attributes; because they are constants, they are fixed into
    /// every assembly that uses them when that assembly is compiled.
    /// </summary>
    public class AssemblyData
    {
        /// <summary>
        /// Titulo del assembly
        /// </summary>
        public const string ASSEMBLY_TITLE = "CLTelriTec Civil [R24_3]";
        /// <summary>
        /// Descripcion del Archivo
        /// </summary>
        public const string ASSEMBLY_DESCRIPTION = "Reportes y tablas para civil 2024";
        /// <summary>
        /// Version de NET
        /// </summary>
        public const string ASSEMBLY_FRAMEWORK_VERSION = "[" + AppVersionData.FRAMEWORK_VERSION + "]";
        /// <summary>
        /// Compañia que desarrollo el software
        /// </summary>
        public const string ASSEMBLY_COMPANY = "Autodesk, Inc";
        /// <summary>
        /// Producto que distribuimos
        /// </summary>
		public const string ASSEMBLY_PRODUCT = "Cuadro de construcción y herramientas del telritec para la versión " + AppVersionDataCL.CK_INTIALS + " de Civil 3D " + AppVersionData.AUTOCAD_VERSION;
        /// <summary>
        /// Copyright
        /// </summary>
        public const string ASSEMBLY_COPYRIGHT = "Copyright ©  " + AppVersionData.APP_COPYRIGHT_FROM_YEAR + "-" + AppVersionData.APP_COPYRIGHT_TO_YEAR;
        /// <summary>
        /// Datos de Trademark
        /// </summary>
        public const string ASSEMBLY_TRADEMARK = "©Autodesk, Inc. 1998-" + AppVersionData.AUTODESK_COPYRIGHT_TO_YEAR + ". All rights reserved.";
        /// <summary>
        /// Cultura de la aplicación CL
        /// </summary>
        public const string ASSEMBLY_CULTURE = AppVersionDataCL.CULTURE;

        /// <summary>
        /// Version del Assembly
        /// </summary>

        public const string ASSEMBLY_VERSION = "11.0.659.0";

        /// <summary>
        /// Version del Archivo
        /// </summary>

        public const string ASSEMBLY_FILE_VERSION = ASSEMBLY_VERSION;

        /// <summary>
        /// Changing this identifier makes the assembly appear as a different component to anything
        /// that registered it by this value.
        /// </summary>
        public const string ASSEMBLY_GUID = "E7C7BEB2-6589-4670-8E85-CF7F676865D8";
        
    }
}
