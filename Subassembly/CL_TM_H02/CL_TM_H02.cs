/*
 * Compiles a proxy assembly from a text template on first use of CL_TM_H02, or reuses the one
 * already built, then forwards four parameterless calls to an object created from it. The static
 * constructor picks compile or reuse, CompileCodes builds the DLL with the C# CodeDOM provider,
 * and InitializeMethods loads it and fills the static fields. Every CL_TM_H02 instance shares
 * those fields, so all calls reach the same proxy object.
 */
using System;
using System.Reflection;

namespace Subassembly
{
	internal class CL_TM_H02
	{
		/// <summary>
		/// Target of every Invoke below; set only by InitializeMethods, after the four method
		/// lookups.
		/// </summary>
		private static Object _subassemblyProxy = null;
		/// <summary>
		/// Each MethodInfo is found by name and invoked with no arguments by its matching wrapper
		/// method.
		/// </summary>
		private static MethodInfo _DrawMethod = null;
		private static MethodInfo _GetLogicalNamesMethod = null;
		private static MethodInfo _GetInputParametersMethod = null;
		private static MethodInfo _GetOutputParametersMethod = null;

		/// <summary>
		/// Runs once per AppDomain. If the DLL exists but the template is absent, the existing DLL
		/// is loaded as it is.
		/// </summary>
		static CL_TM_H02()
		{
			// The DLL lives beside the executing assembly, but the template beside the host
			// executable, so these may be different folders.
			string executingPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string dllFile = System.IO.Path.Combine(executingPath, "e35387b281e34a53b547fe195588fd15_Proxy.dll");
			string templateDir = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			string templateFile = System.IO.Path.Combine(templateDir, "ProxyDllTemplate.tpl");
			bool needCompile = false;
			if (!System.IO.File.Exists(dllFile))
				needCompile = true;
			else
			{
				if (System.IO.File.Exists(templateFile))
				{
					DateTime dllFileTime = System.IO.File.GetLastWriteTime(dllFile);
					DateTime templateFileTime = System.IO.File.GetLastWriteTime(templateFile);
					// A DLL last written before the template's last change is rebuilt; equal times
					// count as current and keep the DLL.
					if (dllFileTime < templateFileTime)
						needCompile = true;
				}
			}

			if (needCompile)
			{
				string compiledString = System.IO.File.ReadAllText(templateFile);
				// Fills the template's three placeholders with this class name, the DLL's base
				// name and a version string.
				compiledString = compiledString.Replace("%SubassemblyClassName_Proxy%", "CL_TM_H02");
				compiledString = compiledString.Replace("%XamlFileName_Proxy%", "e35387b281e34a53b547fe195588fd15");
				compiledString = compiledString.Replace("%Version_Proxy%", "13.3.854.0");

				string windowsFormsDllPath = "System.Windows.Forms.dll";
				string cSharpDllPath = "Microsoft.CSharp.dll";
				string systemAssemblyDllPath = "System.dll";
				string[] sAssembliesReferenced = {windowsFormsDllPath, cSharpDllPath, systemAssemblyDllPath};
				// Removes the stale DLL so the compiler can write a fresh one at the same path.
				if (System.IO.File.Exists(dllFile))
					System.IO.File.Delete(dllFile);
				CompileCodes(compiledString, sAssembliesReferenced, dllFile);
			}

			InitializeMethods(dllFile);
		}
		
		private static void InitializeMethods(string dllFile)
		{
			// Load or reflection failures are rethrown with the DLL's path, so the type's
			// initialization fails with the real cause.
			try
			{
				System.Reflection.Assembly assem = Assembly.LoadFrom(dllFile);
				// Passing true makes a missing type throw, which the catch below wraps, instead of
				// returning null.
				Type type = assem.GetType("Autodesk.SubassemblyComposer.CivilRuntime.CL_TM_H02", true);

				_DrawMethod = type.GetMethod("Draw");
				_GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
				_GetInputParametersMethod = type.GetMethod("GetInputParameters");
				_GetOutputParametersMethod = type.GetMethod("GetOutputParameters");
				_subassemblyProxy = System.Activator.CreateInstance(type);
			}
			catch (Exception e){ throw new ApplicationException("Failed to load proxy assembly " + dllFile, e); }
		}

		private static void CompileCodes(string sourceCodes, string[] assembliesReferenced, string outputDLLPath)
		{
			// The true argument asks for debug information; the output goes straight to
			// outputDLLPath.
			System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
			cp.GenerateExecutable = false;
			using (Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider())
			{
				System.CodeDom.Compiler.CompilerResults cr = provider.CompileAssemblyFromSource(cp, new string[] { sourceCodes });
				// A failed compile throws here, so the static constructor never reaches
				// InitializeMethods.
				if (cr.Errors.HasErrors)
				{
					throw new ApplicationException("Failed to compile assembly from source!" + cr.Errors.ToString());
				}
			}
		}

		/// <summary>
		/// Forwards to the proxy's Draw and discards whatever it returns.
		/// </summary>
		public void Draw()
		{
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
