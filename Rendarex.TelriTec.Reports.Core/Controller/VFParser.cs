using Rendarex.TelriTec.Reports.Core.Assets;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    /// <summary>
    /// Class uses to parse VF File content into VFEntry objects with its children in a list.
    /// </summary>
    public class VFParser : IVFParsable
    {
        /// <summary>
        /// Reads space-separated rows. Column 0 is never read; the station is in column 1.
        /// </summary>
        public List<Model.VFEntry> Content { get; set; }

        public string[] FileContent { get; set; }

        /// <summary>
        /// Creates a instance of VFParser with a VF file path.
        /// </summary>
        /// <param name="pth">Path of the Vertex File.</param>
        public VFParser(string pth)
        {
            if (pth != null && System.IO.File.Exists(pth))
            {
                FileContent = System.IO.File.ReadAllLines(pth);
            }
            else
            {
                throw new Exception(Strings.ERR_FILE_MISSING);
            }
        }

        /// <summary>
        /// Goes line by line parsing content of the file into VFEntry objects and dividing each entry into stations and each station into 
        /// distances.
        /// </summary>
        public void Parse()
        {
            try
            {
                string[] raw;
                Model.VFEntry lastEntry = null;
                Content = new List<Model.VFEntry>();
                int currentLine = default(int);

                double t;
                double station;

                foreach (string line in FileContent)
                {
                    currentLine++;
                    // There is no header row here: every non-empty line is data.
                    if (line.Length > 0)
                    {
                        raw = ParseLine(line, currentLine);

                        station = double.TryParse(raw[1], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;

                        if (double.IsNaN(station))
                        {
                            throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                        }

                        //New Station, create station
                        if (lastEntry == null || lastEntry.Station != station)
                        {
                            if (!AddStation(ref lastEntry, raw, station))
                            {
                                throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                            }

                            //New STation, Add distance
                            if (!AddDistance(lastEntry, raw))
                            {
                                throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                            }

                            continue;
                        }

                        //Same station, add distance
                        if (!AddDistance(lastEntry, raw))
                        {
                            throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Splits a file line into a raw string, .Trim() to avoid empty or whitespace values
        /// </summary>
        /// <param name="line">File line to be parsed</param>
        /// <returns>The split raw data.</returns>
        public string[] ParseLine(string line, int lineIndex = default(int))
        {
            char delim = ' ';

            // Runs of spaces leave empty fields that are dropped, so any number of spaces
            // separates columns. Tabs do not.
            string[] raw = line.Split(delim).Where(x => x.Length > 0).ToArray<string>();

            if (raw.Length > 0)
            {
                return raw;
            }
            else
            {
                throw new Exception(string.Format(Strings.ERR_PARSING, lineIndex));
            }
        }

        /// <summary>
        /// From column 5 on, values come in pairs: distance, then level difference. This is the
        /// reverse of the CSV order.
        /// </summary>
        private bool AddDistance(Model.VFEntry entry, string[] raw)
        {
            double dist_value, desnivel_value;
            bool result = true;
            int desnivel_dist_iniIDX = 5;

            //desde indice 5 hasta el final del array por grupos de 2, a menos que tenga resultador falso
            for (int x = desnivel_dist_iniIDX; result && (x < raw.Length); x += 2)
            {
                if ((x + 1) < raw.Length)
                {
                    // dist_value is the scratch variable for this TryParse and is overwritten on
                    // the next line, so these two lines must stay in this order.
                    desnivel_value = double.TryParse(raw[x + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dist_value) ? dist_value : double.NaN;
                    dist_value = double.TryParse(raw[x], NumberStyles.Float, CultureInfo.InvariantCulture, out dist_value) ? dist_value : double.NaN;

                    if (!double.IsNaN(dist_value) && !double.IsNaN(desnivel_value))
                    {
                        // Pairs whose level difference is zero are skipped, not stored. Example:
                        // "3.5 0 7.0 -0.4" stores only 7.0 with 0.4, negative.
                        if (desnivel_value != 0)
                        {
                            Content.Add(ReportUtils.AddDistance(entry, Math.Abs(desnivel_value), desnivel_value < 0, dist_value));
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Column 2 is center, column 3 left, column 4 level difference. There is no bounds check,
        /// so fewer than five columns throws.
        /// </summary>
        private bool AddStation(ref Model.VFEntry entry, string[] raw, double station)
        {
            double t;

            double center = double.TryParse(raw[2], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;
            double desnivel = double.TryParse(raw[4], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;
            double izq = double.TryParse(raw[3], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;

            if (!double.IsNaN(center) && !double.IsNaN(desnivel) && !double.IsNaN(izq))
            {
                // The station is stored with zero level and zero left; its own columns 3 and 4
                // become a separate distance record.
                entry = ReportUtils.CreateStation(station, center, 0, true, 0);
                Content.Add(entry);
                if (desnivel != 0)
                {
                    Content.Add(ReportUtils.AddDistance(entry, Math.Abs(desnivel), desnivel < 0, izq));
                }
                return true;
            }
            return false;
        }


    }
}
