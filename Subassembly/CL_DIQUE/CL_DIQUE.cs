/*
 * Builds a proxy assembly on demand and forwards calls to it. The static constructor decides
 * whether the proxy DLL beside this assembly must be rebuilt from a text template in the host
 * application's folder. If so, it fills the template's placeholders, compiles the result and then
 * loads the DLL. It caches one proxy instance and four method handles in static fields, so every
 * CL_DIQUE instance forwards to the same object. Because errors in loading or compiling are thrown
 * from the static constructor, the type cannot be used afterwards in that process.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace Subassembly
{
    internal class CL_DIQUE
    {
        /// <summary>
        /// Shared by all instances and set once by InitializeMethods during type initialization.
        /// </summary>
        static object _subassemblyProxy = null;
        static MethodInfo _DrawMethod = null;
        static MethodInfo _GetLogicalNamesMethod = null;
        static MethodInfo _GetInputParametersMethod = null;
        static MethodInfo _GetOutputParametersMethod = null;


        static CL_DIQUE()
        {
            // Get proxy DLL path
            string currentExecutePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The DLL lives beside this assembly, while the template is read from the host
            // executable's folder, so the two directories can differ.
            string proxyDllPath = System.IO.Path.Combine(currentExecutePath, "3fe364e98b454d7cb8d4b21d62f40b21_Proxy.dll");

            // Get proxy dll code template path
            string civilAppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            string proxyCodeTemplatePath = Path.Combine(civilAppPath, "ProxyDllTemplate.tpl");


            // Only this following scenario will trigger proxy dll to be recompiled from code template
            // 1. Proxy dll doesn't exist
            // 2. Proxy code template is updated to a new version
            bool needToCompileProxy = false;
            if (!File.Exists(proxyDllPath))
            {
                needToCompileProxy = true;
            }
            else if (File.Exists(proxyCodeTemplatePath))
            {
                DateTime proxydllModifiedTime = File.GetLastWriteTime(proxyDllPath);
                DateTime codeTemplateModifiedTime = File.GetLastWriteTime(proxyCodeTemplatePath);
                // A strictly earlier DLL timestamp triggers a rebuild; for example, a DLL written
                // before the template's last edit is rebuilt, but equal timestamps are not.
                if (proxydllModifiedTime < codeTemplateModifiedTime)
                {
                    needToCompileProxy = true;
                }
            }
            else
            {
                // In stand-alone mode proxy dll code template doesn't exist, no need to re-compile the proxy dll.
            }

            // If both the DLL and the template are missing, File.ReadAllText throws
            // FileNotFoundException and type initialization fails.
            if(needToCompileProxy)
            {
                // Load proxy dll code template
                string proxyCodes = File.ReadAllText(proxyCodeTemplatePath);

                // Replace swaps every literal occurrence, so the template must contain these exact
                // tokens.
                proxyCodes = proxyCodes.Replace("%SubassemblyClassName_Proxy%", "CL_DIQUE");
                proxyCodes = proxyCodes.Replace("%XamlFileName_Proxy%", "3fe364e98b454d7cb8d4b21d62f40b21");
                proxyCodes = proxyCodes.Replace("%Version_Proxy%", "13.3.854.0");

                string windowsFormsDll = "System.Windows.Forms.dll";
                string cSharpDll = "Microsoft.CSharp.dll";
                string systemDll = "System.dll";
                // The generated code can use only types from these references and the core library
                // the compiler adds by default.
                string[] assembliesReferenced = new string[] { windowsFormsDll, cSharpDll, systemDll };

                // Delete old version proxy dll
                if (File.Exists(proxyDllPath))
                    File.Delete(proxyDllPath);

                // Compile codes to dll
                CompileCodes(proxyCodes, assembliesReferenced, proxyDllPath);
            }

            InitializeMethods(proxyDllPath);
        }

        static void InitializeMethods(string dllFile)
        {
            try
            {
                // LoadFrom loads the DLL from the given path into the current application domain.
                Assembly assemblyInstance = Assembly.LoadFrom(dllFile);
                // Passing true makes a missing type throw instead of returning null. The catch
                // below rethrows it with the DLL's path.
                Type type = assemblyInstance.GetType("Autodesk.SubassemblyComposer.CivilRuntime.CL_DIQUE", true);

                _DrawMethod = type.GetMethod("Draw");
                _GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = type.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = type.GetMethod("GetOutputParameters");
                // GetMethod returns null when no public method has the requested name, and that
                // null is kept in the field unchecked.
                _subassemblyProxy = Activator.CreateInstance(type);
            }
            catch (System.Exception e)
            {
                throw new ApplicationException("Failed to load proxy assembly " + dllFile, e);
            }
        }

        static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
        {
            // Create compile parameters
            System.CodeDom.Compiler.CompilerParameters compileParameters = new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
            compileParameters.GenerateExecutable = false;

            // Compile *.cs code file to *.dll
            using (CSharpCodeProvider codeProvider = new CSharpCodeProvider())
            {
                CompilerResults compileResult = codeProvider.CompileAssemblyFromSource(compileParameters, sourceCodes);
                // HasErrors ignores warnings, so a compile that produces only warnings still
                // succeeds.
                if (compileResult.Errors.HasErrors)
                {
                    throw new ApplicationException("Failed to compile assembly from source!" + compileResult.Errors.ToString());
                }
            }
        }

        public void Draw()
        {
            // Passing null supplies no arguments, so the proxy's Draw must take no parameters; its
            // return value is discarded.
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
