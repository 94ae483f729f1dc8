// Part of the host stand-in: the command line. Prompts go to standard output, answers come one line
// at a time from standard input (echoed when it is not a terminal, so a transcript reads naturally).
using System;
using System.Globalization;
using System.Linq;

namespace Autodesk.AutoCAD.EditorInput
{
    internal static class HostConsole
    {
        /// <summary>Returns the trimmed answer, or null at the end of input (a cancel).</summary>
        public static string Ask(string prompt)
        {
            Console.Write(prompt.StartsWith("\n") ? prompt : "\n" + prompt);
            var line = Console.In.ReadLine();
            if (line == null)
            {
                Console.WriteLine("*Cancelar*");
                return null;
            }
            if (Console.IsInputRedirected) Console.WriteLine(line);
            return line.Trim();
        }

        public static void Tell(string message) => Console.Write("\n" + message);

        /// <summary>Numbers separated by the separator, with a period as decimal mark; null when one does not parse.</summary>
        public static double[] Numbers(string text, char separator)
        {
            var parts = text.Split(separator).Select(p => p.Trim()).ToArray();
            var values = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return null;
            return values;
        }
    }
}
