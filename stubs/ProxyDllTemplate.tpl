// Stand-in of the host's ProxyDllTemplate.tpl: the source a subassembly compiles into its proxy DLL.
// The subassembly replaces the three placeholders; each method reports which subassembly, definition
// file and version the host called.
using System;

namespace Autodesk.SubassemblyComposer.CivilRuntime
{
    public class %SubassemblyClassName_Proxy%
    {
        private const string SubassemblyName = "%SubassemblyClassName_Proxy%";
        private const string DefinitionFile = "%XamlFileName_Proxy%";
        private const string Version = "%Version_Proxy%";

        public void Draw() { Report("Draw"); }

        public void GetLogicalNames() { Report("GetLogicalNames"); }

        public void GetInputParameters() { Report("GetInputParameters"); }

        public void GetOutputParameters() { Report("GetOutputParameters"); }

        private static void Report(string method)
        {
            Console.WriteLine("{0}.{1} (definition {2}, version {3})", SubassemblyName, method, DefinitionFile, Version);
        }
    }
}
