/*
 * Copies the rows of a DataTable into a SQL Server table over one connection, with one
 * parameterized insert per row. The constructor opens the connection, can run a create-table
 * statement from settings, and prepares the insert command once. Save then fills that command from
 * each row and reports a running count to a BackgroundWorker. Dispose closes the connection, so
 * call it after Save is done.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace SMS_Sync_Viewer
{
    class SaveToDatabaseHelper : IDisposable
    {
        private SqlConnection SQLDBConnection;
        private SqlCommand SQLDB_Insert_Command;
        private SqlCommand SQLDB_Create_Command;

        public SaveToDatabaseHelper(string SQLConnection, string SQLTable, Boolean CreateTable)
        {
          
            SQLDBConnection = new SqlConnection(SQLConnection);
            SQLDBConnection.Open();

            //insert a new table (create table must be true
            if (CreateTable)
            {
                SQLDB_Create_Command = new SqlCommand(Properties.Settings.Default.CreateTableSQL.Replace("@Table", SQLTable), SQLDBConnection);
                SQLDB_Create_Command.CommandType = System.Data.CommandType.Text;
                // A failed create leaves no object for the caller to dispose, so the connection is
                // closed here before the exception is rethrown.
                try { SQLDB_Create_Command.ExecuteNonQuery(); }
                catch { SQLDBConnection.Dispose(); throw; }
            }

            //prepare insert command
            SQLDB_Insert_Command = new SqlCommand(Properties.Settings.Default.InsertRowSQL.Replace("@TableName", SQLTable), SQLDBConnection);
            // Parameters are declared once, with types but no values. Their names must match the
            // placeholders in the InsertRowSQL setting.
            SQLDB_Insert_Command.Parameters.Add("@Folder", SqlDbType.VarChar);
            SQLDB_Insert_Command.Parameters.Add("@FromText", SqlDbType.VarChar);
            SQLDB_Insert_Command.Parameters.Add("@FromNum", SqlDbType.VarChar);
            SQLDB_Insert_Command.Parameters.Add("@ToText", SqlDbType.VarChar);
            SQLDB_Insert_Command.Parameters.Add("@ToNum", SqlDbType.VarChar);
            SQLDB_Insert_Command.Parameters.Add("@Date", SqlDbType.DateTime);
            SQLDB_Insert_Command.Parameters.Add("@Message", SqlDbType.VarChar);
            SQLDB_Insert_Command.CommandType = System.Data.CommandType.Text;
        }

        //close the connection
        public void Dispose()
        {
            SQLDBConnection.Dispose();
        }

        //save a single row to the database
        private void InsertSMS(string Folder, string FromText, string FromNum, string ToText, string ToNum, DateTime date, string Message)
        {
            SQLDB_Insert_Command.Parameters["@Folder"].Value = Folder;
            SQLDB_Insert_Command.Parameters["@FromText"].Value = FromText;
            SQLDB_Insert_Command.Parameters["@FromNum"].Value = FromNum;
            SQLDB_Insert_Command.Parameters["@ToText"].Value = ToText;
            SQLDB_Insert_Command.Parameters["@ToNum"].Value = ToNum;
            SQLDB_Insert_Command.Parameters["@Date"].Value = date;
            SQLDB_Insert_Command.Parameters["@Message"].Value = Message;
            // If this throws, the exception leaves Save. Rows inserted before it stay inserted.
            SQLDB_Insert_Command.ExecuteNonQuery();
        }

        //call this to save the entire datable supplied
        public int Save(DataTable sourceTable, BackgroundWorker bgWorker)
        {
            int i = 0;
            foreach (DataRow row in sourceTable.Rows)
            {
                // Columns are read by position: 0–4 are text fields, 5 is the date and 6 is the
                // message. Rows with fewer than seven items are skipped and not counted.
                if (row.ItemArray.Length >= 7)
                {
                    DateTime smsDate = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                    // If parsing fails, TryParse sets smsDate to DateTime.MinValue. That is below
                    // SqlDateTime.MinValue, so the check below replaces it with the SQL minimum.
                    DateTime.TryParse(row.ItemArray.GetValue(5).ToString(), out smsDate);
                    if (smsDate > System.Data.SqlTypes.SqlDateTime.MaxValue.Value || smsDate < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                        smsDate = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                    InsertSMS(
                       row.ItemArray.GetValue(0).ToString(),
                       row.ItemArray.GetValue(1).ToString(),
                       row.ItemArray.GetValue(2).ToString(),
                       row.ItemArray.GetValue(3).ToString(),
                       row.ItemArray.GetValue(4).ToString(),
                       smsDate,
                       row.ItemArray.GetValue(6).ToString());
                    i++;
                    // The percentage is always 0, and the count travels as userState. The worker
                    // must have WorkerReportsProgress enabled.
                    bgWorker.ReportProgress(0, i);

                }

            }
            return i;
        }
    }
}
