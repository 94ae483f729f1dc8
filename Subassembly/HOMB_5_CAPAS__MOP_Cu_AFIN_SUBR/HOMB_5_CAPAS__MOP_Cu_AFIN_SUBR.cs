/*
 * Loads a subassembly type from a proxy DLL beside the executing assembly, rebuilding that DLL
 * from a template when needed, and forwards four calls to it by reflection. The static constructor
 * decides whether to rebuild: the DLL is rebuilt when it is missing or older than the template
 * file next to the application's executable. A rebuild fills placeholders in the template text,
 * deletes the old DLL and compiles the source to the same path through CompileCodes.
 * InitializeMethods then loads the DLL, looks up the methods and creates one instance, all held in
 * static fields shared by every instance of this class.
 */
using System;
using System.IO;
using System.Reflection;

namespace Subassembly
{
    internal class HOMB_5_CAPAS__MOP_Cu_AFIN_SUBR
    {
        /// <summary>
        /// Single instance of the loaded type that every forwarding method invokes on; only
        /// InitializeMethods sets it.
        /// </summary>
        static System.Object _subassemblyProxy;

        /// <summary>
        /// Each of these is looked up by name as a public method on the loaded type, and GetMethod
        /// yields null for a name it does not find.
        /// </summary>
        static System.Reflection.MethodInfo _DrawMethod;

        static System.Reflection.MethodInfo _GetLogicalNamesMethod;

        static System.Reflection.MethodInfo _GetInputParametersMethod;

        static System.Reflection.MethodInfo _GetOutputParametersMethod;



        /// <summary>
        /// Runs once per application domain, before first use of the class, so the build and load
        /// happen at most once there.
        /// </summary>
        static HOMB_5_CAPAS__MOP_Cu_AFIN_SUBR()
        {
            _subassemblyProxy = null;
            _DrawMethod = null;
            _GetLogicalNamesMethod = null;
            _GetInputParametersMethod = null;
            _GetOutputParametersMethod = null;


            string assemblyDllDir = System.IO.Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().Location);


            // The output DLL sits in the same folder as this assembly, while the template is
            // looked for in the folder of the running executable.
            string assemblyDllPath = System.IO.Path.Combine(assemblyDllDir, "10c42604ae684d25a00da8c66b0241a7_Proxy.dll");
            string templateFilePath = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ProxyDllTemplate.tpl");


            // Example: the DLL exists but was last written earlier than the template, so recompile
            // becomes true; if the template is absent, the existing DLL is kept as it is.
            bool recompile = false;
            if(!System.IO.File.Exists(assemblyDllPath))
                recompile = true;
            else
            {
                if (System.IO.File.Exists(templateFilePath))
                {
                    System.DateTime assemblyDllFileModifiedTime = System.IO.File.GetLastWriteTime(assemblyDllPath);
                    System.DateTime templateFileModifiedTime = System.IO.File.GetLastWriteTime(templateFilePath);

                    if (assemblyDllFileModifiedTime < templateFileModifiedTime)
                        recompile = true;
                }
            }

            if (recompile)
            {
                string codeSource = System.IO.File.ReadAllText(templateFilePath);
                // Each Replace substitutes every occurrence of its placeholder, here the class
                // name, the file name and the version.
                string sourceCodes = codeSource.Replace("%SubassemblyClassName_Proxy%", "HOMB_5_CAPAS__MOP_Cu_AFIN_SUBR");
                sourceCodes = sourceCodes.Replace("%XamlFileName_Proxy%", "10c42604ae684d25a00da8c66b0241a7");
                sourceCodes = sourceCodes.Replace("%Version_Proxy%", "13.3.854.0");

                string windowsFormsDll = "System.Windows.Forms.dll";
                string cSharpDll = "Microsoft.CSharp.dll";
                string systemDll = "System.dll";
                string[] assembliesReferenced = { windowsFormsDll, cSharpDll, systemDll };

                // Removes the old DLL so the compile writes a new file at the same path.
                if (System.IO.File.Exists(assemblyDllPath))
                    System.IO.File.Delete(assemblyDllPath);

                CompileCodes(sourceCodes, assembliesReferenced, assemblyDllPath);
            }

            // Reached after a fresh compile, when the existing DLL is at least as new as the
            // template, and when there is no template to compare it with.
            InitializeMethods(assemblyDllPath);
        }



        static private void InitializeMethods(string dllFile)
        {
            // Any load, lookup or construction failure is rethrown with the DLL's path, so the
            // type's initialization fails with the real cause.
            try
            {
                Assembly asm = Assembly.LoadFrom(dllFile);
                // Passing true makes GetType throw if the type is absent, which the catch below
                // then rethrows.
                Type type = asm.GetType("Autodesk.SubassemblyComposer.CivilRuntime.HOMB_5_CAPAS__MOP_Cu_AFIN_SUBR", true);
                _DrawMethod = type.GetMethod("Draw");
                _GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = type.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = type.GetMethod("GetOutputParameters");
                _subassemblyProxy = Activator.CreateInstance(type);
            }
            catch (System.Exception e)
            {
                throw new System.ApplicationException("Failed to load proxy assembly " + dllFile, e);
            }
        }

        static private void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
        {
            // The third argument requests debug information, and with GenerateExecutable false the
            // output is a class library written to outputDLLPath.
            System.CodeDom.Compiler.CompilerParameters compilerParam = new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
            compilerParam.GenerateExecutable = false;

            using (Microsoft.CSharp.CSharpCodeProvider compiler = new Microsoft.CSharp.CSharpCodeProvider())
            {
                System.CodeDom.Compiler.CompilerResults r = compiler.CompileAssemblyFromSource(compilerParam, sourceCodes);
                // Any compile error throws here, which aborts the static constructor before
                // anything is loaded.
                if (r.Errors.HasErrors)
                    throw new System.ApplicationException("Failed to compile assembly from source!" + r.Errors.ToString());
            }
        }

            
        /// <summary>
        /// Each call forwards to the loaded type with no arguments. If initialization failed, the
        /// type is unusable and the call throws a TypeInitializationException with the cause.
        /// </summary>
        public void Draw()
        {
            // Null is passed as the argument array, which fits only a parameterless method, and
            // any return value is dropped.
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetLogicalNames()
        {
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetOutputParameters()
        {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetInputParameters()
        {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }

    }
}
