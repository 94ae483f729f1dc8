/*
 * Builds a proxy library from a template at most once per type load, then forwards calls to it by
 * reflection. The static constructor compiles a fresh library when the library file is missing or
 * older than the template, fills three placeholders in the template text, and then loads it. The
 * method handles and a single proxy instance are cached in static fields, so every instance of the
 * class forwards to the same proxy object.
 */
using System;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Subassembly
{
    class CL_LOSA_PRELOSAS_INTEGRADAS_BONUS
    {
        /// <summary>
        /// Shared by all instances and created once, after the library has loaded.
        /// </summary>
        private static Object _subassemblyProxy = null;
        private static MethodInfo _DrawMethod = null;
        private static MethodInfo _GetLogicalNamesMethod = null;
        private static MethodInfo _GetInputParametersMethod = null;
        private static MethodInfo _GetOutputParametersMethod = null;

        //Initialize call graph
        static CL_LOSA_PRELOSAS_INTEGRADAS_BONUS()
        {
            // Initialize xaml proxy
            string xamlFolderPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Looks for the library beside the running assembly, while the template is looked for
            // beside the host executable.
            string outputDLLFile = System.IO.Path.Combine(xamlFolderPath, "0c9a68a78e034a75b496b8f1fb5067cf_Proxy.dll");

            // Create proxy
            string executableFolderPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            string proxyTemplatePath = System.IO.Path.Combine(executableFolderPath, "ProxyDllTemplate.tpl");
            
            bool bShouldCompile = false;
            // A missing library always forces a build. This holds even without a template, so
            // ReadAllText below throws and type initialization fails.
            if (!File.Exists(outputDLLFile))
                bShouldCompile = true;
            else
            {
                if (File.Exists(proxyTemplatePath))
                {
                    DateTime outputWriteTime = File.GetLastWriteTime(outputDLLFile);
                    DateTime templateWriteTime = File.GetLastWriteTime(proxyTemplatePath);
                    // Rebuilds only when the template was written later than the library, so an
                    // edited template is picked up on the next load.
                    if (outputWriteTime < templateWriteTime)
                        bShouldCompile = true;
                }
                // Without the template the existing library is loaded as it is.
            }

            if (bShouldCompile)
            {
                string templateCodes = System.IO.File.ReadAllText(proxyTemplatePath);
                // Each placeholder is replaced everywhere it appears in the template text.
                string codes = templateCodes.Replace("%SubassemblyClassName_Proxy%", "CL_LOSA_PRELOSAS_INTEGRADAS_BONUS");
                codes = codes.Replace("%XamlFileName_Proxy%", "0c9a68a78e034a75b496b8f1fb5067cf");
                codes = codes.Replace("%Version_Proxy%", "13.3.854.0");

                string winformsDLL = "System.Windows.Forms.dll";
                string csharpDLL = "Microsoft.CSharp.dll";
                string systemDLL = "System.dll";
                string[] assembliesReferenced = { winformsDLL, csharpDLL, systemDLL };

                // Removes the stale library before the compiler writes a new one to the same path.
                if (File.Exists(outputDLLFile))
                    File.Delete(outputDLLFile);

                CompileCodes(codes, assembliesReferenced, outputDLLFile);
            }

            InitializeMethods(outputDLLFile);
        }

        //Initialize delegates
        private static void InitializeMethods(string dllFile)
        {
            // Any load or lookup failure is rethrown with the library's path, so the type's
            // initialization fails with the real cause.
            try
            {
                //Load assembly
                Assembly userAssembly = Assembly.LoadFrom(dllFile);

                //Get type
                Type type = userAssembly.GetType("Autodesk.SubassemblyComposer.CivilRuntime.CL_LOSA_PRELOSAS_INTEGRADAS_BONUS", true);

                //Get methods
                _DrawMethod = type.GetMethod("Draw");
                // GetMethod returns null when no public method has this name, so a missing method
                // surfaces only when its wrapper is called.
                _GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = type.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = type.GetMethod("GetOutputParameters");

                //Create proxy instance
                _subassemblyProxy = Activator.CreateInstance(type);
            }
            catch (Exception e)
            { throw new ApplicationException("Failed to load proxy assembly " + dllFile, e); }
        }

        //Do the compilation
        private static void CompileCodes(
            string sourceCodes,
            string[] assembliesReferenced,
            string outputDLLPath)
        {
            // The final true asks for debug information in the output library.
            CompilerParameters cp = new CompilerParameters(assembliesReferenced, outputDLLPath, true);
            // Builds a class library, which the loader below expects rather than an executable.
            cp.GenerateExecutable = false;

            using (Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider())
            {
                CompilerResults compile = provider.CompileAssemblyFromSource(cp, new string[]{ sourceCodes });
                // Any compile error stops here, so InitializeMethods never loads a partial or
                // stale build.
                if (compile.Errors.HasErrors)
                    throw new ApplicationException("Failed to compile assembly from source!" + compile.Errors.ToString());
            }
        }

        // Method Draw wrapper
        public void Draw() 
        {
            // Passes no arguments, so the proxy method must take no parameters; its return value
            // is discarded.
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }

        // Method GetLogicalNames wrapper
        public void GetLogicalNames() 
        {
            // Forwards to the shared proxy instance, like every wrapper here.
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }

        // Method GetOutputParameters wrapper
        public void GetOutputParameters() 
        {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }

        // Method GetInputParameters wrapper
        public void GetInputParameters() 
        {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }
    }
}
