// Stand-in of the CAD host's command registration attribute: the example host finds commands by it.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public string GlobalName { get; }

        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
    }
}
