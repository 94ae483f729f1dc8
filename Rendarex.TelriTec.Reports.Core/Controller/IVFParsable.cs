/*
 * Parser contract: load FileContent, then call Parse to fill Content, splitting each line with
 * ParseLine.
 */
using Rendarex.TelriTec.Reports.Core.Model;
using System.Collections.Generic;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    public interface IVFParsable
    {
        List<VFEntry> Content { get; set; }

        string[] FileContent { get; set; }

        void Parse();

        string[] ParseLine(string line, int lineIndex = 0);
    }
}
