// Stand-in of the CAD host's application services: one active document (drawing + editor), and
// modal WinForms dialogs shown for real and operated from standard input (see DialogScript).
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class Document
    {
        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }

        public Document(string name, Database database)
        {
            Name = name;
            Database = database;
            Editor = new Editor(this);
        }
    }

    public sealed partial class DocumentCollection
    {
        private Document active;

        /// <summary>The document commands work on; making one active makes its drawing the working one.</summary>
        public Document MdiActiveDocument
        {
            get { return active; }
            set { active = value; Database.Working = value?.Database; }
        }
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        /// <summary>Shows the form as a modal dialog; its controls are worked from standard input.</summary>
        public static DialogResult ShowModalDialog(Form form) => DialogScript.Run(form);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.Windows
{
    // The namespace of the host's own window classes; the plug-ins import it without using a member.
    internal static class Placeholder { }
}
