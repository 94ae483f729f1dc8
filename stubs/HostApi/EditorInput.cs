// Stand-in of the CAD host's command-line editor. Each prompt is written to standard output and
// answered by one line of standard input: a point "x,y[,z]", a number, a keyword, or an entity's
// handle. An empty line is Enter (the default, or none); the end of input cancels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        None = 5000,
        OK = 5100,
        Cancel = -5002
    }

    public abstract class PromptOptions
    {
        public string Message { get; set; }
        public bool AllowNone { get; set; }

        protected PromptOptions(string message) { Message = message; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }

    public class PromptCornerOptions : PromptOptions
    {
        public Point3d BasePoint { get; set; }
        public bool UseDashedLine { get; set; }

        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; }
    }

    public class PromptDoubleOptions : PromptOptions
    {
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public double DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }

        public PromptDoubleOptions(string message) : base(message) { }
    }

    public class KeywordCollection
    {
        internal readonly List<string> Items = new List<string>();
        public void Add(string globalName) => Items.Add(globalName);
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();

        public PromptKeywordOptions(string message) : base(message) { }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal string RejectMessage = "\nEl objeto no es del tipo permitido.";
        internal readonly List<Tuple<Type, bool>> Allowed = new List<Tuple<Type, bool>>();

        public PromptEntityOptions(string message) : base(message) { }

        /// <summary>
        /// The host throws if AddAllowedClass is called before a reject message is set. This stub
        /// starts with a default message and accepts the calls in either order.
        /// </summary>
        public void SetRejectMessage(string message) => RejectMessage = message;

        /// <summary>With true, classes derived from the type are accepted as well.</summary>
        public void AddAllowedClass(Type type, bool acceptDerived) => Allowed.Add(Tuple.Create(type, acceptDerived));

        internal bool Accepts(DBObject obj) =>
            Allowed.Count == 0 || Allowed.Any(a => a.Item2 ? a.Item1.IsInstanceOfType(obj) : obj.GetType() == a.Item1);
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
        public string StringResult { get; internal set; }

        internal PromptResult(PromptStatus status) { Status = status; }
    }

    public class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }

        internal PromptPointResult(PromptStatus status) : base(status) { }
    }

    public class PromptDoubleResult : PromptResult
    {
        public double Value { get; internal set; }

        internal PromptDoubleResult(PromptStatus status) : base(status) { }
    }

    public class PromptEntityResult : PromptResult
    {
        public ObjectId ObjectId { get; internal set; }

        internal PromptEntityResult(PromptStatus status) : base(status) { }
    }

    public sealed class Editor
    {
        public Document Document { get; }

        internal Editor(Document document) { Document = document; }

        public void WriteMessage(string message, params object[] parameters)
        {
            Console.Write(parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters));
        }

        /// <summary>
        /// The body is empty: the host regenerates the drawing display, but this stub has nothing
        /// to redraw.
        /// </summary>
        public void Regen() { }

        public PromptPointResult GetPoint(PromptPointOptions options) => AskPoint(options.Message);

        /// <summary>
        /// BasePoint and UseDashedLine are ignored, so no rubber-band rectangle is drawn from the
        /// base point. The corner is asked for just as a plain point.
        /// </summary>
        public PromptPointResult GetCorner(PromptCornerOptions options) => AskPoint(options.Message);

        private PromptPointResult AskPoint(string message)
        {
            while (true)
            {
                var line = HostConsole.Ask(message + ": ");
                if (line == null) return new PromptPointResult(PromptStatus.Cancel);
                if (line.Length == 0) return new PromptPointResult(PromptStatus.None);
                var numbers = HostConsole.Numbers(line, ',');
                if (numbers != null && (numbers.Length == 2 || numbers.Length == 3))
                    return new PromptPointResult(PromptStatus.OK) { Value = new Point3d(numbers[0], numbers[1], numbers.Length == 3 ? numbers[2] : 0) };
                HostConsole.Tell("Punto no válido: escriba x,y");
            }
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            var suffix = options.UseDefaultValue ? " <" + options.DefaultValue.ToString(CultureInfo.InvariantCulture) + ">" : "";
            while (true)
            {
                var line = HostConsole.Ask(options.Message + suffix + ": ");
                if (line == null) return new PromptDoubleResult(PromptStatus.Cancel);
                if (line.Length == 0)
                    return options.UseDefaultValue ? new PromptDoubleResult(PromptStatus.OK) { Value = options.DefaultValue } : new PromptDoubleResult(PromptStatus.None);
                var numbers = HostConsole.Numbers(line, ',');
                if (numbers == null || numbers.Length != 1) HostConsole.Tell("Se requiere un número.");
                else if (!options.AllowZero && numbers[0] == 0) HostConsole.Tell("El valor debe ser distinto de cero.");
                else if (!options.AllowNegative && numbers[0] < 0) HostConsole.Tell("El valor debe ser positivo.");
                else return new PromptDoubleResult(PromptStatus.OK) { Value = numbers[0] };
            }
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            // Any keyword can be given by a prefix that fits only that one. The host instead takes
            // the capital letters written in a keyword as its shortcut.
            var keywords = options.Keywords.Items;
            while (true)
            {
                var line = HostConsole.Ask(options.Message + " [" + string.Join("/", keywords) + "]: ");
                if (line == null) return new PromptResult(PromptStatus.Cancel);
                if (line.Length == 0) return new PromptResult(PromptStatus.None);
                // A keyword is matched whole or by a prefix that fits only one of them.
                var exact = keywords.FirstOrDefault(k => string.Equals(k, line, StringComparison.OrdinalIgnoreCase));
                var byPrefix = keywords.Where(k => k.StartsWith(line, StringComparison.OrdinalIgnoreCase)).ToList();
                var match = exact ?? (byPrefix.Count == 1 ? byPrefix[0] : null);
                if (match != null) return new PromptResult(PromptStatus.OK) { StringResult = match };
                HostConsole.Tell("Palabra clave no válida.");
            }
        }

        /// <summary>The answer is the handle of an entity of the current space, as the drawing file lists it.</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            var db = Document.Database;
            while (true)
            {
                var line = HostConsole.Ask(options.Message + ": ");
                if (line == null) return new PromptEntityResult(PromptStatus.Cancel);
                if (line.Length == 0) return new PromptEntityResult(PromptStatus.None);
                long value;
                var id = long.TryParse(line, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) ? db.GetObjectId(new Handle(value)) : ObjectId.Null;
                var entity = id.IsNull ? null : id.Resolve() as Entity;
                if (entity == null || entity.OwnerId != db.CurrentSpaceId) HostConsole.Tell("No se encontró ningún objeto.");
                else if (!options.Accepts(entity)) HostConsole.Tell(options.RejectMessage.TrimStart('\n'));
                else return new PromptEntityResult(PromptStatus.OK) { ObjectId = id };
            }
        }
    }

    /// <summary>Hides the dialog while the editor picks, and shows it again at the end.</summary>
    public sealed class EditorUserInteraction : IDisposable
    {
        private readonly Form form;

        internal EditorUserInteraction(Form dialog)
        {
            form = dialog;
            // Hiding a modal form would end its modal loop, so it is made transparent instead.
            if (form != null) form.Opacity = 0;
        }

        public void End()
        {
            if (form != null && !form.IsDisposed) form.Opacity = 1;
        }

        public void Dispose() => End();
    }

    public static class EditorExtension
    {
        public static EditorUserInteraction StartUserInteraction(this Editor editor, Control modalDialog) =>
            new EditorUserInteraction(modalDialog?.FindForm() ?? modalDialog as Form);
    }
}
