/*
 * Maps AlignmentCriteria keys to values of any type, one dictionary per alignment entity. AddData
 * writes a value into a caller-supplied dictionary and replaces any value already stored under the
 * same criteria.
 */
using Autodesk.AECC.Interop.Land;
using System.Collections.Generic;

using Rendarex.TelriTec.Reports.Core.Model;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    public class AlignmentExtractor
    {
        public List<Dictionary<AlignmentCriteria, object>> Data;

        public Dictionary<AlignmentCriteria, object> ExtractFromAeccTangent(AeccAlignmentTangent ent)
        {
            var data = new Dictionary<AlignmentCriteria, object>();

            return data;
        }

        public void AddData(Dictionary<AlignmentCriteria, object> data, AlignmentCriteria criteria, object content)
        {
            // An existing key is overwritten rather than passed to Add, which would throw on a
            // duplicate key.
            if (data.ContainsKey(criteria))
            {
                data[criteria] = content;
                return;
            }

            data.Add(criteria, content);
        }
    }
}
