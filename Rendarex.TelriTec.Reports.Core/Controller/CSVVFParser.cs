using Rendarex.TelriTec.Reports.Core.Assets;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Rendarex.TelriTec.Reports.Core.Controller
{
    /// <summary>
    /// Class uses to parse CSV File content into VFEntry objects with its children in a list.
    /// </summary>
    public class CSVVFParser : IVFParsable
    {
        /// <summary>
        /// Reads comma-separated rows: station, center, level difference, left value.
        /// </summary>
        public List<Model.VFEntry> Content { get; set; }

        public string[] FileContent { get; set; }

        /// <summary>
        /// Creates a instance of CSVVFParser with a VF file path.
        /// </summary>
        /// <param name="pth">Path of the .CSV File.</param>
        public CSVVFParser(string pth)
        {
            // The whole file is read up front. A null or missing path throws before any parsing.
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
                // Content is rebuilt on every call, so calling Parse twice does not duplicate
                // entries.
                Content = new List<Model.VFEntry>();
                // currentLine is 1-based and counts blank lines, so error messages match the
                // file's own line numbers.
                int currentLine = default(int);

                double t;
                double station;

                foreach (string line in FileContent)
                {
                    currentLine++;
                    //index=0 is table header
                    if (currentLine != 1 && line.Length > 0)
                    {
                        raw = ParseLine(line, currentLine);

                        // Numbers are read with a period as decimal separator, whatever the
                        // current culture, since the comma separates the columns.
                        station = double.TryParse(raw[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;

                        if (double.IsNaN(station))
                        {
                            throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                        }

                        //New Station, create station
                        if (lastEntry == null || lastEntry.Station != station)
                        {
                            // AddStation reads raw[1] to raw[3] without a bounds check, so a new
                            // station row needs four columns or it throws
                            // IndexOutOfRangeException.
                            if (!AddStation(ref lastEntry, raw, station))
                            {
                                throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                            }

                            //New STation, Add distance
                            if (!AddDistance(lastEntry, raw))
                            {
                                throw new Exception(string.Format(Strings.ERR_PARSING, currentLine));
                            }

                            // Skips the call below so the first row is not added twice as a
                            // distance.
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
            char delim = ',';

            // Empty fields are kept, so "1,,2" yields three values and the empty one fails to
            // parse instead of shifting later columns left.
            string[] raw = line.Split(delim);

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
        /// Column 2 is the level difference and column 3 the distance; later columns are ignored.
        /// Example: "100,5.2,-0.3,4.1" gives level 0.3, negative, distance 4.1.
        /// </summary>
        private bool AddDistance(Model.VFEntry entry, string[] raw)
        {
            double t, dist_value, desnivel_value;
            bool result = true;
            int idx = 2;

            //Listo con desnivel y dist
            if (idx + 1 < raw.Length)
            {
                desnivel_value = double.TryParse(raw[idx], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;
                dist_value = double.TryParse(raw[idx + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;

                if (!double.IsNaN(dist_value) && !double.IsNaN(desnivel_value))
                {
                    // A zero level difference is still stored here.
                    Content.Add(ReportUtils.AddDistance(entry, Math.Abs(desnivel_value), desnivel_value < 0, dist_value));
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
            return result;
        }

        /// <summary>
        /// entry is replaced only on success. On the new-station path of a row, columns 2 and 3
        /// also feed the first distance.
        /// </summary>
        private bool AddStation(ref Model.VFEntry entry, string[] raw, double station)
        {
            double t;

            double center = double.TryParse(raw[1], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;
            double desnivel = double.TryParse(raw[2], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;
            double izq = double.TryParse(raw[3], NumberStyles.Float, CultureInfo.InvariantCulture, out t) ? t : double.NaN;

            if (!double.IsNaN(center) && !double.IsNaN(desnivel) && !double.IsNaN(izq))
            {
                entry = ReportUtils.CreateStation(station, center, Math.Abs(desnivel), desnivel < 0, izq);
                Content.Add(entry);
                return true;
            }
            return false;
        }
    }
}
