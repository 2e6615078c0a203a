/*
 * Loads a quote-delimited SMS export into a seven-column DataTable and counts the rows that loaded
 * and the rows that failed. The constructor checks that the file exists and stores its path.
 * GetData skips the header line, joins physical lines into records, splits each record into fields
 * with quotes stripped and adds it as text. ConvertTable then copies that text table into one
 * whose Date column is typed DateTime.
 */
using System;
using System.IO;
using System.Data;

namespace SMS_Sync_Viewer
{
    class CSVParser
    {
        private int _Success = 0;
        private int _Failure = 0;
        public int Success
        {
            get { return _Success; }
        }
        public int Failure
        {
            get { return _Failure; }
        }
        /// <summary>
        /// Splitting on a quote followed by a comma leaves commas inside quoted text intact:
        /// "\"A\",\"B,C\"" splits into "\"A" and "\"B,C\"", and stripping quotes gives A and B,C.
        /// </summary>
        private string[] Seperator = new string[] { "\"," };
        private string filename;

        /// <summary>
        /// Parse a CSV File
        /// </summary>
        /// <param name="Filename">The full path of the file you wish to parse</param>
        public CSVParser(String Filename)
        {
            if (!File.Exists(Filename)) throw new FileNotFoundException("The file could not be located.", Filename);
            filename = Filename;
        }
        /// <summary>
        /// Retrieve the data from the CSV file
        /// </summary>
        /// <returns>A DataTable of the CSV data</returns>
        public DataTable GetData()
        {
            DataTable dt = CreateTable(false);
            StreamReader sr = null;
            // The counters are reset so that they describe only the latest GetData call.
            _Success = 0;
            _Failure = 0;
            try
            {
                sr = new StreamReader(filename);
                if (!sr.EndOfStream) sr.ReadLine(); //Read headers
                while (!sr.EndOfStream)
                {
                    try
                    {
                        string ts = sr.ReadLine();
                        while (!ts.EndsWith("\"") && !sr.EndOfStream) ts += sr.ReadLine();
                        string[] s = ts.Split(Seperator, System.StringSplitOptions.None);
                        for (int i = 0; i < s.Length; i++)
                        {
                            s[i] = s[i].Replace("\"", "");
                        }
                        // A record with more than seven fields throws here and is counted as a
                        // failure, while one with fewer fields leaves its remaining columns empty.
                        dt.Rows.Add(s);
                        _Success++;
                    }
                    catch {
                        _Failure++;
                    }
                }
            }
            finally
            {
                // If opening the file failed, sr is null and the empty catch hides that, so the
                // original exception still reaches the caller.
                try { sr.Close(); sr.Dispose(); }
                catch { }
            }
            return ConvertTable(dt);
        }
        /// <summary>
        /// Does the work of creating a new DataTable
        /// </summary>
        /// <returns>DataTable</returns>
        static DataTable CreateTable(bool asDate)
        {
            DataTable dt = new DataTable("SMS Sync Table");
            dt.Columns.Add("Folder", typeof(String));
            dt.Columns.Add("From", typeof(string));
            dt.Columns.Add("From Number", typeof(string));
            dt.Columns.Add("To", typeof(string));
            dt.Columns.Add("To Number", typeof(string));
            if (asDate)
                dt.Columns.Add("Date", typeof(System.DateTime));
            else
                dt.Columns.Add("Date", typeof(String));
            dt.Columns.Add("Message", typeof(String));
            return dt;
        }
        /// <summary>
        /// Converts a DataTable with text dates into one with DateTime dates
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <returns>DataTable</returns>
        static DataTable ConvertTable(DataTable dt)
        {
            DataTable t = CreateTable(true);
            foreach (DataRow tR in dt.Rows)
            {
                // Any empty or unparseable date becomes the SQL minimum date rather than an empty
                // cell.
                DateTime date = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                if (DateTime.TryParse(tR.ItemArray[5].ToString(), out DateTime parsed)) date = parsed;
                t.Rows.Add(new object[] { tR.ItemArray[0], tR.ItemArray[1], tR.ItemArray[2], tR.ItemArray[3], tR.ItemArray[4], date, tR.ItemArray[6] });
            }
            return t;
        }
    }
}
