using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Subassembly
{
	class CL_TM_CIRCULAR
	{
		static CL_TM_CIRCULAR()
		{
			// Try to find/create/compile the Proxy DLL
			// If successful, call InitializeMethods with that DLL.
			_subassemblyProxy = null;
			_DrawMethod = null;
			_GetLogicalNamesMethod = null;
			_GetInputParametersMethod = null;
			_GetOutputParametersMethod = null;

			string assemblyLocation = Assembly.GetExecutingAssembly().Location;
			string proxyDLLPath = Path.Combine(Path.GetDirectoryName(assemblyLocation), "a8c4729196d947f3b03e948ab3a2cb1f" + s_Proxy + ".dll");
			string templatePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), s_ProxyDllTemplate);
			bool needRecreateDLL = false;
			if (File.Exists(proxyDLLPath))
			{
				if (File.Exists(templatePath))
				{
					// Check last write time of DLL and template file to see whether it's
					// up to date
					DateTime dllWriteTime = File.GetLastWriteTime(proxyDLLPath);
					DateTime tplWriteTime = File.GetLastWriteTime(templatePath);
					// A strictly older DLL is rebuilt; equal timestamps keep the existing DLL.
					if (dllWriteTime < tplWriteTime)
						needRecreateDLL = true;
				}
				else
				{
					needRecreateDLL = false;	// Just use the already created DLL
				}
			}
			else
				needRecreateDLL = true;

			if (needRecreateDLL)
			{
				// Reached when the DLL is missing or stale; if the template is also missing, this
				// throws inside the static constructor and the type becomes unusable for the rest
				// of the process.
				string templateContent = File.ReadAllText(templatePath);
				string proxyCSCode = templateContent.Replace("%SubassemblyClassName_Proxy%", s_SubassemblyClassName_Proxy);
				proxyCSCode = proxyCSCode.Replace("%XamlFileName_Proxy%", s_XamlFileName_Proxy);
				proxyCSCode = proxyCSCode.Replace("%Version_Proxy%", s_Version_Proxy);
				
				string[] libs = new string[] {C_WindowsForms_DLL, "Microsoft.CSharp.dll", C_System_DLL};
				// The stale DLL is removed first so a failed compile leaves no outdated file
				// behind to be loaded next time.
				if (File.Exists(proxyDLLPath))
					File.Delete(proxyDLLPath);
				CompileCodes(proxyCSCode, libs, proxyDLLPath);
			}

			// Runs even when no compile happened; if the file is absent or unloadable, the type's
			// initialization fails with that cause.
			InitializeMethods(proxyDLLPath);
		}
		
		private static void InitializeMethods(string dllFile)
		{
			// Every load or reflection error is rethrown with the DLL's path, so the failure shows
			// its real cause instead of a null reference in Draw later.
			try
			{
				Assembly proxyAssembly = Assembly.LoadFrom(dllFile);
				// The type name is the fixed namespace prefix plus the class name substituted into
				// the template, so both must match.
				Type type = proxyAssembly.GetType(s_Proxy_Prefix + s_SubassemblyClassName_Proxy, true);
				_DrawMethod = type.GetMethod("Draw");
				_GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
				_GetInputParametersMethod = type.GetMethod("GetInputParameters");
				_GetOutputParametersMethod = type.GetMethod("GetOutputParameters");
				
				// Finally try to create an instance of subassembly proxy
				_subassemblyProxy = Activator.CreateInstance(type);
			}
			catch (Exception e)
			{
				throw new ApplicationException("Failed to load proxy assembly " + dllFile, e);
			}
		}
		
		private static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
		{
			System.CodeDom.Compiler.CompilerParameters cp = 
				new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
			cp.GenerateExecutable = false;
			Microsoft.CSharp.CSharpCodeProvider csCodeProvider = new Microsoft.CSharp.CSharpCodeProvider();
			try
			{
				System.CodeDom.Compiler.CompilerResults result = 
					csCodeProvider.CompileAssemblyFromSource(cp, sourceCodes);
				if (result.Errors.HasErrors)
				{
					// The compiler's errors are attached to the message; thrown from the static
					// constructor, this surfaces as a type initialization failure.
					throw new System.ApplicationException("Failed to compile assembly from source!" + result.Errors.ToString());
				}
			}
			finally
			{
				if (csCodeProvider != null)
					csCodeProvider.Dispose();
			}
		}

		public void Draw()
		{
			// The proxy methods are instance methods called with no arguments; any return value is
			// discarded.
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
		
		private static object _subassemblyProxy;
		private static MethodInfo _DrawMethod;
		private static MethodInfo _GetLogicalNamesMethod;
		private static MethodInfo _GetInputParametersMethod;
		private static MethodInfo _GetOutputParametersMethod;
		
		private const string s_ProxyDllTemplate = "ProxyDllTemplate.tpl";
		private const string s_SubassemblyClassName_Proxy = "CL_TM_CIRCULAR";
		private const string s_XamlFileName_Proxy = "a8c4729196d947f3b03e948ab3a2cb1f";
		private const string s_Version_Proxy = "13.3.854.0";
		private const string s_Proxy_Prefix = "Autodesk.SubassemblyComposer.CivilRuntime.";
		private const string s_Proxy = "_Proxy";
		private const string C_System_DLL = "System.dll";
		private const string C_WindowsForms_DLL = "System.Windows.Forms.dll";
	}
}
